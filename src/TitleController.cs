/*
 * Controls the title and level-select screens, two NGUI containers swapped by alpha tweens,
 * keeping shared state in the DataManager singleton. Start resets the time scale, starts social
 * sign-in, and applies the saved sound setting and localization. It then either jumps to level
 * select when iCurrentLv shows a return from a level or shows title ads. While dm.isTitle is true,
 * Update initializes ads once the config loads, reveals the video-ad button when an ad is ready
 * and tracks interstitial readiness for the recommend button. ChangeLevelButtonStatus rebuilds
 * every level button from saved progress.
 */
using UnityEngine;
using KiiCorp.Cloud.Unity;
using UnityEngine.SocialPlatforms;

public class TitleController : MonoBehaviour
{
	public GameObject objNGUIButtonSound;		// サウンドボタン

    // NGUIのタイトルスクリーン背景オブジェクト
    public GameObject objNGUIContainerTitle;

    // NGUIのレベル選択スクリーン背景オブジェクト
    public GameObject objNGUIContainerSelect;

    public GameObject objNGUILabelMoreWasabi;    // More WasabiのNGUIラベルオブジェクト

    public GameObject objTitleEng1;         // タイトルロゴ（英語）１行目
    public GameObject objTitleEng2;         // タイトルロゴ（英語）２行目
    public GameObject objTitleEng3;         // タイトルロゴ（英語）３行目
    public GameObject objTitleJP;           // タイトルロゴ（日本語）

    public GameObject objNGUIButtonRecome;  // おすすめボタン
    public GameObject objNGUILabelTotalScore;//総合得点ラベル

	public GameObject objNGUIScrollLevel;		// GameObject レベルボタン親オブジェクト

	public GameObject objNGUILabelComingSoon;	// NGUIComingSoonLabelオブジェクト

	public UIButton btnMovieCM;			// ムービーCMボタン

	public GameObject objNGUIDialogForAlert;	// アラートダイアログ


	private DataManager dm;
	private SoundManager sm;		// SoundManagerスクリプトのインスタンス
	private KiiPushPlugin			kiiPushPlugin;		// KiiPushPluginへの参照

	//--------------------------------------------------
	// MonoBehaviorの実装メソッド
	//

	void OnDestroy() {
	}

	void Awake() {
        // Sets isNativeCheckOK as soon as this object wakes, so it is true whether or not
        // NativeSystemCheckCallback later parses a status.
        SingletonMonoBehaviour<DataManager>.Instance.isNativeCheckOK = true;
    }




    /// <summary>
    /// Parses a status string: a first character of "1" means iPad, a second character of "2" or
    /// "3" picks the screen scale, and the rest is the app version. For "131.2" this sets isIPad,
    /// isScale3x and version "1.2"; strings shorter than three characters change none of these.
    /// </summary>
    private void NativeSystemCheckCallback( string text ) {
        UnityEngine.Debug.Log("Length:(" + text.Length + ") text:" + text);
        if (3 <= text.Length ) {
            // NativePluginより受け取った結果をもとに値を決める。

            // Yesなら真。
            SingletonMonoBehaviour<DataManager>.Instance.isIPad = (text.Substring(0, 1) == "1");

            // NativeScale
            if (text.Substring(1, 1) == "2") {
                // Only the matching flag is set here; the other keeps its previous value.
                SingletonMonoBehaviour<DataManager>.Instance.isScale2x = true;

            }
            else if (text.Substring(1, 1) == "3") {
                SingletonMonoBehaviour<DataManager>.Instance.isScale3x = true;
            }
            else {
                SingletonMonoBehaviour<DataManager>.Instance.isScale2x = false;
                SingletonMonoBehaviour<DataManager>.Instance.isScale3x = false;
            }

            SingletonMonoBehaviour<DataManager>.Instance.sAppVersion = text.Substring(2);

            UnityEngine.Debug.Log(" isIPad:" + SingletonMonoBehaviour<DataManager>.Instance.isIPad.ToString()
                + " isScale2x:" + SingletonMonoBehaviour<DataManager>.Instance.isScale2x.ToString()
                + " isScale3x:" + SingletonMonoBehaviour<DataManager>.Instance.isScale3x.ToString()
                + " sAppVersion:" + SingletonMonoBehaviour<DataManager>.Instance.sAppVersion
                );

            SingletonMonoBehaviour<DataManager>.Instance.isNativeCheckOK = true;
        }

        // 内部フラグを元にスクリーンスケールをセットする
        SingletonMonoBehaviour<DataManager>.Instance.InitScreenScale();
    }

    //--------------------------------------------------
    // MonoBehaviorの実装メソッド
    //

    void Start () {
        // Restores normal time so tweens and timed waits on this screen run regardless of any
        // earlier value.
        Time.timeScale = 1.0f;

        // DataManagerのインスタンスのAwakeは終了している。
        dm = SingletonMonoBehaviour< DataManager >.Instance;
        dm.isTitle = true;

        // SoundManagerのインスタンスを取得。
        sm = SoundManager.Instance;

        // サインインの結果はProcessAuthenticationで受け取る
        Social.localUser.Authenticate( ProcessAuthentication );

        // An iSoundOff of 0 means sound on; the same convention drives the button sprite and
        // PushedSoundButton.
        sm.ChangeSoundOnOff( dm.iSoundOff == 0 );

        // NGUIのボタンのスプライトをサウンドのスイッチに従って変更する。
        SetNGUIButtonSoundSprite();

        // Stays hidden until Update finds a non-rewarded video ad ready.
        btnMovieCM.gameObject.SetActive(false);

        // NGUIのオブジェクトが持つ文言を言語設定に従って変更する。
        ChangeGUILanguage();


        // A nonzero level means the scene was reloaded after playing. It is reset to 0 and isTitle
        // is cleared, so Update's title-only ad logic stays off on the select screen.
        if (dm.iCurrentLv != 0) {
            // ゲーム画面から戻ってきた時は選択レベルが０以外

            dm.iCurrentLv = 0;
            dm.isTitle = false;

            // レベル選択画面を表示する状態に切り替える      
            BackFromGame();
        }
        else {
            // Title ads are shown only on a fresh entry to the title.
            dm.ShowAdsTitle();
        }

	}


	/// <summary>
	/// Process the authentication.
	/// 認証完了時に呼び出されるコールバック
	/// </summary>
	/// <param name="success">true:認証成功 or false:認証失敗</param>
	void ProcessAuthentication(bool success) {
		dm.isSocialSuccess = success;

		if (success) {
			Debug.Log("ProcessAuthentication:認証完了");
			// Creates a leaderboard object and assigns the configured ID to it.
			UnityEngine.SocialPlatforms.ILeaderboard lb = Social.CreateLeaderboard();
			lb.id = SingletonMonoBehaviour<DataManager>.Instance.leaderboardID;
		} else {
			Debug.Log("ProcessAuthentication:認証失敗");
		}
	}


    /// <summary>
    /// NGUIのオブジェクトの文言を言語設定に従って変更する。
    /// </summary>
    void ChangeGUILanguage()
    {
        // 「もっとWasabi」
        UILabel uiLbl;
        uiLbl = objNGUILabelMoreWasabi.GetComponent<UILabel>();
        uiLbl.text = dm.LocalStr( "MORE WASABI" );

        // ロゴ画像
        objTitleJP.SetActive(  dm.isJP );
        // Exactly one logo variant is visible: the Japanese logo or the three English lines.
        objTitleEng1.SetActive( !dm.isJP);
        objTitleEng2.SetActive( !dm.isJP);
        objTitleEng3.SetActive( !dm.isJP);  


        // おすすめレベルボタンラべに文言をセットする
        ChangeRecomeButtonString();

    }

    /// <summary>
    /// おすすめレベルボタンラべに文言をセットする
    /// </summary>
    void ChangeRecomeButtonString()
    {
        // In the submitted app version the recommend button is hidden and its label left
        // untouched.
        if (dm.IsAppSubmitVersion() == true) {
            objNGUIButtonRecome.SetActive(false);
            return;
        }

        // Visible only while an interstitial is reported ready; the label text comes from
        // DataManager.
        objNGUIButtonRecome.SetActive(dm.IsInterstisialsAdReady);

        // おすすめレベルボタンラベルに文言をセットする
        Transform trnsfrmLabel = objNGUIButtonRecome.transform.FindChild("LabelRecome" );
        if (trnsfrmLabel != null) {
            UILabel uiLabel = trnsfrmLabel.GetComponent<UILabel>();
            uiLabel.text = dm.sRecomeButtonStr;
        }

    }

 
    void Update () {

        // タイトル表示中のみ処理する
        if (dm.isTitle) {

            // 設定の読み込みが終わったら広告を初期化する
            if (!dm.isInitAd && dm.isConfigLoaded) {
                // Repeats on each title frame until isInitAd is true and cannot start before
                // isConfigLoaded; it also refreshes the recommend label once the config is
                // available.
                dm.InitAd();
                dm.ShowAdsTitle();

                // Admobインタースティシャルのロードを開始する
                dm.RequestAdMobInterstitial();

                // おすすめボタンの種類に文言をセットする
                ChangeRecomeButtonString();
            }


            // 動画広告の準備ができたらムービーCMボタンを表示する
            if (btnMovieCM.gameObject.activeSelf == false) { 
                // Only reveals the button; nothing in this loop hides it again.
                if ( dm.IsReadyUnityAdNonRewarded() ) {
                    btnMovieCM.gameObject.SetActive(true);
                }
            }

            // Keeps recommend visibility current every frame without rewriting the label.
            CheckRecomeForAdMobInste();
        }

    }

    /// <summary>
    /// ラベルの更新を行わないバージョン
    /// </summary>
    void CheckRecomeForAdMobInste() {
        if ( dm.IsAppSubmitVersion() == true ) {
            objNGUIButtonRecome.SetActive(false);
            return;
        }

        objNGUIButtonRecome.SetActive(dm.IsInterstisialsAdReady);
    }

	
   

	/// <summary>
	/// NGUIのボタン「はじめから遊ぶ」を押したときの挙動
	/// </summary>
	public void PushedPlayButton() {
		
		sm.PlaySE(0);

        // Button states are refreshed before the fade so the select screen shows current progress.
        ChangeLevelButtonStatus();
        ChangeContainerToSelectLevel();
	}

    /// <summary>
    /// NGUIのボタン「おすすめレベル」を押したときの挙動
    /// </summary>
    public void PushedRecomeButton() {
        // 効果音
        sm.PlaySE(0);

        // バッヂを消してよい判定（一日に1回だけにする)

        System.DateTime now = System.DateTime.Now;
        // Stored as the tap day; RecomeButtonBadge hides its badge whenever the current
        // day-of-year equals it.
        int iOfYear = now.DayOfYear;

        // おすすめボタンのバッヂを消す
        Transform trnsfrmSprite = objNGUIButtonRecome.transform.FindChild("SpriteBudge");

        dm.ShowAdMobInterstitial();	// AdMobを表示する状態に切り替える

        dm.iBGTapDayOfYear = iOfYear;
        dm.SaveData();

        if (trnsfrmSprite != null) {
            // The badge child is optional; without it only the ad and the saved tap day apply.
            trnsfrmSprite.gameObject.SetActive( false );
        }

    }

	/// <summary>
	/// NGUIのボタン「もっとWasabi」を押したときの挙動
	/// </summary>
	public void PushedWasabiButton() {
		
		sm.PlaySE(0);
        // 言語に応じたホームページを開く

        if (dm.isJP) {
            Application.OpenURL( dm.WASABI_HP_JP );

        } else {
            Application.OpenURL(dm.WASABI_HP_EN);

        }
    }

    /// <summary>
    /// NGUIのボタン「タイトルに戻る」を押したときの挙動
    /// </summary>
    public void PushedBackTitleButton() {
        // 効果音
        sm.PlaySE(1);

        ChangeContainerToTitle();

	}

	/// <summary>
	/// NGUIのボタン「サウンド」を押したときの挙動
	/// </summary>
	public void PushedSoundButton(){
		// Toggles between 0 and 1, with any nonzero value becoming 0 (sound on). The new state is
		// applied, shown on the button and saved before the confirmation sound plays.
		dm.iSoundOff =  ( dm.iSoundOff == 0 ) ? 1 : 0;
		sm.ChangeSoundOnOff( dm.iSoundOff == 0 );
		SetNGUIButtonSoundSprite();
        dm.SaveData();

        // サウンド切り替え音
        sm.PlaySE(0);

	}


    /// <summary>
    /// NGUIのボタン「レベルボタン」を押したときの挙動
    /// </summary>
    /// <param name="objMe">レベルボタンのGameObject</param>
    public void PushedLevelButton( GameObject objMe) {
        // The button's GameObject name must be a level number, since int.Parse throws for anything
        // else. For example, the name "7" sets iCurrentLv to 7 and loads scene "Lv7".
        string sName = objMe.name;

        int iLvNo = int.Parse( sName );

        // プレイ可能なら遷移、違ったら「おすすめ」ボタンを押させる。
        if( iLvNo <= dm.MAX_LEVEL ) {
            // プレイするレベルをセット
            dm.iCurrentLv = iLvNo;

            // レベル画面に遷移する
            Application.LoadLevel("Lv" + sName);

        }else {
            PushedRecomeButton();
            // 「おすすめ」ボタンを押した振る舞いと合わせる。

            return;
        }


        // 効果音
        sm.PlaySE(0);
    }




    /// <summary>
    /// NGUIのボタン「ランキング」を押したときの挙動
    /// </summary>
    public void PushedLBButton() {
		// Without a successful sign-in the press does nothing, not even the sound.
		if (dm.isSocialSuccess) {
            // 効果音
            sm.PlaySE(0);
            // ランキング画面を表示
            Social.ShowLeaderboardUI();
		}

    }

	public void PushedMovieCM() {
		if( dm.IsReadyUnityAdNonRewarded() ) {
            dm.ShowUnityAdNonRewarded();
		}
    }

	/// <summary>
	/// アラートボタンを押したとき
	/// </summary>
	public void PushedAlert() {
		objNGUIDialogForAlert.SetActive( true );
	}

	/// <summary>
	/// アラートClose
	/// </summary>
	public void PushedAlertClose() {
		// While iSubscrAlert is nonzero the close button is ignored and the dialog stays open.
		if( dm.iSubscrAlert != 0 )
			return;
		
		objNGUIDialogForAlert.SetActive( false );
    }



	//--------------------------------------------------
	// プライベートメソッドの実装
	//

	/// <summary>
	/// NGUIのボタンのスプライトをサウンドのスイッチに従って変更する
	/// </summary>
	void SetNGUIButtonSoundSprite(){
        string spriteName = (( dm.iSoundOff == 0 ) ? "ButtonSoundOn" : "ButtonSoundOff");
        UIButton uibtn = objNGUIButtonSound.GetComponent<UIButton>();
            // Only the normal-state sprite of the sound button is changed.
            uibtn.normalSprite = spriteName;
	}

	/// <summary>
	/// ゲームへの遷移から戻った時用処理
	/// </summary>
	void BackFromGame() {
		
		// Sets alphas directly instead of tweening, so the select screen appears at once after
		// returning from a level.
		ChangeLevelButtonStatus();

		// NGUI　Title背景オブジェクトを非表示
		UIWidget titleWidget = objNGUIContainerTitle.GetComponent<UIWidget>();
		titleWidget.alpha = 0.0f;

		// NGUI　Select背景オブジェクトを表示
		UIWidget selectWidget = objNGUIContainerSelect.GetComponent<UIWidget>();
		selectWidget.alpha = 1.0f;

		// 広告オブジェクトを表示
		dm.ShowAdsSelect();
	}


	/// <summary>
	/// タイトル背景からレベル選択背景へ遷移させる
	/// </summary>
	public void ChangeContainerToSelectLevel(){
		// NGUI　Title背景オブジェクトをTweenAlphaアニメで消す
		// TweenAlphaのアニメ設定はインスペクタで行う。
		TweenAlpha titleTween = objNGUIContainerTitle.GetComponent<TweenAlpha>();
		// Tween components are enabled first; the title tween then plays in reverse to fade out
		// while the select tween plays forward.
		titleTween.enabled = true;
		titleTween.PlayReverse();

		// NGUI　Select背景オブジェクトをTweenAlphaアニメで描く
		// TweenAlphaのアニメ設定はインスペクタで行う。
		TweenAlpha selectTween = objNGUIContainerSelect.GetComponent<TweenAlpha>();
		selectTween.enabled = true;
		selectTween.PlayForward();

		// 状態を変更
		dm.isTitle = false;

        // レベル選択画面用の広告を表示する状態に切り替える      
        dm.ShowAdsSelect();
    }

	/// <summary>
	/// レベル選択背景からタイトル背景へ遷移させる
	/// </summary>
	public void ChangeContainerToTitle(){
        // NGUI　Title背景オブジェクトをTweenAlphaアニメで描く
        // TweenAlphaのアニメ設定はインスペクタで行う。
        TweenAlpha titleTween = objNGUIContainerTitle.GetComponent<TweenAlpha>();
        // Mirrors ChangeContainerToSelectLevel: title plays forward, select plays in reverse, and
        // isTitle turns back on so Update's title logic resumes.
        titleTween.enabled = true;
        titleTween.PlayForward();

		// NGUI　Select背景オブジェクトをTweenAlphaアニメで消す
		// TweenAlphaのアニメ設定はインスペクタで行う。
		TweenAlpha selectTween = objNGUIContainerSelect.GetComponent<TweenAlpha>();
        selectTween.enabled = true;
        selectTween.PlayReverse();

		// 状態を変更
		dm.isTitle = true;

        // タイトル画面用の広告を表示する状態に切り替える      
        dm.ShowAdsTitle();
    }


	/// <summary>
	/// クリアレベルセクションに従ってレベルボタンの状態に反映する
	/// </summary>
	void ChangeLevelButtonStatus(){

		
		// レベルボタンのGameObjectを取得
		for( int iLv = 0 ; iLv < dm.MAX_MAX; iLv++ ){
			
			// Buttons are children named "1", "2" and so on; the loop stops at the first missing
			// number or after MAX_MAX buttons.
			Transform levelButtonTransform = objNGUIScrollLevel.transform.FindChild( (iLv + 1).ToString() );
            if (levelButtonTransform == null) {
                break;
            }

            // レベルボタンのUIButtonコンポーネントを取得し、状態を変更
            UIButton uiLevelButton = levelButtonTransform.GetComponent< UIButton >();


            //----- スコアシートが作られていない分はボタンを見えなくする
            if (dm.MAX_LEVEL < iLv) {
                // With MAX_LEVEL 10, button "11" (iLv 10) is still handled normally with its lock
                // state, while "12" onward are disabled with their score and stars hidden.
                uiLevelButton.isEnabled = false;

                Transform trfmLvScoreHidden;
                UILabel uiLvScoreLblHidden;
                trfmLvScoreHidden = levelButtonTransform.FindChild("LabelLvScore");
                // Each button must have LabelLvScore, SpriteLock and SpriteStar1 to SpriteStar3
                // children, because FindChild results are used without null checks.
                uiLvScoreLblHidden = trfmLvScoreHidden.GetComponent<UILabel>();
                trfmLvScoreHidden.gameObject.SetActive(false);
                uiLvScoreLblHidden.text = string.Empty;


                for (int iStar = 0; iStar < 3; iStar++) {
                    Transform trfmStar =
                        levelButtonTransform.FindChild("SpriteStar" + (iStar + 1).ToString());
                    trfmStar.gameObject.SetActive(false);

                }

                continue;
            }




            // レベルのロック解除フラグを取得
            bool isLvOpened = dm.IsLevelOpened( iLv + 1);
			// Locked levels get a disabled button and a visible lock sprite.
			uiLevelButton.isEnabled = isLvOpened;

			
			// レベルロックGameObjectの表示を切り替える
            Transform trfmLock = levelButtonTransform.FindChild( "SpriteLock" );
            trfmLock.gameObject.SetActive( !isLvOpened );

			// LvNに入っているScoreをセットする
			int iLvScore = dm.GetScore( iLv + 1);

			// LvNに入っているStarsの値を取得する
			int iLvStars = dm.GetNumOfStars( iLv + 1);

			// レベルのスコアGameObjectを取得
			Transform trfmLvScore;
			UILabel uiLvScoreLbl;
			trfmLvScore = levelButtonTransform.FindChild( "LabelLvScore" );
			uiLvScoreLbl = trfmLvScore.GetComponent< UILabel >();
			// The score label shows only for a positive score; "#,0" adds group separators, e.g.
			// 12345 as "12,345" in English cultures.
			trfmLvScore.gameObject.SetActive( ( iLvScore > 0 ) );
			uiLvScoreLbl.text = iLvScore.ToString("#,0");

			// レベルボタンの下にある星GameObjectのActiveを切り替える
			for( int iStar = 0; iStar < 3; iStar++ ){
				Transform trfmStar = levelButtonTransform.FindChild( "SpriteStar" + (iStar + 1).ToString() );
				// Star k shows when the star count exceeds k-1, so 2 stars show SpriteStar1 and
				// SpriteStar2.
				trfmStar.gameObject.SetActive( ( iLvStars > iStar ) );
			}

		}

        // ComingSoon表示
        if( dm.IsLevelOpened( dm.MAX_LEVEL + 1  )) {
            // ComingSoonのUIラベルオブジェクトを見えるようにする
            objNGUILabelComingSoon.SetActive( true );
        }else {
            // The coming-soon label stays hidden until the level after MAX_LEVEL is unlocked.
            objNGUILabelComingSoon.SetActive( false );
        }

		// 累計スコア表示を更新する
		UILabel uiTotalScoreLbl = objNGUILabelTotalScore.GetComponent< UILabel>();
		int iTotalScore = dm.TotalScore();
		uiTotalScoreLbl.text = iTotalScore.ToString("#,0");


        // スクロールビューのオフセットをリセットする
        objNGUIScrollLevel.GetComponentInChildren<UIScrollView>().ResetPosition();
    }


}
