using UnityEngine;

/// <summary>
/// The rider's bike: holds the run's score and state. The statics start afresh with each level,
/// since a static value survives a scene load.
/// </summary>
public class Motorcycle_Controller : MonoBehaviour
{
	public static bool	crash			= false;
	public static bool	isControllable	= true;
	public static int	score			= 0;

	public GameObject	rearWheel;		// 後輪 (Rigidbody付き)
	public UILabel		lblScore;		// スコア表示ラベル

	void Start()
	{
		crash = false;
		isControllable = true;
		score = 0;
		ShowScore();
	}

	void Update()
	{
		// 転倒したら操作できない
		if( crash ) {
			isControllable = false;
		}
	}

	public void AddScore( int iScore )
	{
		score += iScore;
		ShowScore();
	}

	void ShowScore()
	{
		lblScore.text = score.ToString( "#,0" );
	}
}
