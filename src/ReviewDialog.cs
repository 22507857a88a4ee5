/*
 * Review request dialog: Start fills its four labels with localized strings, and each of the three
 * buttons hides the dialog.
 */
using UnityEngine;

public class ReviewDialog : MonoBehaviour {
    public UILabel lblMessage;			// メッセージ
    public UILabel lblNoThanks;         // ノーサンキューボタンラベル。
    public UILabel lblRemind;           // ラベル。
    public UILabel lblWriteReview;      // ラベル。

    void Start () {
        DataManager dm = SingletonMonoBehaviour< DataManager >.Instance;

        // レビュー依頼メッセージ
        lblMessage.text = dm.LocalStr("REVIEW DIALOG MESSAGE");       // レビュー依頼メッセージ
        lblNoThanks.text = dm.LocalStr("REVIEW DIALOG NOTHANKS");       // ノーサンキュボタン
        lblRemind.text = dm.LocalStr("REVIEW DIALOG REMIND");          // 後でボタン
        lblWriteReview.text = dm.LocalStr("REVIEW DIALOG WRITE");        // 評価するボタン

    }


	void Update () {
	
	}


    public void OnNothanks() {
        // Sets DataManager's no-review flag before hiding; OnRemind hides without setting it.
        SingletonMonoBehaviour<DataManager>.Instance.SetNoReviewFlag();
        gameObject.SetActive( false );
    }

    public void OnRemind() {
        gameObject.SetActive(false);
    }

    public void OnWriteReview() {
        // Sets the flag first, then opens the store page, then hides the dialog.
        SingletonMonoBehaviour<DataManager>.Instance.SetNoReviewFlag();
        SingletonMonoBehaviour<DataManager>.Instance.ShowStorePage();
        gameObject.SetActive(false);
    }


}
