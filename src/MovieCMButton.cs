/*
 * Button handler that shows a non-rewarded video ad through DataManager only when one reports
 * ready; otherwise the press does nothing.
 */
using UnityEngine;

public class MovieCMButton : MonoBehaviour {

    DataManager dm;

	// Use this for initialization
	void Start () {
        dm  = SingletonMonoBehaviour< DataManager >.Instance;
	}

	
	void Update () {
	}

    public void PushedMovieCM() {
		if( dm.IsReadyUnityAdNonRewarded() ) {
            dm.ShowUnityAdNonRewarded();
		}
    }



}
