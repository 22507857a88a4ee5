/*
 * Tests drive the game through a scripted Game session: Do runs commands such as "wait", "click",
 * "touch" and "send", returns the log text they produce, and "screen" adds a dump of the visible
 * UI tree. Launch restarts the session on the same save, so tests can check what persists between
 * launches. The save lives on the shared DataManager exposed as Dm; tests change its fields
 * directly to force a state, then read the log or screen. The three classes cover the title
 * screen, the level list, and the title buttons.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Title screen tests: first and repeated launches, language choice, a failed config fetch and
/// per-frame ad readiness.
/// </summary>
public class TitleTests
{
	[Fact]
	public void LaunchWritesTheFirstSaveAndShowsTheEnglishTitleWithItsAds()
	{
		using var g = new Game();
		// The 0.2 s wait lets the title finish loading before the screen is dumped; the later
		// tests use the same wait.
		string screen = g.Do( "wait 0.2", "screen" );
		Assert.Contains( "New ZDatabase", g.Output );
		Assert.Equal( 1, g.Dm.iPlayCount );
		Assert.Contains( "ButtonSound sprite ButtonSoundOn", screen );
		Assert.Contains( "LabelMoreWasabi \"More KUROBOX ...\"", screen );
		Assert.Contains( "TitleEng1", screen );
		Assert.DoesNotContain( "TitleJP", screen );
		// EN orders: banner "6,9" and icon "9", picked by the launch count 1.
		Assert.Contains( "[Adfurikun] ad 0 (YOUR_ADFURIKUN_APP_ID_TITLE", g.Output );
		Assert.Contains( "[Adfurikun] ad 1 (", g.Output );
		Assert.Contains( "LabelRecome \"Recommended\"", screen );
	}

	[Fact]
	public void SecondLaunchCountsTwoAndRotatesTheTitleAds()
	{
		using var g = new Game();
		g.Do( "wait 0.2" );
		// The restart keeps the save, so the play count goes from 1 to 2 and no new database is
		// created.
		g.Launch();
		string o = g.Do( "wait 0.2" );
		Assert.Equal( 2, g.Dm.iPlayCount );
		Assert.DoesNotContain( "New ZDatabase", o );
		Assert.Contains( "SMART_BANNER shown", o );
		// At launch count 2 the rotation moves off the network that showed ad 0 at count 1, and a
		// smart banner is shown instead.
		Assert.DoesNotContain( "[Adfurikun] ad 0 (", o );
	}

	[Fact]
	public void JapaneseUsesTheJapaneseConfigTextsLinksAndAds()
	{
		using var g = new Game( "ja_JP.UTF-8" );
		// ButtonMoreWasabi is clicked so that the log records which link the Japanese build opens.
		string screen = g.Do( "wait 0.2", "click ButtonMoreWasabi", "screen" );
		Assert.True( g.Dm.isJP );
		Assert.Contains( "TitleJP", screen );
		Assert.DoesNotContain( "TitleEng1", screen );
		Assert.Contains( "LabelRecome \"おすすめ\"", screen );
		// JP orders: banner "2,3" and icon "3,2" at launch count 1.
		Assert.Contains( "[i-mobile] ad YOUR_IMOBILE_SPOT_ID_TITLE_FOOTER shown", g.Output );
		Assert.Contains( "[nend] NendAdIcon NendTitleIcon shown", g.Output );
		Assert.Contains( "[device] open http://studio.example/work/", g.Output );
		Assert.Equal( "新しいレベルを近日公開！", Game.Find( "LabelComingSoon" ).GetComponent<UILabel>().text );
		g.Dm.ShowWallApplipromotion();
		Assert.Contains( "[Applipromotion] ad wall shown", g.Output );
	}

	[Fact]
	public void WithoutTheConfigServerAnErrorIsPrintedAndNoAdShows()
	{
		// The proxy points at a port that nothing listens on, so the config fetch fails.
		using var g = new Game( proxy: "http://127.0.0.1:1" );
		g.Do( "wait 0.5", "click ButtonPlay", "wait 0.6" );
		Assert.Contains( "ConnectConfigFile Error:", g.Output );
		// The failed fetch still marks the config as loaded, so the title goes on working; with no
		// config, no ad network is called.
		Assert.True( g.Dm.isConfigLoaded );
		Assert.DoesNotContain( "[nend]", g.Output );
		Assert.DoesNotContain( "[i-mobile]", g.Output );
		Assert.DoesNotContain( "[Adfurikun]", g.Output );
		Assert.DoesNotContain( "banner", g.Output );
	}

	[Fact]
	public void TitleFramesInitAdsOnceAndFollowAdReadiness()
	{
		using var g = new Game();
		string screen = g.Do( "wait 1", "screen" );
		// Split gives one more piece than there are matches, so a length of 2 means InitAd() ran
		// exactly once in a full second of frames.
		Assert.Equal( 2, g.Output.Split( "InitAd()" ).Length );
		Assert.True( g.Dm.IsInterstisialsAdReady );
		Assert.Contains( "ButtonMovieCM", screen );
		Assert.Contains( "ButtonRecome", screen );
		int day = DateTime.Now.DayOfYear;
		// The badge appears only on days of the year divisible by 3; for example, day 93 gives 93
		// % 3 == 0, so the badge is expected.
		Assert.Equal( day % 3 == 0, screen.Contains( "SpriteBudge" ) );

		// Clearing readiness hides the recommend button within 0.1 s, which shows that the title
		// rechecks readiness while it runs.
		g.Dm.IsInterstisialsAdReady = false;
		Assert.DoesNotContain( "ButtonRecome", g.Do( "wait 0.1", "screen" ) );
	}
}

/// <summary>
/// Level list tests: how locks, scores and stars are built, level buttons, the back button, and
/// returning from a level.
/// </summary>
public class LevelListTests
{
	[Fact]
	public void PlayShowsLocksScoresStarsTotalComingSoonAndSelectAds()
	{
		using var g = new Game();
		g.Do( "wait 0.2" );
		// Score and stars are set before the list opens, so the list is built from these values.
		g.Dm.SetScore( 1, 1500 );
		g.Dm.SetNumOfStars( 1, 2 );
		string o = g.Do( "click ButtonPlay", "wait 0.6" );
		string screen = g.Screen();
		Assert.Contains( "[sound] se_button", o );
		Assert.DoesNotContain( "ContainerTitle", screen );
		// Level 1 shows the 1500 score with a thousands separator and two star sprites, and level
		// 2 follows with no lock.
		Assert.Contains( "      1 sprite 1\n        LabelLvScore \"1,500\"\n        SpriteStar1 sprite SpriteStar1\n        SpriteStar2 sprite SpriteStar2\n      2 sprite 2\n", screen );
		Assert.Contains( "      3 sprite 3 (button disabled)\n        SpriteLock", screen );
		Assert.Contains( "LabelTotalScore \"1,500\"", screen );
		Assert.DoesNotContain( "LabelComingSoon", screen );
		// Level 92 is locked, and the list continues at 93.
		Assert.Contains( "      92 sprite 92 (button disabled)\n        SpriteLock sprite SpriteLock\n      93 ", screen );
		// EN select order "9,6" at launch count 1 picks AdMob.
		Assert.Contains( "ShowAdsSelect()", o );
		Assert.Contains( "SMART_BANNER shown", o );

		// Once level 91 is opened, the coming-soon label appears after the list is rebuilt by
		// going back and pressing Play again.
		g.Dm.SetLevelOpened( 91 );
		g.Do( "click ButtonBack", "wait 0.6", "click ButtonPlay", "wait 0.6" );
		Assert.Contains( "LabelComingSoon \"More levels coming soon!\"", g.Screen() );
	}

	[Fact]
	public void LevelButtonLoadsItsLevelAndAButtonAboveTheLastActsAsRecommend()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		Assert.Equal( "Lv1", Application.loadedLevelName );
		Assert.Equal( 1, g.Dm.iCurrentLv );

		// Touching Body to Ground ends the level; the 2 s wait comes before Exit is pressed.
		g.Do( "touch Body Ground", "wait 2", "click ButtonExit", "wait 0.2" );
		g.Dm.SetLevelOpened( 91 );
		// Pressing button 91 keeps the Title scene loaded, shows an interstitial, and records
		// today as the tap day.
		string o = g.Do( "click ButtonBack", "wait 0.6", "click ButtonPlay", "wait 0.6", "click 91", "wait 0.2" );
		Assert.Equal( "Title", Application.loadedLevelName );
		Assert.Contains( "[AdMob] interstitial shown", o );
		Assert.Equal( DateTime.Now.DayOfYear, g.Dm.iBGTapDayOfYear );
	}

	[Fact]
	public void BackReturnsToTheTitleWithItsAds()
	{
		using var g = new Game();
		g.Do( "wait 0.2", "click ButtonPlay", "wait 0.6" );
		string o = g.Do( "click ButtonBack", "wait 0.6" );
		Assert.True( g.Dm.isTitle );
		Assert.Contains( "[sound] se_back", o );
		Assert.Contains( "ShowAdsTitle()", o );
		Assert.Contains( "ButtonPlay", g.Screen() );
	}

	[Fact]
	public void ReturnFromALevelShowsTheListAtOnceAndKeepsOneDataManager()
	{
		using var g = new Game();
		DataManager dm = g.Dm;
		g.PlayLevel( 1 );
		// The wait of only 0.04 s checks that the list is visible at once on return, with no title
		// transition first.
		g.Do( "touch Body Ground", "wait 2", "click ButtonExit", "wait 0.04" );
		string screen = g.Screen();
		Assert.Same( dm, g.Dm );
		Assert.Equal( 0, dm.iCurrentLv );
		Assert.False( dm.isTitle );
		Assert.Contains( "ScrollLevel", screen );
		Assert.DoesNotContain( "ContainerTitle", screen );
		// The DataManager created at launch survives the scene change and is the only one found.
		Assert.Same( dm, UnityEngine.Object.FindObjectOfType( typeof( DataManager ) ) );
	}
}

/// <summary>
/// Title button tests: sound, recommend, ranking, movie, alert, the native version check, the
/// recording switch and the equipment examples.
/// </summary>
public class TitleButtonTests
{
	[Fact]
	public void SoundToggleIsSavedAndSilencesTheButtons()
	{
		using var g = new Game();
		string o = g.Do( "wait 0.2", "click ButtonSound" );
		Assert.Contains( "ButtonSound sprite ButtonSoundOff", g.Screen() );
		// Turning sound off makes no sound, so the toggle is silent on its own press.
		Assert.DoesNotContain( "[sound]", o );
		g.Launch();
		o = g.Do( "wait 0.2", "click ButtonPlay" );
		// The off setting was saved and reloaded by Launch, so pressing Play is also silent.
		Assert.Equal( 1, g.Dm.iSoundOff );
		Assert.DoesNotContain( "[sound]", o );
		Assert.Contains( "[sound] se_button", g.Do( "click ButtonSound" ) );
	}

	[Fact]
	public void RecommendShowsTheInterstitialAndHidesTheBadgeForTheDay()
	{
		using var g = new Game();
		g.Do( "wait 0.2" );
		// The badge is forced on so the test does not depend on the day-of-year rule; ?. skips
		// this when Find returns null.
		Game.Find( "SpriteBudge" )?.SetActive( true );
		string o = g.Do( "click ButtonRecome", "wait 0.1" );
		Assert.Contains( "[AdMob] interstitial shown", o );
		Assert.DoesNotContain( "SpriteBudge", g.Screen() );
		g.Launch();
		g.Do( "wait 0.2" );
		Assert.Equal( DateTime.Now.DayOfYear, g.Dm.iBGTapDayOfYear );
		Assert.DoesNotContain( "SpriteBudge", g.Screen() );
	}

	[Fact]
	public void RankingOpensAfterSignInOnly()
	{
		using var g = new Game();
		Assert.Contains( "[Social] leaderboard shown", g.Do( "wait 0.2", "click ButtonRanking" ) );
		Assert.Contains( "[Social] signed in", g.Output );
		g.Dm.isSocialSuccess = false;
		// With sign-in marked as failed, pressing Ranking logs nothing at all.
		Assert.Equal( "", g.Do( "click ButtonRanking" ) );
	}

	[Fact]
	public void MovieButtonsPlayAReadyVideo()
	{
		using var g = new Game();
		Assert.Contains( "[Unity Ads] video defaultZone shown", g.Do( "wait 0.2", "click ButtonMovieCM" ) );
		Assert.Contains( "[Unity Ads] video defaultZone shown", g.Do( "click ButtonPlay", "wait 0.6", "click ButtonMovie" ) );
	}

	[Fact]
	public void AlertOpensAndClosesUnlessTheAlertFlagIsSet()
	{
		using var g = new Game();
		g.Do( "wait 0.2", "click ButtonAlert" );
		Assert.NotNull( Game.Find( "DialogAlert" ) );
		g.Do( "click ButtonAlertClose" );
		Assert.Null( Game.Find( "DialogAlert" ) );
		// With the alert flag set, the dialog is still there after the open and close clicks.
		g.Dm.iSubscrAlert = 1;
		g.Do( "click ButtonAlert", "click ButtonAlertClose" );
		Assert.NotNull( Game.Find( "DialogAlert" ) );
	}

	[Fact]
	public void NativeCheckSetsTheVersionAndTheSubmitVersionHidesTheRecommendButton()
	{
		using var g = new Game();
		// The callback argument "121.0" is logged as an iPad at 2x scale with app version 1.0, and
		// the GUI scale becomes 2.
		string o = g.Do( "wait 0.2", "send TitleController NativeSystemCheckCallback 121.0" );
		Assert.Contains( " isIPad:True isScale2x:True isScale3x:False sAppVersion:1.0", o );
		Assert.Equal( 2f, g.Dm.fScaleForGUI );
		Assert.False( g.Dm.IsAppSubmitVersion() );
		Assert.Contains( "ButtonRecome", g.Screen() );

		// Argument "032.0" makes the app count as the submit version, which hides the recommend
		// button and turns the rewarded video off.
		g.Do( "send TitleController NativeSystemCheckCallback 032.0", "wait 0.1" );
		Assert.True( g.Dm.IsAppSubmitVersion() );
		Assert.DoesNotContain( "ButtonRecome", g.Screen() );
		Assert.False( g.Dm.IsReadyUnityAdRewarded() );
	}

	[Fact]
	public void RecSwitchCyclesTheFiveModesAndIsSavedAndTheListButtonOpensTheList()
	{
		using var g = new Game();
		g.Do( "wait 0.2" );
		Assert.Contains( "ButtonRecSw sprite REC_OFF", g.Screen() );
		// Starting from off, five clicks step through camera, mic, both, play only and back to
		// off; the text "\\n" is a literal backslash and n in the label.
		string[] labels = { "camera", "mic", "camera\\n & mic", "play only", "off" };
		foreach( string label in labels ) {
			g.Do( "click ButtonRecSw" );
			Assert.Contains( "LabelRecSw \"" + label + "\"", g.Screen() );
		}
		// A sixth click selects camera, which must still be selected after the relaunch below.
		g.Do( "click ButtonRecSw" );
		g.Launch();
		g.Do( "wait 0.2" );
		Assert.Contains( "ButtonRecSw sprite REC_CAM\n        LabelRecSw \"camera\"", g.Screen() );
		Assert.Contains( "[Lobi] everyone's play movies opened", g.Do( "click ButtonRecList" ) );
	}

	[Fact]
	public void InventoryExamplesEquipAtStartAndOnClick()
	{
		using var g = new Game();
		g.Do( "wait 0.1" );
		// Equipping at start logs a sword of level 1 to 10 on the weapon slot and a helmet on the
		// head.
		Assert.Matches( @"\[equip\] Character wears \w+ Sword \(level ([1-9]|10)\) on Weapon", g.Output );
		Assert.Matches( @"\[equip\] Character wears \w+ Helmet \(level \d+\) on Head", g.Output );
		Assert.Null( Game.Find( "Character" ).GetComponent<EquipItems>() );
		Assert.Contains( "[equip] Character wears", g.Do( "click ButtonEquipRandom" ) );
	}
}
