/*
 * Runs an on-screen countdown that pulses its label with a scale tween, then spawns a prefab
 * beside the bike and restarts after three seconds. StartCountDown shows the starting number and
 * plays the tween forward. EndTweenScale expects a call at the end of each tween half and
 * alternates between playing the tween in reverse and stepping the count down. Each number
 * therefore gets one forward and one reverse pulse: a start of 3 shows 3, 2, 1, then hides the
 * label at 0.
 */
using UnityEngine;
using System.Collections;

public class DeathTimer : MonoBehaviour {

    public UILabel lblNGUICounter;      // カウンター表示ラベル
    public TweenScale tweenScaleCounter;  // NGUIのTweenScaleをアサインすること
	public GameObject objBike;          // biodyオブジェクト、または、Motorcycle_Controllerがアタッチされたオブジェクトを指定
    public GameObject prefabBall;     // 壊されて飛ぶ物体prefabを登録する   

    private int initialCount;      // 初期カウント
    private int count = 0;          // 処理中カウント
    /// <summary>
    /// True while the forward half is playing, so the next tween end plays it in reverse instead of
    /// counting.
    /// </summary>
    private bool pinpong = false;        // pingpongフラグ

	// Use this for initialization
	void Start () {
        lblNGUICounter.gameObject.SetActive(false);
	}

    void Update() {
        // ゲームオーバーもしくはゴールしたら非表示にする
        if (Motorcycle_Controller.crash || BodyTrigger.finish) {
            // Hides the label every frame once either static flag is set; the count itself keeps
            // running.
            lblNGUICounter.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 別のスクリプトからこのスクリプトを立ち上げるための関数
    /// </summary>
    public void StartCountDown(int initialCount) {
        this.initialCount = initialCount;
        this.count = initialCount;

        lblNGUICounter.gameObject.SetActive(true);
        lblNGUICounter.enabled = true;

        lblNGUICounter.text = count.ToString();

        tweenScaleCounter.PlayForward();
        pinpong = true;
    }


    /// <summary>
    /// TweenScaleから終了イベントによって処理を分岐する
    /// </summary>
    public void EndTweenScale() {
        if (pinpong == false) {
            // カウントダウンするフェーズ

            count--;

            // Only an exact zero ends the cycle; a start of 0 or less steps past zero and keeps
            // counting.
            if (count == 0) {
                // ゼロになった
                lblNGUICounter.enabled = false;	// ラベルの表示を消す
                KillBike();

                // 三秒後に復活させる
                StartCoroutine(RestartCountDown(3));

            } else {
                // 0になっていないのでカウントダウン継続
                lblNGUICounter.text = count.ToString();
                tweenScaleCounter.PlayForward();

            }

        } else {
            // PingPongフェーズ

            tweenScaleCounter.PlayReverse();


        }


        pinpong = !pinpong;
    }

    /// <summary>
    /// 別のオブジェクトを出して壊されているように見せる
    /// </summary>
    private void KillBike() {
        // 生成位置Vectorを生成
        Vector3 vBikePos = objBike.transform.position;
        vBikePos.x += 0.5f;
        vBikePos.y += 1.5f;

        // 指定プレハブを生成
        GameObject obj = Instantiate(prefabBall) as GameObject;
        // 生成位置を設定
        obj.transform.position = vBikePos;
    }


    /// <summary>
    /// 時間が経ったらカウントダウンを再開する
    /// </summary>
    /// <param name="waitTime">経過時間 秒</param>
    /// <returns></returns>
    private IEnumerator RestartCountDown(float waitTime) {
        yield return new WaitForSeconds(waitTime);

        // StartCountDown re-enables the label that was disabled when the count reached zero.
        StartCountDown(initialCount);
    }

}
