/*
 * Decides at start whether the recommend button's badge shows. It stays hidden on the day-of-year
 * stored when the button was last tapped. Otherwise it appears only when the day-of-year is
 * divisible by 3, e.g. day 150, labelled with a random number from 1 to 3.
 */
using UnityEngine;

public class RecomeButtonBadge : MonoBehaviour {
	
	void Start () {
        System.DateTime now = System.DateTime.Now;
        int iOfYear = now.DayOfYear;

        // すでに一回表示されていれば出現しない。
        if (iOfYear == SingletonMonoBehaviour<DataManager>.Instance.iBGTapDayOfYear) {
            gameObject.SetActive(false);
            return;
        }

        // ある一定のタイミングで出現する。
        if (iOfYear % 3 == 0) {
            // １～３の乱数
            int rand_interval = Random.Range(1, 4);

            // Label
            Transform trnsfrmLabel = this.transform.FindChild("Label");
            if (trnsfrmLabel != null) {
                UILabel uiLabel = trnsfrmLabel.GetComponent<UILabel>();
                uiLabel.text = rand_interval.ToString();
            }

            gameObject.SetActive(true);

        } else {
            gameObject.SetActive(false);
        }

    }


    void Update () {
	
	}
}
