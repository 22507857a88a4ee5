/*
 * Settings panel for gameplay recording: it shows the current recording mode stored in DataManager
 * and, on each press of the switch button, cycles to the next mode and saves the choice.
 */
using UnityEngine;

public class LobiRecSettings : MonoBehaviour {

    public UILabel    lblList;
    public UILabel    lblCameraMic;     // カメラ・マイク設定ラベル
    public UISprite   spriteCameraMic;  // カメラ・マイク設定スプライト

    DataManager  dm;

	// Use this for initialization
	void Start () {
        dm = SingletonMonoBehaviour< DataManager >.Instance;

        lblList.text = dm.LocalStr( "REC_MOVIES");
        SetNGUIButtonRecSwitch();
	}

    void Update () {
	
	}

    /// <summary>
    /// NGUIのボタン「リスト」を押したときの挙動
    /// </summary>
    public void PushedNGUIButtonRecList() {
        LobiRec.PresentLobiPlay();
    }

    /// <summary>
    /// NGUIのボタン「切り替え」を押したときの挙動
    /// </summary>
    public void PushedNGUIButtonRecSw() {
        // Wraps through modes 0 to 4, e.g. 4 becomes 0, which keeps the index used by
        // SetNGUIButtonRecSwitch in range.
        dm.iRecSwitch = ( dm.iRecSwitch + 1 ) % 5;
        SetNGUIButtonRecSwitch();
        dm.SaveData();
        SoundManager.Instance.PlaySE( 0 );
    }

    /// <summary>
    /// NGUIのボタンのスプライトをプレイヤー設定にあわせて変更する
    /// </summary>
    private void SetNGUIButtonRecSwitch() {
        // 0:録画しない 1:カメラ 2:マイク 3:カメラとマイク 4:プレイのみ
        string[] arRecStr = { "REC_OFF", "REC_CAM", "REC_MIC", "REC_CAM_MIC", "REC_PLAY" };
        lblCameraMic.text = dm.LocalStr( arRecStr[ dm.iRecSwitch ] );
        // The same key names both the sprite and the localized label text.
        spriteCameraMic.spriteName = arRecStr[ dm.iRecSwitch ];
    }


}
