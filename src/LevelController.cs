using UnityEngine;

/// <summary>
/// Runs the level's Exit, Retry, Next and Pause buttons.
/// </summary>
public class LevelController : MonoBehaviour
{
	private DataManager dm;

	void Start()
	{
		dm = SingletonMonoBehaviour< DataManager >.Instance;
	}

	/// <summary>
	/// NGUIのボタン「終了」を押したときの挙動
	/// </summary>
	public void PushedExitButton()
	{
		SoundManager.Instance.PlaySE( 1 );

		// iCurrentLvを残したままタイトルへ戻ると、レベル選択画面が表示される
		Application.LoadLevel( "Title" );
	}

	/// <summary>
	/// NGUIのボタン「リトライ」を押したときの挙動
	/// </summary>
	public void PushedRetryButton()
	{
		SoundManager.Instance.PlaySE( 0 );

		Application.LoadLevel( "Lv" + dm.iCurrentLv.ToString() );
	}

	/// <summary>
	/// NGUIのボタン「次のレベル」を押したときの挙動
	/// </summary>
	public void PushedNextButton()
	{
		SoundManager.Instance.PlaySE( 0 );

		dm.iCurrentLv++;
		Application.LoadLevel( "Lv" + dm.iCurrentLv.ToString() );
	}

	/// <summary>
	/// NGUIのボタン「ポーズ」を押したときの挙動
	/// </summary>
	public void PushedPauseButton()
	{
		SoundManager.Instance.PlaySE( 0 );

		// 時間を止めてポーズ用の広告を表示する。もう一度押すと再開する
		if( 0.0f < Time.timeScale ) {
			Time.timeScale = 0.0f;
			dm.ShowAdsPause();
		}
		else {
			Time.timeScale = 1.0f;
			dm.HideAdAll();
		}
	}
}
