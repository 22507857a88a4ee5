/*
 * Keeps the game's lasting state and ad wiring alive across scenes. On Awake it builds the two
 * string tables and runs LoadData, which reads settings and per-level scores through ZDatabase,
 * counts the launch, saves, and starts a coroutine that fetches a JSON config. That config fills
 * the share texts, ad rates and comma-separated ad orders. ShowAdsTitle, ShowAdsSelect,
 * ShowAdsGameEnd and ShowAdsPause each pick a network from their order by iPlayCount, and the
 * first, second and fourth always hide every network first. Scores sit in a 100-slot array
 * addressed by 1-based level. They are saved as a comma list that is XOR-masked, Base64-encoded
 * and split across two keys. InitAd must run before any Show call does anything, and until the
 * config arrives the order arrays stay null and those Show methods return early.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Boomlagoon.JSON;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A per-process singleton through SingletonMonoBehaviour; other scripts reach its fields and
/// methods through Instance.
/// </summary>
public class DataManager : SingletonMonoBehaviour<DataManager>
{
    // for PlayerPrefs
    const string KEY_ZDATABASE     				= "jeiJkei73kjfa";	// check first run
    const string KEY_SOUND_OFF     				= "eUjnch7ekjpoq";	// turn off the sound
    const string KEY_PLAY_COUNT    				= "34kdiKQWe90dx";	// play count
    const string KEY_SCOREDATA_1   				= "Die7mnvRvq2jo";	// score of all stage
	const string KEY_SCOREDATA_2  				= "Xuejfie7qbcn3";	// score of all stage
    const string KEY_BG_TAP_DATE   				= "Uj3Ikdnendjq2";	// last day device woke up from background
    const string KEY_REVIEW_NO     				= "XiwuHnqk3Lkkm";	// Not review any more
	const string KEY_RECSW         				= "ueP3jfL4Rxem3";	// re:go rec switch
    const string KeySubscrAlert						= "xrn5eejp";		// App version alert flag
    const string KeyUserID                          = "JuA72RdZ";       // re:go userID
    const string KeyUserPW	                        = "5T3JU9JJ";       // re:go userPW

	/// <summary>
	/// Fetched once per LoadData by ConnectConfigFile; the JSON keys it must hold are the ones read
	/// there.
	/// </summary>
	const string configURL                          = "http://config.example/adorder/4020A.txt";	// Japan Config

	/// <summary>
	/// The two zone names below are the only zones IsReady and Show are called with.
	/// </summary>
	const string UnityAdGameID                      = "YOUR_UNITY_ADS_GAME_ID";		// unity
	const string UnityAdZoneNonRewarded             = "defaultZone";
	const string UnityAdZoneRewarded                = "rewardedVideoZone";


    public readonly int MAX_LEVEL               	= 90;
    /// <summary>
    /// The number of score slots SetScoreData creates; level iLv lives in slot iLv-1, so valid
    /// levels run from 1 to MAX_MAX.
    /// </summary>
    public readonly int MAX_MAX               		= 100;

    /// <summary>
    /// XOR key for CryptString and DecryptString; changing it makes scores saved earlier decode to
    /// different bytes.
    /// </summary>
    public readonly string CRYPT_KEY            	= "YOUR_CRYPT_KEY";		// for save data
    public readonly string WASABI_HP_JP         	= "http://studio.example/work/";
    public readonly string WASABI_HP_EN         	= "http://studio-en.example/";
	public readonly string CAPTURE_FILENAME     	= "capt.png";

	public readonly string STORE_URL                = "https://play.google.com/store/apps/details?id=com.example.bike100";


    /// <summary>
    /// Set in LoadData from the system language; it picks the JP or EN config keys and the string
    /// table, and the i-mobile and wall ads show only when it is true.
    /// </summary>
    public 	bool 	isJP 							= false;
    public 	bool 	isIPad 							= false;
    public 	bool 	isScale2x						= false;
    public  bool    isScale3x                       = false;
    public  bool    isNativeCheckOK                 = false;
    /// <summary>
    /// Becomes true when ConnectConfigFile ends, whether the request succeeded or failed.
    /// </summary>
    public 	bool 	isConfigLoaded					= false;
    /// <summary>
    /// Interstitial interval counted in game overs; 0 turns the game-over interstitial off.
    /// </summary>
    public 	int 	iRateAdMobInsteGameOver			= 0;
    public 	int 	iRateAdMobInsteFinish			= 0;
    /// <summary>
    /// The launch popup shows on launches whose count is a multiple of this; 0 turns it off.
    /// </summary>
    public 	int 	iAdLaunchPopUpRate				= 0;
    /// <summary>
    /// Percent chance, compared with a roll of 0 to 99, that a rate-based interstitial uses a Unity
    /// video instead of AdMob.
    /// </summary>
    public 	int 	iRateMovieButton				= 0;
    public 	int 	iSoundOff						= 0;
    /// <summary>
    /// Raised by one on every launch; also rotates which entry of each ad order is used.
    /// </summary>
    public 	int 	iPlayCount						= 0;
    public 	int 	iBGTapDayOfYear					= 0;
    public 	int 	iReviewNo						= 0;
	public 	int     iRecSwitch                      = 0;
    public 	int     iSubscrAlert					= 0;
	
	public  bool	isSocialSuccess					= false;
	
	/// <summary>
	/// Compared with sSubmitVersion; while the two are equal, several ad types are held back.
	/// </summary>
	public  string  sAppVersion                     = String.Empty;

	public 	string 	leaderboardID					= String.Empty;

    public 	string 	sShareFormat					= String.Empty;
    public 	string 	sShareURL						= String.Empty;
    public  string  sRecomeButtonStr                = String.Empty;
    public  string  sAdOrderTitleBanner             = String.Empty;
    public  string  sAdOrderTitleIcon               = String.Empty;
    public  string  sAdOrderLevelSelect             = String.Empty;
    public  string  sAdOrderPause                   = String.Empty;
    public  string  sAdOrderGameEndRect             = String.Empty;
    public  string  sAdOrderGameEndIcon             = String.Empty;
    /// <summary>
    /// Replaced from the config; with this default and an empty sAppVersion, IsAppSubmitVersion is
    /// false.
    /// </summary>
    public  string  sSubmitVersion                  = "0.0";
    public  float   fScaleForGUI                    = 2.0f;
    /// <summary>
    /// 0 means no level is running (title or level select); otherwise the 1-based level used for
    /// star thresholds and ad gating.
    /// </summary>
    public 	int 	iCurrentLv						= 0;
    /// <summary>
    /// Game-over and finish counters compared against the config rates; this class only reads them.
    /// </summary>
    public 	int 	iGameOverCount					= 0;
    public 	int 	iGameFinishCount				= 0;
    public 	int 	iReviewReCount					= 0;
	public  string  sUserID					    = String.Empty;
	public  string  sUserPW					        = String.Empty;
	
    /// <summary>
    /// Tells the title screen (true) from level select (false) while iCurrentLv is 0.
    /// </summary>
    public  bool    isTitle                         = true;
	public 	int 	iGemeEndRectCount				= 1;

	public	Texture2D		textureScreenCapt		= null;

	public	GameObject		prefabNGUIDialog		= null;
	public	GameObject		prefabNGUIButtonLobiPost= null;
	public	GameObject		prefabMovieCM			= null;
	
	/// <summary>
	/// Key-to-text tables filled once by AddDicJapanese and read by LocalStr.
	/// </summary>
	Hashtable				dicJapanese;
	Hashtable				dicEnglish;
	/// <summary>
	/// One ScoreData per level slot, rebuilt by SetScoreData.
	/// </summary>
	ScoreData[] 			scoreData;
    
	/// <summary>
	/// When true, every show and request method returns without showing anything.
	/// </summary>
	public 	bool 			isAdsFree 				= false;
	/// <summary>
	/// Set at the end of InitAd; HideAdAll and the placement methods do nothing while it is false.
	/// </summary>
	public 	bool 			isInitAd 				= false;

    /// <summary>
    /// Network codes per placement, split from the config; null until the config loads, and each
    /// entry is a code string such as "2", "3", "6" or "9".
    /// </summary>
    string[]                adOrderTitleBanner      = null;
    string[]                adOrderTitleIcon        = null;
    string[]                adOrderLevelSelect      = null;
    string[]                adOrderPause            = null;
    string[]                adOrderGameEndRect      = null;
    string[]                adOrderGameEndIcon      = null;

	/// <summary>
	/// i-mobile view ids returned by the first show call; 0 means the view was not created yet, so
	/// the next show creates it instead of toggling visibility.
	/// </summary>
	int						iAdViewIDTitleFooter    = 0;
    int						iAdViewIDTitleIcon      = 0;
    int						iAdViewIDLevelSelectIcon= 0;
    int						iAdViewIDPauseRect      = 0;
    int						iAdViewIDGameEndIcon1   = 0;
    int						iAdViewIDGameEndIcon2   = 0;
    int						iAdViewIDGameEndRect    = 0;

	public GameObject		objNendTitleFooter		= null;
	public GameObject		objNendTitleIcon		= null;
	public GameObject		objNendLevelSelectIcon	= null;
	public GameObject		objNendPauseRect		= null;
	public GameObject		objNendGameEndIcon		= null;
	public GameObject		objNendGameEndRect		= null;

	/// <summary>
	/// Filled by InitNendAds from the objNend GameObjects above.
	/// </summary>
	NendUnityPlugin.AD.NendAdIcon	scriptNendTitleIcon			= null;
	NendUnityPlugin.AD.NendAdIcon	scriptNendLevelSelectIcon	= null;
	NendUnityPlugin.AD.NendAdIcon	scriptNendGameEndIcon		= null;
	
	NendUnityPlugin.AD.NendAdBanner	scriptNendTitleFooter		= null;
	NendUnityPlugin.AD.NendAdBanner	scriptNendPauseRect			= null;
	NendUnityPlugin.AD.NendAdBanner	scriptNendGameEndRect		= null;
	
	public AdfurikunUtility			scriptAdfuri			= null;

	/// <summary>
	/// Guards InitAdMobAds and every AdMob show and hide, so the three banners exist whenever it is
	/// true.
	/// </summary>
	bool							isInitAdMob				= false;

	GoogleMobileAdBanner			adMobBannerTitleFooter	= null;
	GoogleMobileAdBanner			adMobBannerFooter		= null;
	GoogleMobileAdBanner			adMobBannerRect			= null;
	/// <summary>
	/// Raised by the interstitial-loaded callbacks and lowered when one opens, so each loaded
	/// interstitial is shown once at most.
	/// </summary>
	public bool						IsInterstisialsAdReady	= false;

	string	sImobaPubID					= "YOUR_IMOBILE_PUBLISHER_ID";
	string	sImobaMediaID				= "YOUR_IMOBILE_MEDIA_ID";
	string	sImobaSpotTitleFooter		= "YOUR_IMOBILE_SPOT_ID_TITLE_FOOTER";
	string	sImobaSpotTitleIcon			= "YOUR_IMOBILE_SPOT_ID_TITLE_ICON";
	string	sImobaSpotLevelSelectIcon	= "YOUR_IMOBILE_SPOT_ID_LEVEL_SELECT_ICON";
	string	sImobaSpotPauseRect			= "YOUR_IMOBILE_SPOT_ID_PAUSE_RECT";
	string	sImobaSpotGameEndIcon		= "YOUR_IMOBILE_SPOT_ID_GAME_END_ICON";
	string	sImobaSpotGameEndIconR		= "YOUR_IMOBILE_SPOT_ID_GAME_END_ICON_R";
	string	sImobaSpotGameEndRect		= "YOUR_IMOBILE_SPOT_ID_GAME_END_RECT";
	string	sImobaSpotPopUp				= "YOUR_IMOBILE_SPOT_ID_POPUP";

	/// <summary>
	/// A second instance removes only this component and returns before loading, so strings and
	/// data are set up once per process.
	/// </summary>
	public void Awake()
	{
		if( this != Instance )
		{
			Destroy( this );
			return;
		}

		// Keeps this object, and the ads and data it holds, through scene loads.
		DontDestroyOnLoad( this.gameObject );

		// Must run before LoadData and before any LocalStr call; Hashtable.Add throws on a
		// repeated key, so it must not run twice.
		AddDicJapanese();
		LoadData();
	}

	void Start()
	{
		// Uses the screen size and dpi at Start, after Awake has loaded the data.
		InitScreenScale();
	}

	void Update()
	{
	}

	void OnApplicationPause(bool pauseStatus)
	{
	}

    /// <summary>
    /// Writes the first-run marker as 1 so the next LoadData reads saved values; scores and user ID
    /// and password are written by their own methods.
    /// </summary>
    public void SaveData()
    {
        ZDatabase.Write( KEY_ZDATABASE, 1 );
        ZDatabase.Write( KEY_SOUND_OFF, iSoundOff );
        ZDatabase.Write( KEY_PLAY_COUNT, iPlayCount );
		ZDatabase.Write( KEY_BG_TAP_DATE, iBGTapDayOfYear );
		ZDatabase.Write( KEY_REVIEW_NO, iReviewNo );
		ZDatabase.Write( KEY_RECSW, iRecSwitch );
		ZDatabase.Write( KeySubscrAlert, iSubscrAlert );
    }

    /// <summary>
    /// Saved apart from SaveData, so the ID and password are written only when this is called.
    /// </summary>
    public void SaveUserIDPW()
    {
		ZDatabase.Write( KeyUserID, sUserID );
		ZDatabase.Write( KeyUserPW, sUserPW );
    }

	/// <summary>
	/// Builds the comma list from every slot, masks and splits it, stores both halves, then sends
	/// the new total to the leaderboard.
	/// </summary>
	public void SaveScoreData()
	{
		string sScoreData = string.Empty;
		// With three slots giving "1250", "00", "00" the list becomes "1250,00,00"; SetScoreData
		// reads each item as opened flag, star digit, then score.
		for (int i = 0; i < scoreData.Length; i++) {
			sScoreData += (i == 0 ? string.Empty : ",") + scoreData[i].StringForSaveData();
		}
		
        string s1 = string.Empty;
		string s2 = string.Empty;
		this.EncScoreData( sScoreData, ref s1, ref s2 );
		
		ZDatabase.Write( KEY_SCOREDATA_1, s1 );
		ZDatabase.Write( KEY_SCOREDATA_2, s2 );

        Debug.Log( "Save sScoreData:" + sScoreData + " s1:" + s1 + " s2:" + s2 );

		ReportScore();
	}

	/// <summary>
	/// Restores settings and scores, counts this launch, decides the language and starts the config
	/// download, in that order.
	/// </summary>
	public void LoadData()
	{
		string sScoreData = string.Empty;
		string s1 = string.Empty;
		string s2 = string.Empty;

		int iZDatabase = ZDatabase.ReadInt( KEY_ZDATABASE );
		// A marker of 0 is taken as a first run: defaults are set and saved so the marker becomes
		// 1.
		if (iZDatabase == 0) {
			Debug.Log ("New ZDatabase");
			iSoundOff 		= 0;
			iPlayCount 			= 0;
			sScoreData 			= String.Empty;
			iBGTapDayOfYear		= 0;
			iReviewNo			= 0;
			iRecSwitch			= 0;
			this.SaveData();
			// On a first run sUserID and sUserPW are still empty, so empty strings are stored.
			this.SaveUserIDPW();
		}
		else {
			iSoundOff 			= ZDatabase.ReadInt( KEY_SOUND_OFF );
			iPlayCount 			= ZDatabase.ReadInt( KEY_PLAY_COUNT );
			iBGTapDayOfYear 	= ZDatabase.ReadInt( KEY_BG_TAP_DATE );
			iReviewNo			= ZDatabase.ReadInt( KEY_REVIEW_NO );
			iRecSwitch			= ZDatabase.ReadInt( KEY_RECSW );
			s1 					= ZDatabase.ReadString( KEY_SCOREDATA_1 );
			s2 					= ZDatabase.ReadString( KEY_SCOREDATA_2 );
			// Joins the two halves back together and unmasks them into the comma list SetScoreData
			// parses.
			sScoreData 			= DecScoreData( s1, s2 );
			iSubscrAlert		= ZDatabase.ReadInt( KeySubscrAlert );
			sUserID 			= ZDatabase.ReadString( KeyUserID );
			sUserPW 			= ZDatabase.ReadString( KeyUserPW );

            Debug.Log( "Load sScoreData:" + sScoreData + " s1:" + s1 + " s2:" + s2 );
		}
		// Each launch is counted and saved.
		iPlayCount++;
		this.SaveData();

		// An empty list, as on a first run, gives fresh slots with only level 1 opened.
		this.SetScoreData( sScoreData );

		if( Application.systemLanguage == SystemLanguage.Japanese ) {
			isJP = true;
		}

		// Runs asynchronously, so the ad orders and rates are still unset when LoadData returns.
		StartCoroutine( ConnectConfigFile() );
	}

	/// <summary>
	/// Waits for the download; on an error every config field keeps its current value, including
	/// null ad orders, but isConfigLoaded is still set.
	/// </summary>
	IEnumerator ConnectConfigFile()
	{
		WWW www = new WWW( configURL );
		yield return www;
		
     	if ( www.error != null ) {
     	    print( "ConnectConfigFile Error:" + www.error );
     	}
     	else {
         	print( "ConnectConfigFile" );
         	// Every key below is read by its JP or EN variant as isJP chooses, except the movie
         	// rate and the submit version.
         	JSONObject json = JSONObject.Parse( www.text );

			// Output
			if (isJP) {
				sShareFormat = json.GetString("SHARE FORMAT JP");
			} else {
				sShareFormat = json.GetString("SHARE FORMAT EN");
			}
			Debug.Log("sShareFormat:" + sShareFormat.ToString());

			if (isJP) {
				sShareURL = json.GetString("SHARE URL JP");
			} else {
				sShareURL = json.GetString("SHARE URL EN");
			}
			Debug.Log("sShareURL:" + sShareURL.ToString());

			if (isJP) {
				sRecomeButtonStr = json.GetString("AD RECOME BUTTON STR JP");
			} else {
				sRecomeButtonStr = json.GetString("AD RECOME BUTTON STR EN");
			}
			Debug.Log("sRecomeButtonStr:" + sRecomeButtonStr.ToString());

			if (isJP) {
				sAdOrderTitleBanner = json.GetString("AD ORDER JP TITLE BANNER");
			} else {
				sAdOrderTitleBanner = json.GetString("AD ORDER EN TITLE BANNER");
			}
			Debug.Log("sAdOrderTitleBanner:" + sAdOrderTitleBanner.ToString());
			// Splitting "2,6,9" gives {"2","6","9"}; an empty string gives one empty entry, which
			// the placement methods send to their fallback branch.
			adOrderTitleBanner = sAdOrderTitleBanner.Split(new char[]{','});

			if (isJP) {
				sAdOrderTitleIcon = json.GetString("AD ORDER JP TITLE ICON");
			} else {
				sAdOrderTitleIcon = json.GetString("AD ORDER EN TITLE ICON");
			}
			Debug.Log("sAdOrderTitleIcon:" + sAdOrderTitleIcon.ToString());
			adOrderTitleIcon = sAdOrderTitleIcon.Split(new char[]{','});

			if (isJP) {
				sAdOrderLevelSelect = json.GetString("AD ORDER JP LEVEL SELECT");
			} else {
				sAdOrderLevelSelect = json.GetString("AD ORDER EN LEVEL SELECT");
			}
			Debug.Log("sAdOrderLevelSelect:" + sAdOrderLevelSelect.ToString());
			adOrderLevelSelect = sAdOrderLevelSelect.Split(new char[]{','});

			if (isJP) {
				sAdOrderPause = json.GetString("AD ORDER JP PAUSE");
			} else {
				sAdOrderPause = json.GetString("AD ORDER EN PAUSE");
			}
			Debug.Log("sAdOrderPause:" + sAdOrderPause.ToString());
			adOrderPause = sAdOrderPause.Split(new char[]{','});

			if (isJP) {
				sAdOrderGameEndRect = json.GetString("AD ORDER JP GAME END RECT");
			} else {
				sAdOrderGameEndRect = json.GetString("AD ORDER EN GAME END RECT");
			}
			Debug.Log("sAdOrderGameEndRect:" + sAdOrderGameEndRect.ToString());
			adOrderGameEndRect = sAdOrderGameEndRect.Split(new char[]{','});

			if (isJP) {
				sAdOrderGameEndIcon = json.GetString("AD ORDER JP GAME END ICON");
			} else {
				sAdOrderGameEndIcon = json.GetString("AD ORDER EN GAME END ICON");
			}
			Debug.Log("sAdOrderGameEndIcon:" + sAdOrderGameEndIcon.ToString());
			adOrderGameEndIcon = sAdOrderGameEndIcon.Split(new char[]{','});

			if (isJP) {
				// The JSON number is cast to int, so a fraction such as 3.7 becomes 3.
				iRateAdMobInsteGameOver = (int)json.GetNumber("ADMOB INSTE RATE JP GAMEOVER");
			} else {
				iRateAdMobInsteGameOver = (int)json.GetNumber("ADMOB INSTE RATE EN GAMEOVER");
			}
			Debug.Log("iRateAdMobInsteGameOver:" + iRateAdMobInsteGameOver.ToString());

			if (isJP) {
				iRateAdMobInsteFinish = (int)json.GetNumber("ADMOB INSTE RATE JP FINISH");
			} else {
				iRateAdMobInsteFinish = (int)json.GetNumber("ADMOB INSTE RATE EN FINISH");
			}
			Debug.Log("iRateAdMobInsteFinish:" + iRateAdMobInsteFinish.ToString());

			if (isJP) {
				iAdLaunchPopUpRate = (int)json.GetNumber("AD LAUNCH POPUP RATE JP");
			} else {
				iAdLaunchPopUpRate = (int)json.GetNumber("AD LAUNCH POPUP RATE EN");
			}
			Debug.Log("iAdLaunchPopUpRate:" + iAdLaunchPopUpRate.ToString());

			iRateMovieButton = (int)json.GetNumber("AD MOVIE BUTTON RATE");
			Debug.Log("iRateMovieButton:" + iRateMovieButton.ToString());

			sSubmitVersion = json.GetString("SUBMIT VERSION");
			Debug.Log("sSubmitVersion:" + sSubmitVersion.ToString());
     	}

		isConfigLoaded = true;
	}

	/// <summary>
	/// True when the running app version is the one under submission.
	/// </summary>
	public bool IsAppSubmitVersion()
	{
		// Plain string equality, so "1.0" and "1.00" count as different versions.
		return sAppVersion == sSubmitVersion;
	}

	/// <summary>
	/// Does nothing until isSocialSuccess is set; then it posts TotalScore to leaderboardID and
	/// only logs the result.
	/// </summary>
	public void ReportScore()
	{
		if (isSocialSuccess == false) {
			return;
		}
		Social.ReportScore( TotalScore(), leaderboardID, success => Debug.Log( "ReportScore:" + success.ToString() ) );
	}

	/// <summary>
	/// Sets the GUI scale from the screen height and flags a tablet from the screen width in
	/// inches.
	/// </summary>
	public void InitScreenScale()
	{
		this.isIPad   		= false;
		this.isScale2x		= false;
		this.isScale3x		= false;
		this.fScaleForGUI	= Screen.height / 320f;		// 240: iPhone3GS or Android 320x480  320: iPhone4 640x960
		// For example, 1536 pixels at 264 dpi gives about 5.8 inches, above 5, so isIPad is set;
		// if dpi is reported as 0 the division gives infinity and the device also counts as a
		// tablet.
		float fWidthPerInch = Screen.width  / Screen.dpi;

		Debug.Log("Screen.width:" + Screen.width.ToString() + " dpi:" + Screen.dpi.ToString() + " finch:" + fWidthPerInch.ToString());

		if (5.0f < fWidthPerInch) {
			this.isIPad = true;
		}
	}

    // Get/Setter
	void SetScoreData( string sScoreData )
	{
		// Every slot is rebuilt, so any state held before is lost, and level 1 always starts
		// opened.
		scoreData = new ScoreData[ MAX_MAX ];
		for (int i = 0; i < MAX_MAX; i++) {
			scoreData[i] = new ScoreData();
		}
		scoreData[0].SetLevelOpened ();
		
		// Items are read in order into slots 0, 1, 2 and so on, so their position is the level
		// number minus one.
		if (string.Empty != sScoreData) {
			string[] arScore = sScoreData.Split(",".ToCharArray());
			int iIdx = 0;
			foreach (string s in arScore) {
				// Items beyond MAX_MAX slots are ignored.
				if (scoreData.Length <= iIdx) {
					break;
				}
				// An empty item stops the parse, leaving the later slots at their defaults.
				if (s == string.Empty) {
					break;
				}
				
				// "13250" reads as opened "1", stars "3" and best score 250; each item needs at
				// least two characters.
				string sOpened = s.Substring(0, 1);
				string sStars = s.Substring(1, 1);
				string sScore = s.Substring(2);
				// Any first character other than "0" marks the level opened.
				if ("0" != sOpened) {
					scoreData[iIdx].SetLevelOpened ();
				}
				scoreData[iIdx].SetNumOfStars( int.Parse(sStars) );
				scoreData[iIdx].SetBestScore( int.Parse(sScore) );
				iIdx++;
			}
		}
	}
	
	/// <summary>
	/// iLv is 1-based; 0 or a value above MAX_MAX indexes outside scoreData and throws.
	/// </summary>
	public 	bool IsLevelOpened( int iLv )
	{
		return scoreData[ iLv-1 ].IsLevelOpened();
	}

	public 	int GetNumOfStars( int iLv )
	{
		return scoreData[ iLv-1 ].GetNumOfStars();
	}

	public 	int GetScore( int iLv )
	{
		return scoreData[ iLv-1 ].GetBestScore();
	}

	public 	void SetLevelOpened( int iLv )
	{
		scoreData[ iLv-1 ].SetLevelOpened ();
	}
	
	/// <summary>
	/// Earning at least one star also opens the next level, slot iLv.
	/// </summary>
	public 	void SetNumOfStars( int iLv, int iStars )
	{
		scoreData[ iLv-1 ].SetNumOfStars( iStars );
		if ( 0 < iStars ) {
			SetLevelOpened( iLv+1 );
		}
	}

	/// <summary>
	/// Updates only when the new score is strictly higher, so an equal score returns false; nothing
	/// is saved until SaveScoreData is called.
	/// </summary>
	public bool SetScore( int iLv, int iScore )
	{
		bool isBest = false;
		{
			int iPrevBest = scoreData[ iLv-1 ].GetBestScore();
			if (iPrevBest < iScore) {
				isBest = true;
				scoreData[ iLv-1 ].SetBestScore( iScore );
			}
		}
		return isBest;
	}

	/// <summary>
	/// Sums the best score of every slot, whether or not the level is opened.
	/// </summary>
	public int TotalScore()
	{
		int iScore = 0;
		for (int i = 0; i < scoreData.Length; i++) {
			iScore += scoreData[i].GetBestScore();
		}
		return iScore;
	}

	/// <summary>
	/// Uses iCurrentLv, not a parameter, to choose the thresholds, so iCurrentLv must be between 1
	/// and the 90 entries each table holds.
	/// </summary>
	public int GetStarByScoreAndLevel( int iScore )
	{
		int[]	arr3Star = new int[]{ 
			140, 140, 250, 230, 260, 
			400, 450, 550, 600, 650,
			600, 600, 600, 650, 700,
			800, 800, 750, 900, 720,
			800, 680, 700, 900, 900,
			600, 900, 1000, 900, 900,
			900, 900, 900, 900, 900,
			1200, 1000, 1000, 900, 900,
			1100, 1000, 1000, 900, 1000,
			1100, 1000, 1000, 1000, 1100,
			1100, 1100, 1100, 1100, 1100,
			1100, 1100, 1100, 1100, 1200,
			1100, 1100, 1100, 1100, 1300,
			1100, 1100, 1100, 1100, 1200,
			1500, 1300, 1500, 1300, 1300,
			1500, 2000, 1500, 1500, 2000,
			1500, 1600, 1600, 1500, 2000,
			1500, 1500, 1500, 1800, 2000
		};
		int[]	arr2Star = new int[]{
			130, 120, 150, 120, 160, 
			220, 250, 280, 260, 350,
			350, 300, 300, 300, 400,
			500, 500, 500, 500, 500,
			500, 350, 350, 500, 500,
			400, 500, 600, 600, 600,
			600, 600, 600, 600, 500,
			800, 700, 700, 500, 500,
			600, 700, 700, 500, 600,
			600, 600, 600, 600, 700,
			700, 700, 700, 700, 700,
			700, 700, 700, 700, 700,
			700, 700, 700, 700, 800,
			700, 700, 700, 700, 700,
			800, 700, 800, 700, 700,
			800, 1500, 800, 800, 1000,
			800, 800, 800, 800, 1000,
			800, 800, 800, 1000, 1000
		};

		// On level 1, a score of 140 or more gives 3 stars, 130 to 139 gives 2, and anything lower
		// gives 1, so the result is never 0.
		if (arr3Star[iCurrentLv-1] <= iScore) {
			return 3;
		}
		if (arr2Star[iCurrentLv-1] <= iScore) {
			return 2;
		}
		return 1;
	}

    // NGUI
	public void ShowReviewDialog()
	{
		if ( prefabNGUIDialog == null ) {
			return;
		}
		
		GameObject objUIRoot = GameObject.Find( "UI Root" );
		if ( objUIRoot == null ) {
			Debug.Log( "XXXXXX UI Root" );
			return;
		}

		GameObject objDialog = Instantiate( prefabNGUIDialog ) as GameObject;
		// Setting the parent keeps the world scale, so the local scale is reset to one to match
		// the UI root's own scale.
		objDialog.transform.parent		= objUIRoot.transform;
		objDialog.transform.localScale	= Vector3.one;
		
	}

	/// <summary>
	/// Creates the post button under objParent and ties it to objAnchorTarget; the prefab must
	/// carry UIWidget and ButtonLobiPost.
	/// </summary>
	public	void ShowLobiPostButton( GameObject objParent, GameObject objAnchorTarget, GameObject objSendMsg )
	{
		if ( prefabNGUIButtonLobiPost == null ) {
			return;
		}
		
		GameObject objButtonLobiPost = Instantiate( prefabNGUIButtonLobiPost ) as GameObject;
		objButtonLobiPost.transform.parent		= objParent.transform;
		objButtonLobiPost.transform.localScale	= Vector3.one;
		
		UIWidget uiWidget						= objButtonLobiPost.GetComponent< UIWidget >();
		// Anchors all four sides to the target with these pixel offsets, then the top anchor is
		// reset to relative 0 with offset -120.
		uiWidget.SetAnchor( objAnchorTarget, 0, -300, 80, -120 );
		UIRect.AnchorPoint uiTop				= uiWidget.topAnchor;
		uiTop.Set(0.0f,-120);
		uiWidget.topAnchor 						= uiTop;

		ButtonLobiPost buttonLobiPost = objButtonLobiPost.GetComponent< ButtonLobiPost >();
		// Hands objSendMsg to the button.
		buttonLobiPost.objSendMessageTargetForPostMethod = objSendMsg;
	}

	/// <summary>
	/// Places the movie button at the origin of the object named "Panel_GameEnd" and names it
	/// "ButtonMovie"; it does nothing if the prefab or panel is missing.
	/// </summary>
	public	void ShowMovieCMButton()
	{
		if ( prefabMovieCM == null ) {
			return;
		}

		GameObject objGameEnd = GameObject.Find( "Panel_GameEnd" );
		if ( objGameEnd == null ) {
			Debug.Log( "XXXXX Panel_GameEnd" );
			return;
		}

		GameObject objButtonMovie = Instantiate( prefabMovieCM ) as GameObject;
		objButtonMovie.name				= "ButtonMovie";
		objButtonMovie.transform.parent = objGameEnd.transform;
		objButtonMovie.transform.localScale = Vector3.one;
		objButtonMovie.transform.localPosition = Vector3.zero;

	}

	// Review
	public void SetNoReviewFlag()
	{
		this.iReviewNo = 1;
		this.SaveData();
	}

	public void ShowStorePage()
	{
		Application.OpenURL(STORE_URL);
	}

	/// <summary>
	/// Fills the Japanese and English tables with the same keys; LocalStr returns an empty string
	/// for any key missing from the table in use.
	/// </summary>
	void AddDicJapanese()
	{
		if (dicJapanese == null) {
			dicJapanese = new Hashtable();
		}
		if (dicEnglish == null) {
			dicEnglish = new Hashtable();
		}

		dicJapanese.Add (  "CLOSE",							"閉じる" );
		dicJapanese.Add (  "COMING SOON",					"次のレベルは現在作成中です。近日公開！" );
		dicJapanese.Add (  "MORE WASABI",					"他のKUROBOX\nアプリ" );
		dicJapanese.Add (  "REVIEW DIALOG MESSAGE",			"「激ムズバイク Lv100」を楽しんで頂けましたか？ \nもしよろしければ、レビューを書いて頂けないでしょうか？ 高評価を頂けると追加レベルの開発の励みになります！" );
		dicJapanese.Add (  "REVIEW DIALOG NOTHANKS",		"今後表示しない" );
		dicJapanese.Add (  "REVIEW DIALOG REMIND",			"後で" );
		dicJapanese.Add (  "REVIEW DIALOG WRITE",			"レビューを書く" );

		dicJapanese.Add (  "REC_MOVIES",					"みんなの\nプレイを見る" );
		dicJapanese.Add (  "REC_SHARE",						"プレイ動画を\nシェア" );
		dicJapanese.Add (  "REC_OFF",						"録画しない" );
		dicJapanese.Add (  "REC_CAM",						"カメラ" );
		dicJapanese.Add (  "REC_MIC",						"マイク" );
		dicJapanese.Add (  "REC_CAM_MIC",					"カメラと\nマイク" );
		dicJapanese.Add (  "REC_PLAY",						"プレイのみ" );

		dicEnglish.Add(    "CLOSE",                         "Close" );
		dicEnglish.Add(    "COMING SOON",                   "Next level is currently under construction.\nCOMING SOON!" );
		dicEnglish.Add (   "MORE WASABI",                   "More KUROBOX ..." );
		dicEnglish.Add (   "REVIEW DIALOG MESSAGE",         "Did you enjoy playing \"Bike Race Level 100\"?\nIf you like the app, please write a review! \nYour positive reviews are encouraging and motivate us to develop more levels." );
		dicEnglish.Add (   "REVIEW DIALOG NOTHANKS",        "No, thanks" );
		dicEnglish.Add (   "REVIEW DIALOG REMIND",          "Remind me later" );
	    dicEnglish.Add (   "REVIEW DIALOG WRITE",           "Write a review" );
   
		dicEnglish.Add(    "REC_MOVIES",                    "movies" );
		dicEnglish.Add(    "REC_SHARE",                     "share\nmovie" );
		dicEnglish.Add(    "REC_OFF",                       "off" );
		dicEnglish.Add(    "REC_CAM",                       "camera" );
		dicEnglish.Add(    "REC_MIC",                       "mic" );
		dicEnglish.Add(    "REC_CAM_MIC",                   "camera\n & mic" );
		dicEnglish.Add(    "REC_PLAY",                      "play only" );
    }
	
	/// <summary>
	/// Reads the Japanese table when isJP is set, else the English one, and turns an unknown key
	/// into an empty string instead of null.
	/// </summary>
	public string LocalStr( string key )
	{
		Hashtable	dicLang = dicEnglish;
		if (isJP) {
			dicLang = dicJapanese;
		}
		
		string	sRet = (string)dicLang[key];
		if (sRet == null) {
			sRet = string.Empty;
		}
		return sRet;
	}
	 
    /// <summary>
    /// Full path of the file TakeScreenCapture writes.
    /// </summary>
    public string PathForSCapture()
    {
        return string.Format("{0}/{1}", Application.persistentDataPath, CAPTURE_FILENAME);
    }
    	
	public void TakeScreenCapture()
	{
		// Saved as CAPTURE_FILENAME in persistentDataPath, the file PathForSCapture() names.
		Application.CaptureScreenshot( CAPTURE_FILENAME );
	}

    /// <summary>
    /// Masks the list with CryptString, Base64-encodes the result again, then deals its characters
    /// alternately: even positions go to s1, odd positions to s2.
    /// </summary>
    void EncScoreData( string s, ref string s1, ref string s2 )
    {
        string sCrypted = CryptString( s );
       
        byte[] b = System.Text.Encoding.UTF8.GetBytes( sCrypted );
        string sBase64 = Convert.ToBase64String(b);

        // For "QUJD", s1 gets "QJ" and s2 gets "UD"; both are appended to, so callers pass empty
        // strings.
        for (int i=0; i < sBase64.Length; i++)
        {
            string st = sBase64.Substring(i, 1);
            if ((i%2) == 0) {
                s1 += st;
            } else {
                s2 += st;
            }
        }
    }

    /// <summary>
    /// Rebuilds the Base64 text by taking one character from s1 and then one from s2: "QJ" and "UD"
    /// give "QUJD". s2 may be one shorter than s1, but not longer.
    /// </summary>
    string DecScoreData( string s1, string s2 )
    {
        string sBase64 = String.Empty;
        for (int i = 0; i < s1.Length; i++) {
            string st = s1.Substring( i, 1 );
            sBase64 += st;
            
            if (i < s2.Length) {
                string st2 = s2.Substring( i, 1 );
                sBase64 += st2;
            }
        }
        
        // Two empty halves decode to an empty string, which SetScoreData treats as no saved
        // scores.
        byte[] by = Convert.FromBase64String( sBase64 );
        string s = System.Text.Encoding.UTF8.GetString( by );

        string sRet = DecryptString( s );
        return sRet;
    }

    /// <summary>
    /// Repeating-key XOR over the ASCII bytes, returned as Base64; idx runs 1 to key length and
    /// wraps, so byte i uses key byte i modulo key length.
    /// </summary>
    public string CryptString( string sTarget )
    {
        // ASCII encoding turns characters outside ASCII into '?', which holds no problem for the
        // digits and commas of score lists.
        byte[] bTarget      = System.Text.Encoding.ASCII.GetBytes( sTarget );
        byte[] bCrptKey     = System.Text.Encoding.ASCII.GetBytes( CRYPT_KEY );

        int idx         = 0;
        
        for( int i = 0; i < bTarget.Length; i++ )
        {
            if ( idx < bCrptKey.Length ) {
                idx++;
            }
            else {
                idx = 1;
            }
            
            bTarget[ i ] = (byte)( bTarget[ i ] ^ bCrptKey[ idx-1 ] );
        }
        
        return Convert.ToBase64String( bTarget );
    }
    
    /// <summary>
    /// Applying the same repeating XOR a second time restores each byte, so this reverses
    /// CryptString.
    /// </summary>
    public string DecryptString ( string sCryptStr )
    {
        byte[] bCrptKey     = System.Text.Encoding.ASCII.GetBytes( CRYPT_KEY );
        byte[] bTarget      = Convert.FromBase64String( sCryptStr );
        int idx = 0;
        
        for ( int i = 0; i < bTarget.Length; i++ )
        {
            if ( idx < bCrptKey.Length ) {
                idx++;
            }
            else {
                idx = 1;
            }
            
            bTarget[ i ] = (byte)( bTarget[ i ] ^ bCrptKey[ idx-1 ] );
        }
        
        return System.Text.Encoding.ASCII.GetString( bTarget );
    }

    // ads
    public void InitAd()
    {
		if (isAdsFree) {
			return;
		}
		
		if (isInitAd) {
			return;
		}
		Debug.Log ("InitAd()");
		
		this.InitNendAds();
		this.InitAdMobAds();
		this.InitAdfurikunCustomSize();
		// Also tries the launch popup, which shows only if the config's popup rate is already
		// loaded and non-zero.
		this.InitImobaileADs();
		this.InitializeUnityAd();

		isInitAd = true;
    }

	void InitializeUnityAd()
	{
		if (Advertisement.isSupported)
		{
			Advertisement.allowPrecache = true;
			// The second argument turns test mode off.
			Advertisement.Initialize (UnityAdGameID, false);
		} else
		{
			Debug.Log ("Platform not supported");
		}
	}

	public bool IsReadyUnityAdNonRewarded()
	{
		return Advertisement.isReady( UnityAdZoneNonRewarded );
	}
	
	public void ShowUnityAdNonRewarded()
	{
		if ( IsReadyUnityAdNonRewarded() )
		{
			Advertisement.Show( UnityAdZoneNonRewarded, new ShowOptions{pause = true,resultCallback = result => {Debug.Log(result);}});
		} 
	}
	
	/// <summary>
	/// Reports false while the app version is the submit version, so no rewarded video is offered
	/// then.
	/// </summary>
	public bool IsReadyUnityAdRewarded()
	{
		if ( IsAppSubmitVersion() ) {
			return false;
		}
		{
			return Advertisement.isReady( UnityAdZoneRewarded );
		}
	}

	/// <summary>
	/// When no rewarded video is ready nothing is shown and callback is never called, so callers
	/// must not wait on it.
	/// </summary>
	public void ShowUnityAdRewarded( Action<ShowResult> callback )
	{
		if ( IsReadyUnityAdRewarded() )
		{
			ShowOptions options = new ShowOptions();
			options.pause = true;
			options.resultCallback = callback;
			Advertisement.Show( UnityAdZoneRewarded, options );
		} 
	}

	/// <summary>
	/// Creates three AdMob banners hidden on load; each one's load event runs OnBannerLoadedAction
	/// to show it if its screen is current.
	/// </summary>
	void InitAdMobAds()
	{
		if( this.isInitAdMob ) { 
			return;
		}
		this.isInitAdMob = true;
		
		GoogleMobileAd.Init();
		
	
		GoogleMobileAd.AddKeyword("game");
		
		
		// These events drive IsInterstisialsAdReady, which the show methods check before showing
		// an interstitial.
		GoogleMobileAd.addEventListener("on_interstitial_ad_loaded",OnAdMobInterstisialsLoaded);
		GoogleMobileAd.addEventListener("on_interstitial_ad_opened",OnAdMobInterstisialsOpen);

		if( adMobBannerTitleFooter == null ) {
			adMobBannerTitleFooter = GoogleMobileAd.CreateAdBanner(  TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER );
			adMobBannerTitleFooter.OnLoadedAction += this.OnBannerLoadedAction;
			adMobBannerTitleFooter.ShowOnLoad = false;
		}

		if( adMobBannerFooter == null ) {
			adMobBannerFooter = GoogleMobileAd.CreateAdBanner(  TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER );
			adMobBannerFooter.OnLoadedAction += this.OnBannerLoadedAction;
			adMobBannerFooter.ShowOnLoad = false;
		}

		if( adMobBannerRect == null ) {
			adMobBannerRect = GoogleMobileAd.CreateAdBanner(  TextAnchor.LowerCenter, GADBannerSize.MEDIUM_RECTANGLE );
			adMobBannerRect.OnLoadedAction += this.OnBannerLoadedAction;
			adMobBannerRect.ShowOnLoad = false;
		}
	}

	/// <summary>
	/// Unsubscribes first, so each banner triggers this only once, then re-runs the placement
	/// method matching its id; that method's own screen checks decide whether anything shows.
	/// </summary>
	void OnBannerLoadedAction(GoogleMobileAdBanner banner )
	{
		banner.OnLoadedAction -= this.OnBannerLoadedAction;
		if( banner.id == adMobBannerTitleFooter.id ) {
			this.ShowAdsTitle();
		}
		else if( banner.id == adMobBannerFooter.id ) {
			this.ShowAdsSelect();
		}
		else if( banner.id == adMobBannerRect.id ) {
			this.ShowAdsPause();
		}
	}

	void HideAdMobAds()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		adMobBannerTitleFooter.Hide();
		adMobBannerFooter.Hide();
		adMobBannerRect.Hide();
	}

	/// <summary>
	/// A banner that is not yet loaded is not shown now; its load event shows it later through
	/// OnBannerLoadedAction.
	/// </summary>
	void ShowAdMobBannerTitleFooter()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if( adMobBannerTitleFooter != null && adMobBannerTitleFooter.IsLoaded)
			adMobBannerTitleFooter.Show();
	}
	
	void ShowAdMobBannerFooter()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if( adMobBannerFooter != null && adMobBannerFooter.IsLoaded)
			adMobBannerFooter.Show();
	}
	
	void ShowAdMobRectBanner()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if( adMobBannerRect != null && adMobBannerRect.IsLoaded)
			adMobBannerRect.Show();
	}
	
	/// <summary>
	/// Loads only when none is ready, so a loaded interstitial is not replaced.
	/// </summary>
	public void RequestAdMobInterstitial()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if ( isAdsFree ) {
			return;
		}
		if ( IsInterstisialsAdReady == false )
		{
			GoogleMobileAd.LoadInterstitialAd();
		}
	}
	
	public void ShowAdMobInterstitial()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if ( isAdsFree ) {
			return;
		}
		if ( IsInterstisialsAdReady )
		{
			GoogleMobileAd.ShowInterstitialAd();
		}
	}
	
	/// <summary>
	/// Shows nothing before the fifth game over, then only when the count is a multiple of the
	/// rate. With rate 3, counts 6, 9 and so on qualify.
	/// </summary>
	public void ShowAdMobInterstitialByRateAtGameOver()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if ( isAdsFree ) {
			return;
		}
		if ( iRateAdMobInsteGameOver == 0 ) {
			return;
		}

		if ( iGameOverCount < 5 ) {
			return;
		}

		if (iGameOverCount % iRateAdMobInsteGameOver == 0) {
			// A roll of 0 to 99 below iRateMovieButton prefers a ready Unity video; otherwise a
			// ready AdMob interstitial, otherwise a ready Unity video. With movie rate 30 and roll
			// 12, the video is chosen.
			int iRand = UnityEngine.Random.Range (0, 100);
			if (0 != iRateMovieButton && iRand < iRateMovieButton && IsReadyUnityAdNonRewarded()) {
				ShowUnityAdNonRewarded();
			} else if (IsInterstisialsAdReady) {
				GoogleMobileAd.ShowInterstitialAd();
			} else if (IsReadyUnityAdNonRewarded()) {
				ShowUnityAdNonRewarded();
			}
		}
	}
	
	/// <summary>
	/// Same rules as the game-over case, counted by finishes and using the finish rate.
	/// </summary>
	public void ShowAdMobInterstitialByRateAtFinish()
	{
		if ( isInitAdMob == false )
		{
			return;
		}
		if ( isAdsFree ) {
			return;
		}
		if ( iRateAdMobInsteFinish == 0 ) {
			return;
		}

		if ( iGameFinishCount < 5 ) {
			return;
		}
		
		if (iGameFinishCount % iRateAdMobInsteFinish == 0) {
			int iRand = UnityEngine.Random.Range (0, 100);
			if (0 != iRateMovieButton && iRand < iRateMovieButton && IsReadyUnityAdNonRewarded()) {
				ShowUnityAdNonRewarded();
			} else if (IsInterstisialsAdReady) {
				GoogleMobileAd.ShowInterstitialAd();
			} else if (IsReadyUnityAdNonRewarded()) {
				ShowUnityAdNonRewarded();
			}
		}
	}
	
	void OnAdMobInterstisialsLoaded()
	{
		IsInterstisialsAdReady = true;
	}
	
	void OnAdMobInterstisialsOpen()
	{
		IsInterstisialsAdReady = false;
	}

	// OnAdMob GA2
	public void OnAdMobHandleAdLoaded(object sender, EventArgs args)
	{
		Debug.Log ("OnAdMobHandleAdLoaded:" + sender.ToString ());
		IsInterstisialsAdReady = true;
	}
	
	public void OnAdMobHandleAdOpened(object sender, EventArgs args)
	{
		Debug.Log ("OnAdMobHandleAdOpened:" + sender.ToString ());
		IsInterstisialsAdReady = false;
	}

	/// <summary>
	/// Shows the wall ad only for Japanese users who are not ads-free.
	/// </summary>
	public	void ShowWallApplipromotion()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		string sOrientation;
		// Unity's Landscape value is sent as the right-landscape name; every other orientation,
		// portrait included, is sent as left-landscape.
		if (Screen.orientation == ScreenOrientation.Landscape) {
			sOrientation = "UIInterfaceOrientationLandscapeRight";
		}
		else {
			sOrientation = "UIInterfaceOrientationLandscapeLeft";
		}
		
		APUnityPluginSetting setting = new APUnityPluginSetting();
		setting.setParam(APUnityPluginSetting.iOSAppkey, "YOUR_APPLIPROMOTION_APP_KEY");
		setting.setParam(APUnityPluginSetting.onStatusArea, true);
		setting.setParam(APUnityPluginSetting.orientation, sOrientation);
		setting.setParam(APUnityPluginSetting.isClose, true);
		
		// for Android
		setting.setParam(APUnityPluginSetting.AndroidAppKey, "YOUR_APPLIPROMOTION_APP_KEY");
		
		APUnityPlugin.show(setting);
	}

	// adfuri
	void InitAdfurikunCustomSize()
	{
		float fDiv = 1.0f;
		float fScreenW = 320.0f;
		float fScreenH = 50.0f;
		float fTitleX  = 0.0f;
		float fTitleY  = 0.0f;
		float fSelW    = 300.0f;
		float fSelH    = 250.0f;
		float fSelX    = 0.0f;
		float fSelY    = 0.0f;
		float fPauW    = 75.0f;
		float fPauH    = 75.0f;
		float fPauX1    = 0.0f;
		float fPauY1    = 0.0f;
		float fPauX2    = 0.0f;
		float fPauY2    = 0.0f;

		string sTitleId = "YOUR_ADFURIKUN_APP_ID_TITLE";
		string sSelId   = "YOUR_ADFURIKUN_APP_ID_SELECT";
		string sPauId   = "YOUR_ADFURIKUN_APP_ID_PAUSE";
		string sGemeEndIconJpId = "YOUR_ADFURIKUN_APP_ID_GAME_END_ICON_JP";
		string sGemeEndIconEnId = "YOUR_ADFURIKUN_APP_ID_GAME_END_ICON_EN";
		string sGemeEndRectId   = "YOUR_ADFURIKUN_APP_ID_GAME_END_RECT";
		
		float f1pX = 160.0f / Screen.dpi;
		// At 320 dpi, f1pX is 0.5 and fxX is 2, so 320x50 becomes 640x100. At 480 dpi, 0.333 times
		// 50 truncates to 16, giving 0.32 and a factor of 3.125.
		float fxX  = 1.0f / (((float)Math.Truncate(f1pX*50.0f)) / 50.0f);
		Debug.Log( "dpi:" + Screen.dpi.ToString() + 
		          " f1pX:" + f1pX.ToString() + 
		          " fxX:" + fxX.ToString()
		          );
		// 320x50
		fScreenW *= fxX;
		fScreenH *= fxX;
		sTitleId = "YOUR_ADFURIKUN_APP_ID_TITLE";
		sSelId   = "YOUR_ADFURIKUN_APP_ID_SELECT";
		sPauId   = "YOUR_ADFURIKUN_APP_ID_PAUSE";
		sGemeEndIconJpId = "YOUR_ADFURIKUN_APP_ID_GAME_END_ICON_JP";
		sGemeEndIconEnId = "YOUR_ADFURIKUN_APP_ID_GAME_END_ICON_EN";
		sGemeEndRectId   = "YOUR_ADFURIKUN_APP_ID_GAME_END_RECT";
		// Centres the banner across the width and puts it on the bottom edge; on a 1080-wide
		// screen a 640-wide banner starts at x 220.
		fTitleX = (Screen.width  - fScreenW) / 2.0f;
		fTitleY = (Screen.height - fScreenH);
		// 300x250
		fSelW 	*= fxX;
		fSelH 	*= fxX;
		fSelX   = (Screen.width  - fSelW) / 2.0f;
		fSelY   = (Screen.height - fSelH);
		// 75x75
		fPauW 	*= fxX;
		fPauH 	*= fxX;
		// The right-hand icon is placed against the right edge, while the left one stays at x 0.
		fPauX2	= Screen.width  - fPauW;
		
		Debug.Log ("Screen.width:" + Screen.width.ToString () + 
		           " Screen.height:" + Screen.height.ToString () +
		           " isScale2:" + isScale2x.ToString () +
		           " isScale3:" + isScale3x.ToString () +
		           " fScaleForGUI:" + fScaleForGUI.ToString () +
		           " fDiv:" + fDiv.ToString ()
		           );
		
		// Seven ads are added here, and the show and hide methods use indices 0 to 6; keep the two
		// in step when adding or moving a call.
		scriptAdfuri.addCustomSizeAd( 
		                             sTitleId,
		                             fTitleX, fTitleY, fScreenW, fScreenH, 
		                             AdfurikunBannerAd.AndroidTransition.BOTTOM_SLIDE,
		                             false 
		                             );

		scriptAdfuri.addCustomSizeAd( 
		                             sSelId,
		                             fPauX1, fPauY1, fPauW, fPauH,
		                             AdfurikunBannerAd.AndroidTransition.ZOOM_IN,
		                             false 
		                             );
		scriptAdfuri.addCustomSizeAd( 
		                             sPauId,
		                             fTitleX, fTitleY, fScreenW, fScreenH, 
		                             AdfurikunBannerAd.AndroidTransition.BOTTOM_SLIDE,
		                             false 
		                             );
		scriptAdfuri.addCustomSizeAd(
			sGemeEndIconJpId,
			fSelX, fSelY, fSelW, fSelH, 
			AdfurikunBannerAd.AndroidTransition.BOTTOM_SLIDE,
			false 
			);
		scriptAdfuri.addCustomSizeAd( 
		                             sGemeEndIconEnId,
		                             fPauX1, fPauY1, fPauW, fPauH, 
		                             AdfurikunBannerAd.AndroidTransition.ZOOM_IN,
		                             false 
		                             );
		
		scriptAdfuri.addCustomSizeAd( 
		                             sGemeEndIconEnId,
		                             fPauX2, fPauY2, fPauW, fPauH, 
		                             AdfurikunBannerAd.AndroidTransition.ZOOM_IN,
		                             false 
		                             );

		scriptAdfuri.addCustomSizeAd(
			sGemeEndRectId,
			fSelX, fSelY, fSelW, fSelH, 
			AdfurikunBannerAd.AndroidTransition.BOTTOM_SLIDE,
			false 
	 		);
	}

	/// <summary>
	/// Hides all seven custom-size ads by index.
	/// </summary>
	void HideAdfuriAds()
	{
		if (scriptAdfuri != null)
		{
			scriptAdfuri.hideCustomSizeAd (0);
			scriptAdfuri.hideCustomSizeAd (1);
			scriptAdfuri.hideCustomSizeAd (2);
			scriptAdfuri.hideCustomSizeAd (3);
			scriptAdfuri.hideCustomSizeAd (4);
			scriptAdfuri.hideCustomSizeAd (5);
			scriptAdfuri.hideCustomSizeAd (6);
		}
	}

	/// <summary>
	/// The Adfurikun show methods below all stop for ads-free users or the submit version, then
	/// show their index if scriptAdfuri is set.
	/// </summary>
	void ShowAdsAdfuriTitle()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if (scriptAdfuri != null)
		{
			scriptAdfuri.showCustomSizeAd(0);
		}
	}

	void ShowAdsAdfuriTitleIcon()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if (scriptAdfuri != null)
		{
			scriptAdfuri.showCustomSizeAd(1);
		}
	}

	void ShowAdsAdfuriSelect()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if (scriptAdfuri != null)
		{
			scriptAdfuri.showCustomSizeAd(2);
		}
	}

	void ShowAdsAdfuriPause()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if (scriptAdfuri != null)
		{
			scriptAdfuri.showCustomSizeAd(3);
		}
	}

	void ShowAdsAdfuriGameEndIcon()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if (scriptAdfuri != null)
		{
			// Shows the left and the right game-end icons together.
			scriptAdfuri.showCustomSizeAd(4);
			scriptAdfuri.showCustomSizeAd(5);
		}
	}

	void ShowAdsAdfuriGameEndRect()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if (scriptAdfuri != null)
		{
			scriptAdfuri.showCustomSizeAd(6);
		}
	}

	// imobiA
	void InitImobaileADs()
	{
		sImobaMediaID = "YOUR_IMOBILE_MEDIA_ID";

		sImobaSpotTitleFooter    = "YOUR_IMOBILE_SPOT_ID_TITLE_FOOTER";
		sImobaSpotTitleIcon      = "YOUR_IMOBILE_SPOT_ID_TITLE_ICON";
		sImobaSpotLevelSelectIcon= "YOUR_IMOBILE_SPOT_ID_LEVEL_SELECT_ICON";
		sImobaSpotPauseRect      = "YOUR_IMOBILE_SPOT_ID_PAUSE_RECT";
		sImobaSpotGameEndIcon    = "YOUR_IMOBILE_SPOT_ID_GAME_END_ICON";
		sImobaSpotGameEndIconR   = "YOUR_IMOBILE_SPOT_ID_GAME_END_ICON_R";
		sImobaSpotGameEndRect    = "YOUR_IMOBILE_SPOT_ID_GAME_END_RECT";
		sImobaSpotPopUp          = "YOUR_IMOBILE_SPOT_ID_POPUP";

		IMobileSdkAdsUnityPlugin.setAdOrientation (
			IMobileSdkAdsUnityPlugin.ImobileSdkAdsAdOrientation.IMOBILESDK_ADS_ADORIENTATION_ORIENTATIONAUTO);

		IMobileSdkAdsUnityPlugin.registerFullScreen (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotPopUp );		// 全画面
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotTitleIcon );
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotTitleFooter );
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotLevelSelectIcon );
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotPauseRect );
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotGameEndIcon );
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotGameEndIconR );
		IMobileSdkAdsUnityPlugin.registerInline (
			sImobaPubID,
			sImobaMediaID,
			sImobaSpotGameEndRect );
		
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotPopUp );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotTitleIcon );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotTitleFooter );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotLevelSelectIcon );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotPauseRect );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotGameEndIcon );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotGameEndIconR );
		IMobileSdkAdsUnityPlugin.start (
			sImobaSpotGameEndRect );

		ShowImobaAdsPopUp ();
		
	}

	/// <summary>
	/// Hides each view by its stored id, whether or not that view was ever created.
	/// </summary>
	void HideImobaAds()
	{
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDTitleFooter, false);
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDTitleIcon, false);
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDLevelSelectIcon, false);
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDPauseRect, false);
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDGameEndIcon1, false);
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDGameEndIcon2, false);
		IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDGameEndRect, false);
	}

	/// <summary>
	/// Shows only for Japanese users, not ads-free, outside the submit version, from the third
	/// launch on. With rate 4 it shows on launches 4, 8, 12 and so on; with rate 1, on every launch
	/// from the third.
	/// </summary>
	public void ShowImobaAdsPopUp()
	{
		Debug.Log("ShowImobaAdsPopUp:" + iPlayCount.ToString () + " rate:" + iAdLaunchPopUpRate.ToString() );
		if ( isAdsFree ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}

		if ( iPlayCount < 3 ) {
			return;
		}

		if ( iAdLaunchPopUpRate == 0 ) {
			return;
		}

		if (iPlayCount % iAdLaunchPopUpRate != 0) {
			return;
		}
		Debug.Log("ShowImobaAdsPopUp Called");
		IMobileSdkAdsUnityPlugin.show (sImobaSpotPopUp);
	}
	
	/// <summary>
	/// The first call creates one titled icon at the top left and keeps its id; later calls only
	/// make that view visible again.
	/// </summary>
	void ShowImobaAdsTitleIcon()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		if (iAdViewIDTitleIcon == 0) {
			IMobileIconParams iconParams = new IMobileIconParams ();
			iconParams.iconNumber = 1;
			iconParams.iconTitleEnable = true;
			
			iAdViewIDTitleIcon = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotTitleIcon, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_ICON,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_LEFT,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_TOP,
				iconParams
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDTitleIcon, true);				// タイトルアイコン
		}
	}

	/// <summary>
	/// Unlike the icon methods, the title footer is not held back for the submit version.
	/// </summary>
	void ShowImobaAdsTitleFooter()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		if (iAdViewIDTitleFooter == 0) {
			iAdViewIDTitleFooter = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotTitleFooter, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_BANNER,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_BOTTOM
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDTitleFooter, true);				// タイトルフッター
		}
	}
	
	/// <summary>
	/// Creates a row of four titled icons centred at the bottom on the first call, then only
	/// toggles visibility.
	/// </summary>
	void ShowImobaAdsSelectIcon()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		if (iAdViewIDLevelSelectIcon == 0) {
			IMobileIconParams iconParams = new IMobileIconParams ();
			iconParams.iconNumber = 4;
			iconParams.iconTitleEnable = true;
			
			iAdViewIDLevelSelectIcon = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotLevelSelectIcon, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_ICON,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_BOTTOM,
				iconParams
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDLevelSelectIcon, true);
		}
	}
	
	/// <summary>
	/// Like the footer, the pause rectangle is not held back for the submit version.
	/// </summary>
	void ShowImobaAdsPauseRect()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		if (iAdViewIDPauseRect == 0) {
			iAdViewIDPauseRect = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotPauseRect, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_RECTANGLE,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_BOTTOM
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDPauseRect, true);
		}
	}

	/// <summary>
	/// Handles two separate icon views, left and right, each created once and then toggled.
	/// </summary>
	void ShowImobaAdsGameEndIcon()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( IsAppSubmitVersion() ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		if (iAdViewIDGameEndIcon1 == 0) {
			IMobileIconParams iconParams = new IMobileIconParams ();
			iconParams.iconNumber = 1;
			iconParams.iconTitleEnable = true;
			
			iAdViewIDGameEndIcon1 = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotGameEndIcon, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_ICON,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_LEFT,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_TOP,
				iconParams
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDGameEndIcon1, true);
		}

		if (iAdViewIDGameEndIcon2 == 0) {
			IMobileIconParams iconParams = new IMobileIconParams ();
			iconParams.iconNumber = 1;
			iconParams.iconTitleEnable = true;
			
			iAdViewIDGameEndIcon2 = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotGameEndIconR, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_ICON,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_RIGHT,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_TOP,
				iconParams
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDGameEndIcon2, true);
		}
	}

	/// <summary>
	/// A centred bottom rectangle, created once and then toggled; it is not held back for the
	/// submit version.
	/// </summary>
	void ShowImobaAdsEndRect()
	{
		if ( isAdsFree ) {
			return;
		}
		if ( isJP == false ) {
			return;
		}
		
		if (iAdViewIDGameEndRect == 0) {
			iAdViewIDGameEndRect = IMobileSdkAdsUnityPlugin.show (
				sImobaSpotGameEndRect, 
				IMobileSdkAdsUnityPlugin.AdType.IMOBILESDK_ADS_TYPE_RECTANGLE,
				IMobileSdkAdsUnityPlugin.AdAlignPosition.IMOBILESDK_ADS_ALIGNPOSITION_CENTER,
				IMobileSdkAdsUnityPlugin.AdValignPosition.IMOBILESDK_ADS_VALIGNPOSITION_BOTTOM
				);
		} else {
			IMobileSdkAdsUnityPlugin.setVisibility (iAdViewIDGameEndRect, true);
		}
	}

	// nend
	void InitNendAds()
	{
		scriptNendTitleFooter 		= objNendTitleFooter.GetComponent< NendUnityPlugin.AD.NendAdBanner >();
		scriptNendTitleIcon 		= objNendTitleIcon.GetComponent< NendUnityPlugin.AD.NendAdIcon >();
		scriptNendLevelSelectIcon	= objNendLevelSelectIcon.GetComponent< NendUnityPlugin.AD.NendAdIcon >();
		scriptNendPauseRect 		= objNendPauseRect.GetComponent< NendUnityPlugin.AD.NendAdBanner >();
		scriptNendGameEndIcon		= objNendGameEndIcon.GetComponent< NendUnityPlugin.AD.NendAdIcon >();
		scriptNendGameEndRect 		= objNendGameEndRect.GetComponent< NendUnityPlugin.AD.NendAdBanner >();

		if ( scriptNendPauseRect != null ) {
			Debug.Log( "scriptNendPauseRect:" + scriptNendPauseRect.ToString() );
		}
	}

	/// <summary>
	/// Hides and pauses every nend view that exists; the show methods resume them again.
	/// </summary>
	void HideNendAds()
	{
		if( scriptNendTitleFooter != null ) {
			scriptNendTitleFooter.Hide();
			scriptNendTitleFooter.Pause();
		}
		if( scriptNendTitleIcon != null ) {
			scriptNendTitleIcon.Hide();
			scriptNendTitleIcon.Pause();
		}
		if( scriptNendLevelSelectIcon != null ) {
			scriptNendLevelSelectIcon.Hide();
			scriptNendLevelSelectIcon.Pause();
		}
		if( scriptNendPauseRect != null ) {
			scriptNendPauseRect.Hide();
			scriptNendPauseRect.Pause();
		}
		if( scriptNendGameEndIcon != null ) {
			scriptNendGameEndIcon.Hide();
			scriptNendGameEndIcon.Pause();
		}
		if( scriptNendGameEndRect != null ) {
			scriptNendGameEndRect.Hide();
			scriptNendGameEndRect.Pause();
		}
	}

	/// <summary>
	/// In the submit version only icons are skipped and banners still show; a null argument fails
	/// the type test and reaches the null branch.
	/// </summary>
	void ShowNendAds( NendUnityPlugin.AD.NendAd scriptNend )
	{
		if( scriptNend is NendUnityPlugin.AD.NendAdIcon ) {
			if ( IsAppSubmitVersion() ) {
				Debug.Log( "ShowNendAds() submit version exit" );
				return;
			}
		}

		if( scriptNend != null ) {
			scriptNend.Resume();
			scriptNend.Show();
			Debug.Log( "ShowNendAds() OK" );
		}
		else {
			Debug.Log( "scriptNend = null" );
		}
	}

	/// <summary>
	/// Unlike ShowNendAds, the pause and game-end rectangles are not held back for the submit
	/// version.
	/// </summary>
	void ShowNendPauseRect()
	{
		if( scriptNendPauseRect != null ) {
			scriptNendPauseRect.Show();
			scriptNendPauseRect.Resume();
		}
		else {
			Debug.Log( "scriptNendPauseRect = null" );
		}
	}

	void ShowNendGameEndRect()
	{
		if( scriptNendGameEndRect != null ) {
			scriptNendGameEndRect.Show();
			scriptNendGameEndRect.Resume();
		}
		else {
			Debug.Log( "scriptNendGameEndRect = null" );
		}
	}

	/// <summary>
	/// Does nothing before InitAd; otherwise it hides every network so one placement's ads do not
	/// stay on another screen.
	/// </summary>
	public void HideAdAll()
	{
		if ( isInitAd == false ) {
			return;
		}
		this.HideNendAds();
		this.HideImobaAds();
		this.HideAdfuriAds();
		this.HideAdMobAds();
	}

	/// <summary>
	/// Runs only on the title screen (isTitle true, no level running) once the config has loaded,
	/// hides everything, then shows one banner and one icon.
	/// </summary>
	public void ShowAdsTitle()
	{
		if ( isInitAd == false ) {
			return;
		}
		if ( isAdsFree ) {
			return;
		}
        if (adOrderTitleBanner == null)	return;
        if (adOrderTitleIcon == null)	return;

		if ( isTitle == false ) {
			return;
		}
		
		if (0 < iCurrentLv) {
			return;
		}
		this.HideAdAll ();
        Debug.Log("ShowAdsTitle()");

		// Outside Japan an AdMob interstitial is preloaded here for later rate-based shows.
		if( isJP == false ) {
	        this.RequestAdMobInterstitial ();
		}
        int iBanrSize = adOrderTitleBanner.Length;
        if (0 < iBanrSize) {
			// With order "2,6,9" and iPlayCount 7, index 7 mod 3 is 1, so code "6" shows the AdMob
			// footer. Codes: 2 nend, 3 i-mobile, 6 AdMob, 9 Adfurikun; any other code uses AdMob.
			int iBanrIdx = iPlayCount % iBanrSize;
			string sAdNW = adOrderTitleBanner[iBanrIdx];
            Debug.Log("sAdNW:" + sAdNW);
			if( sAdNW == "2" ) {		// nend
				this.ShowNendAds( scriptNendTitleFooter );
			}
            else if (sAdNW == "3") {		// Imoba
                this.ShowImobaAdsTitleFooter();
            }
            else if (sAdNW == "6") {	// AdMob
				this.ShowAdMobBannerTitleFooter();
            }
			else if (sAdNW == "9") {	// Adfuri
				this.ShowAdsAdfuriTitle();
			}
            else {
				this.ShowAdMobBannerTitleFooter();
			}
        }

		int iIconSize = adOrderTitleIcon.Length;
        if (0 < iIconSize) {
			// The icon order has no AdMob code; unknown codes, including "6", fall back to the
			// Adfurikun icon.
			int iIconIdx = iPlayCount % iIconSize;
			string sAdNWIcon = adOrderTitleIcon[iIconIdx];
            Debug.Log("sAdNWIcon:" + sAdNWIcon);
			if( sAdNWIcon == "2" ) {		// nend
				this.ShowNendAds( scriptNendTitleIcon );
			}
            else if (sAdNWIcon == "3") {		// Imoba
                this.ShowImobaAdsTitleIcon();
            }
			else if (sAdNWIcon == "9") {	// Adfuri
				this.ShowAdsAdfuriTitleIcon();
			}
            else {
				// 日本以外はImobaAdsがないためadfuriに切り替える
			
				this.ShowAdsAdfuriTitleIcon();
			}
        }
	}
	
	/// <summary>
	/// Runs only on level select, where isTitle is false and no level is running, then shows one ad
	/// picked from the level-select order by iPlayCount.
	/// </summary>
	public void ShowAdsSelect()
	{
		if ( isInitAd == false ) {
			return;
		}
		if ( isAdsFree ) {
			return;
		}
        if (adOrderLevelSelect == null)	return;

		if ( isTitle ) {
			return;
		}
		
		if (0 < iCurrentLv) {
			return;
		}
		this.HideAdAll ();
        Debug.Log( "ShowAdsSelect()" );

        int iBanrSize = adOrderLevelSelect.Length;
        if (0 < iBanrSize) {
			int iBanrIdx = iPlayCount % iBanrSize;
			string sAdNW = adOrderLevelSelect[iBanrIdx];
            Debug.Log("sAdNW:" + sAdNW);
			if( sAdNW == "2" ) {		// nend
				this.ShowNendAds( scriptNendLevelSelectIcon );
			}
            else if (sAdNW == "3") {		// Imoba
                this.ShowImobaAdsSelectIcon();
            }
            else if (sAdNW == "6") {	// AdMob
				this.ShowAdMobBannerFooter();
            }
			else if (sAdNW == "9") {	// Adfuri
				this.ShowAdsAdfuriSelect();
			}
            else {
				this.ShowAdMobBannerFooter();
			}
        }
	}
	
	/// <summary>
	/// Needs a running level whose rider is no longer controllable. Everything is hidden only when
	/// both parts are requested, so a call with one flag adds to what is already shown.
	/// </summary>
	public void ShowAdsGameEnd( bool isIcon = true, bool isRect = true )
	{
		if ( isInitAd == false ) {
			return;
		}
		if ( isAdsFree ) {
			return;
		}
        if (adOrderGameEndIcon == null)	return;
        if (adOrderGameEndRect == null)	return;
		
		if ( iCurrentLv == 0 || Motorcycle_Controller.isControllable ) {
			return;
		}

		if ( isIcon && isRect ) {
			this.HideAdAll ();
		}
        Debug.Log( "ShowAdsGameEnd()" );

		if ( isIcon ) {
			int iIconSize = adOrderGameEndIcon.Length;
			if (0 < iIconSize) {
				int iIconIdx = iPlayCount % iIconSize;
				string sAdNWIcon = adOrderGameEndIcon[iIconIdx];
				Debug.Log("sAdNWIcon:" + sAdNWIcon);
				if( sAdNWIcon == "2" ) {		// nend
					this.ShowNendAds( scriptNendGameEndIcon );
				}
				else if (sAdNWIcon == "3") {		// Imoba
					this.ShowImobaAdsGameEndIcon();
				}
				else if (sAdNWIcon == "9") {	// Adfuri
					this.ShowAdsAdfuriGameEndIcon();
				}
				else {
					// 日本以外はImobaAdsがないためadfuriに切り替える
					
					this.ShowAdsAdfuriGameEndIcon();
				}
			}
		}

		// Unknown codes in the rectangle order fall back to the AdMob rectangle.
		if ( isRect ) {
			int iBanrSize = adOrderGameEndRect.Length;
        if (0 < iBanrSize) {
			int iBanrIdx = iPlayCount % iBanrSize;
			string sAdNW = adOrderGameEndRect[iBanrIdx];
            Debug.Log("sAdNW:" + sAdNW);
			if( sAdNW == "2" ) {		// nend
				this.ShowNendGameEndRect();
			}
            else if (sAdNW == "3") {		// Imoba
                this.ShowImobaAdsEndRect();
            }
            else if (sAdNW == "6") {	// AdMob
				this.ShowAdMobRectBanner();
            }
			else if (sAdNW == "9") {	// Adfuri
				this.ShowAdsAdfuriGameEndRect();
			}
            else {
				// 日本以外はImobaAdsがないためAdMobに切り替える
			
				this.ShowAdMobRectBanner();
			}
        }
		}
	}
	
	/// <summary>
	/// Shows only while a level runs and Time.timeScale is 0 or less, so the pause code must stop
	/// time before calling this.
	/// </summary>
	public void ShowAdsPause()
	{
		if ( isInitAd == false ) {
			return;
		}
		if ( isAdsFree ) {
			return;
		}
        if (adOrderPause == null)	return;
		
		if ( iCurrentLv == 0 || 0.0f < Time.timeScale ) {
			return;
		}

		this.HideAdAll ();
        Debug.Log( "ShowAdsPause()" );

        int iBanrSize = adOrderPause.Length;
        if (0 < iBanrSize) {
			int iBanrIdx = iPlayCount % iBanrSize;
			string sAdNW = adOrderPause[iBanrIdx];
            Debug.Log("sAdNW:" + sAdNW);
			if( sAdNW == "2" ) {		// nend
				this.ShowNendPauseRect();
			}
            else if (sAdNW == "3") {		// Imoba
                this.ShowImobaAdsPauseRect();
            }
            else if (sAdNW == "6") {	// AdMob
				this.ShowAdMobRectBanner();
            }
			else if (sAdNW == "9") {	// Adfuri
				this.ShowAdsAdfuriPause();
			}
            else {
				this.ShowAdMobRectBanner();
			}
        }
	}
}
