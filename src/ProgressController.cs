/*
 * Keeps a progress slider at the fraction of the X distance from the bike's start to the finish
 * that the bike has covered. Start and finish are sampled on the first Update rather than in
 * Start. ResetStartAndFinishPosition can be called again to rebase the measurement.
 */
using UnityEngine;

public class ProgressController : MonoBehaviour {
    public GameObject objNGUIProgressBar;   // フィニッシュまでの進捗度を表すゲージ
    public GameObject objBikeBody;          // バイクのボディを参照
    public GameObject objFinish;            // レベルにより位置がかわるフィニッシュ

    private bool isInit = false;            // 機能がスタートして初期値を収集済みかどうかのフラグ
    private float fXStart;                  // バイクのスタート位置X座標
    private float fXFinish;                 // フィニッシュの位置X座標
    private float fDistance;                // スタート位置からフィニッシュまでのX座標差分
    private UISlider slider;


    //--------------------------------------------------
    // MonoBehaviorの実装メソッド
    //

	void Start () {
        slider = objNGUIProgressBar.GetComponent<UISlider>();
        slider.value = 0.0f;
	}
	
	void Update () {
        // フィニッシュは赤い自転車の位置などにより移動するので、
        // 初期値はプレイ開始した少し後に取得する
        if (!isInit) {
            // Set before the reset so sampling happens only once.
            isInit = true;
            // 基準位置調整
            ResetStartAndFinishPosition();
        }

        UpdateValue();
	}

    /// <summary>
    /// 進捗ゲージの表示の値（0.0～1.0）をX座標から算出して設定する
    /// </summary>
    public void UpdateValue(){
        float fCurrentX = objBikeBody.transform.position.x;         //進捗を表すために赤い自転車の現在位置X座標を取得
		float fOffset = fCurrentX - fXStart;
		// Start 10, finish 110 and bike at 60 give 0.5; no clamping is done here, and equal start
		// and finish X make the divisor zero.
		float fRate = fOffset / fDistance;

        slider.value = fRate;	// 値を0.0～1.0で反映

	}

    /// <summary>
    /// X座標の基準をリセットする
    /// </summary>
    public void ResetStartAndFinishPosition(){
        fXStart = objBikeBody.transform.position.x;         // 赤い自転車の初期位置X座標を取得
        fXFinish = objFinish.transform.position.x;          // フィニッシュの初期位置X座標を取得
        fDistance = fXFinish - fXStart;

        Debug.Log( "fXStart:" + fXStart.ToString() + " fXFinish:" + fXFinish.ToString() + " fDistance:" + fDistance.ToString());
    }

}
