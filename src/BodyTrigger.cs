/*
 * Runs the end of a level from the rider's body trigger: OnTriggerEnter picks the finish or the
 * crash path, flips the shared static flags, and starts delayed coroutines for the screen capture,
 * the ads and the end panel. On a finish, the result is saved at once, and the results screen then
 * unfolds through the public EndAnimation methods. Each of these shows the next label or star and
 * plays its tween, and the chain ends in EndAnimationStars3, which shows the buttons. Start must
 * run first: it hides the end UI and creates the AudioSources that the crash path plays.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Trigger on the rider's body that ends a run: touching a "Finish" object wins, touching anything
/// else not tagged Coin, Trigger, Sand or WindForce crashes. Both paths are gated on
/// Motorcycle_Controller.crash, and the finish also on finish, so only the first hit counts.
/// </summary>
public class BodyTrigger : MonoBehaviour {
	
	public AudioClip bonesCrackSound;
	public AudioClip hitSound;
	public AudioClip oohCrowdSound;
	
	private AudioSource bonesCrackSC;
	private AudioSource hitSC;
	private AudioSource oohCrowdSC;
	
	public GameObject objNGUIPanelGameEnd;
	public GameObject objNGUIPanelController;
	public GameObject objNGUIButtonPause;
	
	public GameObject objNGUILabelScore;
	public GameObject objNGUILabelGameOver;
	public GameObject objNGUILabelFinish;
	public GameObject objNGUILabelEndScoreCapt;
	public GameObject objNGUILabelEndScore;
	public GameObject objNGUILabelEndScoreBest;
	public GameObject objNGUISpriteStar1;
	public GameObject objNGUISpriteStar2;
	public GameObject objNGUISpriteStar3;
	public GameObject objNGUIButtonExit;
	public GameObject objNGUIButtonRetry;
	public GameObject objNGUIButtonShare;
	public GameObject objNGUIButtonNext;
	
	/// <summary>
	/// Score, stars and best flag are stored here at finish time so the later animation callbacks
	/// can read them.
	/// </summary>
	private bool nextLevel;
	private int iStars;
	private bool isBest;
	
	public static bool finish = false;
	
	private bool isUnityMovieAd;
		
	void OnDestroy () {
	}
	
	void Start () {
		// The static flag keeps its value across scene loads, so each new run must clear it here,
		// or the finish path would return at once.
		finish = false;
		
		objNGUIPanelGameEnd.SetActive (false);
		objNGUIPanelController.SetActive (true);
		
		objNGUILabelScore.SetActive (true);
		objNGUILabelGameOver.SetActive (false);
		objNGUILabelFinish.SetActive (false);
		objNGUILabelEndScoreCapt.SetActive (false);
		objNGUILabelEndScore.SetActive (false);
		objNGUILabelEndScoreBest.SetActive (false);
		objNGUISpriteStar1.SetActive (false);
		objNGUISpriteStar2.SetActive (false);
		objNGUISpriteStar3.SetActive (false);
		objNGUIButtonExit.SetActive (false);
		objNGUIButtonRetry.SetActive (false);
		objNGUIButtonShare.SetActive (false);
		objNGUIButtonNext.SetActive (false);

		// Without this, the body trigger could fire on the parent's own collider, whose tag is not
		// on the ignore list, and count as a crash.
		Physics.IgnoreCollision (collider, transform.parent.collider);
		
		// Each clip gets its own source so all three can play together; one source plays only one
		// clip at a time.
		bonesCrackSC = gameObject.AddComponent<AudioSource> ();
		hitSC = gameObject.AddComponent<AudioSource> ();
		oohCrowdSC = gameObject.AddComponent<AudioSource> ();
		
		bonesCrackSC.playOnAwake = false;
		hitSC.playOnAwake = false;
		oohCrowdSC.playOnAwake = false;
		
		bonesCrackSC.rolloffMode = AudioRolloffMode.Linear;
		hitSC.rolloffMode = AudioRolloffMode.Linear;
		oohCrowdSC.rolloffMode = AudioRolloffMode.Linear;
		
		bonesCrackSC.clip = bonesCrackSound;
		hitSC.clip = hitSound;
		oohCrowdSC.clip = oohCrowdSound;
		
	}


	void OnTriggerEnter (Collider obj) {
		
		if(obj.gameObject.tag == "Finish" && !Motorcycle_Controller.crash){
			// The bike rolls on after the finish and may touch it again; only the first contact
			// counts, saves and shows the results.
			if(finish){
				return;
			}
			
			finish = true;
			
			// Control is taken away before anything else, so the score cannot change while it is
			// being saved below.
			Motorcycle_Controller.isControllable = false;
			Motorcycle_Controller cc = transform.root.GetComponent<Motorcycle_Controller>();
			cc.rearWheel.rigidbody.freezeRotation = true;
			
			Debug.Log ("Finish!!!");
			
			SingletonMonoBehaviour<DataManager>.Instance.iGameFinishCount ++;
			
			// Timeline after a finish: capture at 0.075 s, results panel at 0.5 s.
			StartCoroutine(CaptureScreen(0.075f));
			
			objNGUIPanelController.SetActive(false);
			objNGUIButtonPause.SetActive (false);
			
			StartCoroutine(ShowGameFinishGUI(0.5f));

			//current score is best score?
			isBest = SingletonMonoBehaviour<DataManager>.Instance.SetScore(
				SingletonMonoBehaviour<DataManager>.Instance.iCurrentLv,
				Motorcycle_Controller.score
			);

			//acquired iStars
			iStars = SingletonMonoBehaviour<DataManager>.Instance.GetStarByScoreAndLevel(Motorcycle_Controller.score);
			Debug.Log ("iStars:" + iStars.ToString ());
			// Stars are stored on a new best, or when this run earned more than are saved: a first
			// finish without coins is no new best over 0 but still earns a star and opens the next
			// level. A weaker rerun never lowers the saved stars.
			if (isBest || SingletonMonoBehaviour<DataManager>.Instance.GetNumOfStars(
					SingletonMonoBehaviour<DataManager>.Instance.iCurrentLv) < iStars) {
				SingletonMonoBehaviour<DataManager>.Instance.SetNumOfStars(
					SingletonMonoBehaviour<DataManager>.Instance.iCurrentLv,
					iStars
				);
			}
			
			// Saving runs after both the score and the stars are set, so one save stores both.
			SingletonMonoBehaviour<DataManager>.Instance.SaveScoreData ();
		}

		else if(obj.gameObject.tag != "Coin" && obj.gameObject.tag != "Trigger" && obj.gameObject.tag != "Sand" 
			&& obj.gameObject.tag != "WindForce" && !Motorcycle_Controller.crash){
			
			// Coins and the Trigger, Sand and WindForce zones pass through. Any other contact sets
			// crash first, which blocks a second crash and any later finish, since the finish test
			// needs crash to be false.
			Motorcycle_Controller.crash = true;
			
			// A value of 0 means sound is on; any other value mutes all three clips.
			if(SingletonMonoBehaviour<DataManager>.Instance.iSoundOff == 0){
				bonesCrackSC.Play();
				hitSC.Play();
				oohCrowdSC.Play();
			}

			// A crash after the finish still sets crash and plays the sounds, but it does not
			// replace the results screen with the game-over screen.
			if(!finish){
				Debug.Log("Crash!!!");
				SingletonMonoBehaviour<DataManager>.Instance.iGameOverCount ++;
				
				StartCoroutine(CaptureScreen(0.075f));
				
				objNGUIPanelController.SetActive(false);
				objNGUIButtonPause.SetActive (false);

				// Timeline after a crash: capture at 0.075 s, icon ads at 1.2 s, rect ad at 1.5 s,
				// game-over panel at 1.7 s.
				StartCoroutine(ShowGameOverAdsIcon(1.2f));
				StartCoroutine(ShowGameOverAdsRect(1.5f));
				StartCoroutine(ShowGameOverGUI(1.7f));

				
			}
		}
	}

	
	// Update is called once per frame
	void Update () {
	}
	
	
	IEnumerator CaptureScreen (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		SingletonMonoBehaviour<DataManager>.Instance.TakeScreenCapture();
	}
	
	/// <summary>
	/// Shows the game-over panel with only the Exit and Retry buttons; Next and the score labels
	/// stay hidden.
	/// </summary>
	IEnumerator ShowGameOverGUI (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		objNGUIPanelGameEnd.SetActive (true);
		
		objNGUILabelGameOver.SetActive (true);
		objNGUIButtonExit.SetActive (true);
		objNGUIButtonRetry.SetActive (true);

		if (isUnityMovieAd) {
			Debug.Log ("ShowGameOverGUI: ShowMovieCMButton");
			SingletonMonoBehaviour<DataManager>.Instance.ShowMovieCMButton ();
		}

		if (SingletonMonoBehaviour<DataManager>.Instance.iRecSwitch != 0) {
			ShowLobiPostButton ();
		}

		// Find returns null when the panel has no such child, so the sprite is enabled only when
		// the close button exists.
		Transform tfButtonAdClose = objNGUIPanelGameEnd.transform.Find("Button_AdClose");
		if (tfButtonAdClose != null)
		{
			UISprite spButtonAdClose =  tfButtonAdClose.GetComponent<UISprite>();
			spButtonAdClose.enabled = true;					
		}

	}
	
	IEnumerator ShowGameOverAdsIcon (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		// All ads are hidden before the game-end ads are shown. This call passes (true, false) and
		// the rect coroutine passes (false, true).
		SingletonMonoBehaviour<DataManager>.Instance.HideAdAll();
		
		SingletonMonoBehaviour<DataManager>.Instance.ShowAdsGameEnd (true, false);

		
		
	}
	
	IEnumerator ShowGameOverAdsRect (float waitTime) {
		yield return new WaitForSeconds(waitTime);

		DataManager dm = SingletonMonoBehaviour<DataManager>.Instance;
	
		isUnityMovieAd = false;
		if (isUnityMovieAd) {
		}
		else
			dm.ShowAdsGameEnd (false, true);


		// The interstitial and the counter update run the same way here and in
		// EndAnimationLabelFinish, once per game-over or finish.
		dm.ShowAdMobInterstitialByRateAtGameOver ();
		dm.iGemeEndRectCount ++;
		
		
	}
	
	IEnumerator ShowGameFinishGUI (float waitTime) {
		yield return new WaitForSeconds(waitTime);
		
		SoundManager.Instance.PlaySE(2);
		
		UILabel lblEndScore = objNGUILabelEndScore.GetComponent<UILabel>();
		// "#,0" adds group separators and no decimals, so 12345 shows as "12,345" under a culture
		// that uses commas.
		lblEndScore.text = Motorcycle_Controller.score.ToString("#,0");
		
		objNGUILabelScore.SetActive (false);
		
		objNGUIPanelGameEnd.SetActive (true);
		
		objNGUILabelFinish.SetActive (true);
		TweenScale twScale = objNGUILabelFinish.GetComponent<TweenScale>();
		// The scale tween on the Finish label begins the results chain that continues in
		// EndAnimationLabelFinish.
		twScale.PlayForward();
		
	}

	/// <summary>
	/// Shared by all three stars: waits, makes the star visible, then fades it in with its alpha
	/// tween.
	/// </summary>
	IEnumerator ShowStarMark(float waitTime, GameObject obj) {
		
		yield return new WaitForSeconds(waitTime);
		
		obj.SetActive (true);
		
		TweenAlpha twAlpha = obj.GetComponent<TweenAlpha>();
		twAlpha.PlayForward();
		
	}
	
	/// <summary>
	/// On a finish, the game-end ads are shown from here rather than from a coroutine as on a
	/// crash.
	/// </summary>
	public void EndAnimationLabelFinish()
	{
		objNGUILabelEndScoreCapt.SetActive (true);
		
		TweenAlpha twAlpha = objNGUILabelEndScoreCapt.GetComponent<TweenAlpha>();
		twAlpha.PlayForward();

		// for UnityMovieAds
		DataManager dm = SingletonMonoBehaviour<DataManager>.Instance;
		isUnityMovieAd = false;
		if (isUnityMovieAd) {
			Debug.Log ("EndAnimationLabelFinish: ShowMovieCMButton");
			dm.ShowMovieCMButton();
		}
		else
			dm.ShowAdsGameEnd (false, true);
		
		
		dm.ShowAdMobInterstitialByRateAtGameOver ();
		dm.iGemeEndRectCount ++;
	}
	
	public void EndAnimationLabelEndScoreCapt()
	{
		objNGUILabelEndScore.SetActive (true);
		
		TweenAlpha twAlpha = objNGUILabelEndScore.GetComponent<TweenAlpha>();
		twAlpha.PlayForward();
	}
	
	
	public void EndAnimationLabelEndScore()
	{
		
		// The first star appears 0.5 s later without checking iStars; stars 2 and 3 depend on the
		// count.
		StartCoroutine(ShowStarMark(0.5f, objNGUISpriteStar1));

		
	}
	
	
	public void EndAnimationStars1()
	{
		SingletonMonoBehaviour<DataManager>.Instance.ShowAdMobInterstitialByRateAtFinish();

		// With iStars = 1, the chain jumps straight to the buttons. With iStars = 2, star 2 shows,
		// then EndAnimationStars2 finds 2 < 3 and ends the chain there.
		if(iStars < 2) {
			EndAnimationStars3();
			return;
		}
		
		StartCoroutine (ShowStarMark (0.2f, objNGUISpriteStar2));
		
		
	}
	
	public void EndAnimationStars2()
	{
		// Only iStars of 3 or more reaches the third star.
		if(iStars < 3) {
			EndAnimationStars3();
			return;
		}
		
		StartCoroutine (ShowStarMark (0.2f, objNGUISpriteStar3));
		
	}
	
	/// <summary>
	/// Every path of the results chain ends here, so the buttons and the best label appear exactly
	/// once per finish.
	/// </summary>
	public void EndAnimationStars3()
	{
		
		objNGUIButtonExit.SetActive (true);
		objNGUIButtonRetry.SetActive (true);
		objNGUIButtonNext.SetActive(true);

		if (SingletonMonoBehaviour<DataManager>.Instance.iRecSwitch != 0) {
			ShowLobiPostButton ();
		}
		
		if (isBest) {
			objNGUILabelEndScoreBest.SetActive (true);
		}
		
		// On the highest level reached so far, while MAX_LEVEL is still below MAX_MAX, Next is
		// hidden and "COMING SOON" is shown instead. When the two are equal, Next stays visible.
		if(SingletonMonoBehaviour<DataManager>.Instance.iCurrentLv == SingletonMonoBehaviour<DataManager>.Instance.MAX_LEVEL
		   && SingletonMonoBehaviour<DataManager>.Instance.MAX_LEVEL != SingletonMonoBehaviour<DataManager>.Instance.MAX_MAX)
		{
			Transform trans = objNGUIPanelGameEnd.transform.Find("LabelComingSoon");
			if(trans != null){
				
				UILabel lblComingSoon = trans.GetComponent<UILabel>();
				lblComingSoon.enabled = true;
				lblComingSoon.text = SingletonMonoBehaviour<DataManager>.Instance.LocalStr("COMING SOON");
			}
			
			objNGUIButtonNext.SetActive(false);
		}
		
		Transform tfButtonAdClose = objNGUIPanelGameEnd.transform.Find("Button_AdClose");
		if (tfButtonAdClose != null)
		{
			UISprite spButtonAdClose =  tfButtonAdClose.GetComponent<UISprite>();
			spButtonAdClose.enabled = true;					
		}
		
		
		// iGameFinishCount was already raised by this finish, so the review needs at least two
		// finishes and a star on level 20.
		if(SingletonMonoBehaviour<DataManager>.Instance.iReviewNo == 0
		   && 1 < SingletonMonoBehaviour<DataManager>.Instance.iGameFinishCount)
		{
			int numOfStar = SingletonMonoBehaviour<DataManager>.Instance.GetNumOfStars(20);
			
			if(0 < numOfStar) {			
				//Show review once per 20 times.
				if(SingletonMonoBehaviour<DataManager>.Instance.iReviewReCount % 20 == 0) {
					SingletonMonoBehaviour<DataManager>.Instance.ShowReviewDialog ();
					
					SingletonMonoBehaviour<DataManager>.Instance.HideAdAll ();
				}
				SingletonMonoBehaviour<DataManager>.Instance.iReviewReCount ++;
				
			}
			
		}
	}
	
	public bool ShowScreenCaptureImage () {
		
		return false;
	}

	/// <summary>
	/// For level 3 with score 12345, this gives " Lv3 Score: 12,345 ", with spaces at both ends.
	/// </summary>
	string StringForLobiPos() {
		string message;
		message = " Lv" + SingletonMonoBehaviour<DataManager>.Instance.iCurrentLv.ToString() 
			+ " Score: " + Motorcycle_Controller.score.ToString("#,0") + " ";
		return message;		
	}

	/// <summary>
	/// ButtonLobiPost sends this when pressed: posts the play movie with the level and score.
	/// </summary>
	void PresentLobiPost() {
		LobiRec.PresentLobiPost( StringForLobiPos() );
	}

	void ShowLobiPostButton() {

		// Passes this GameObject along with the panel and the Exit button; this object has
		// PresentLobiPost, which the post button calls.
		SingletonMonoBehaviour<DataManager>.Instance.ShowLobiPostButton (objNGUIPanelGameEnd, objNGUIButtonExit, gameObject);

	}
	
}
