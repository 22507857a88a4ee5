/*
 * Plays whole sessions through the typed commands and checks what levels do. Covered are the path
 * from title to results, coins and score, and the finish chain with saving, stars, ads, capture
 * and the leaderboard report. Also covered are the last level, the review dialog, crashes and game
 * over, the rate of interstitials, sharing while recording, next, retry, pause, the progress gauge
 * and camera, and the death switch. Most tests start with PlayLevel(1) and read the printed output
 * or the screen dump.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void TypedSessionShowsTitleListLevelCoinScoreAndResults()
	{
		using var g = new Game();
		Assert.Contains( "ButtonPlay", g.Do( "wait 1", "screen" ) );
		Assert.Contains( "ScrollLevel", g.Do( "click ButtonPlay", "wait 0.6", "screen" ) );
		Assert.Contains( "Bike at", g.Do( "click 1", "wait 1", "screen" ) );
		Assert.Contains( "LabelScore \"10\"", g.Do( "touch CoinTrigger Coin", "screen" ) );
		string results = g.Do( "touch Body Finish", "wait 8", "screen" );
		Assert.Contains( "LabelEndScore \"10\"", results );
		Assert.Contains( "ButtonNext", results );
	}

	[Fact]
	public void CoinsAddTenAndAHundredAndAreHiddenWithEffectAndSound()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		string o = g.Do( "touch CoinTrigger Coin", "touch CoinTrigger CoinBig", "touch CoinTrigger Coin", "wait 0.1" );
		// Coin, CoinBig and Coin again give 10 + 100 = 110: the second touch of the same coin
		// counts nothing and plays no sound or effect.
		Assert.Equal( 110, Motorcycle_Controller.score );
		Assert.Equal( 2, o.Split( "[sound] se_coin" ).Length - 1 );
		Assert.Equal( 2, o.Split( "[effect] Effect" ).Length - 1 );
		string screen = g.Screen();
		Assert.Contains( "LabelScore \"110\"", screen );
		Assert.Contains( "Coin (BoxCollider off) (hidden)\n  Effect (effect playing)", screen );
	}

	[Fact]
	public void FinishRunsTheResultsChainSavesOpensTheNextLevelCapturesAndReports()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		string o = g.Do( "touch CoinTrigger CoinBig", "touch CoinTrigger Coin", "touch Body Finish", "wait 1.2" );
		// At 1.2 seconds after the finish no ButtonExit is on screen yet; four seconds later the
		// results are up.
		Assert.DoesNotContain( "ButtonExit", g.Screen() );
		o += g.Do( "wait 4" );
		string screen = g.Screen();
		Assert.Contains( "[sound] se_finish", o );
		Assert.Contains( "LabelEndScore \"110\"", screen );
		Assert.Contains( "LabelEndScoreBest", screen );
		// A score of 110 on level 1 is below the 130 needed for two stars, so only the first star
		// shows.
		Assert.Contains( "SpriteStar1", screen );
		Assert.DoesNotContain( "SpriteStar2", screen );
		Assert.Contains( "ButtonNext", screen );
		// EN game-end rect order "9,6" at launch count 1 picks AdMob.
		Assert.Contains( "MEDIUM_RECTANGLE shown", o );
		Assert.Contains( "[Social] score 110 reported to leaderboard \"YOUR_LEADERBOARD_ID\"", o );
		Assert.True( File.Exists( g.Dm.PathForSCapture() ) );
		Assert.True( g.Dm.IsLevelOpened( 2 ) );
		Assert.DoesNotContain( "1110", File.ReadAllText( Path.Combine( Application.persistentDataPath, "PlayerPrefs.json" ) ) );
		// Touching the finish again after it counts, saves and shows nothing more.
		Assert.DoesNotContain( "Finish!!!", g.Do( "touch Body Finish", "wait 6" ) );
		// The second touch of the finish leaves the finish count at 1.
		Assert.Equal( 1, g.Dm.iGameFinishCount );

		g.Launch();
		g.Do( "wait 0.1" );
		Assert.Equal( 110, g.Dm.GetScore( 1 ) );
		Assert.Equal( 1, g.Dm.GetNumOfStars( 1 ) );
		Assert.True( g.Dm.IsLevelOpened( 2 ) );
	}

	[Fact]
	public void AFinishWithoutCoinsKeepsItsStarAndAWeakerRerunKeepsTheBest()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Do( "touch Body Finish", "wait 6" );
		// A finish with a score of 0 still gives one star and opens level 2.
		Assert.Equal( 1, g.Dm.GetNumOfStars( 1 ) );
		Assert.True( g.Dm.IsLevelOpened( 2 ) );

		g.Dm.SetScore( 1, 145 );
		g.Dm.SetNumOfStars( 1, 3 );
		g.Do( "click ButtonRetry", "wait 0.1", "touch Body Finish", "wait 6" );
		// The rerun scores 0, below the stored 145, so the score, the stars and the absence of the
		// best label all stay as they were.
		Assert.Equal( 145, g.Dm.GetScore( 1 ) );
		Assert.Equal( 3, g.Dm.GetNumOfStars( 1 ) );
		Assert.DoesNotContain( "LabelEndScoreBest", g.Screen() );
	}

	[Fact]
	public void LastLevelShowsComingSoonInsteadOfNext()
	{
		using var g = new Game();
		g.Dm.SetLevelOpened( 90 );
		g.PlayLevel( 90 );
		g.Do( "touch Body Finish", "wait 6" );
		string screen = g.Screen();
		Assert.Contains( "LabelComingSoon \"Next level is currently under construction.\\nCOMING SOON!\"", screen );
		Assert.DoesNotContain( "ButtonNext", screen );
	}

	[Fact]
	public void ReviewDialogOpensOnTheRuleAndItsButtonsCloseItOrOpenTheStore()
	{
		using var g = new Game();
		g.Dm.SetNumOfStars( 20, 1 );
		// One star on level 20 and one earlier finish are set so that this finish meets the review
		// rule.
		g.Dm.iGameFinishCount = 1;
		g.PlayLevel( 1 );
		g.Do( "touch Body Finish", "wait 6" );
		Assert.Contains( "LabelMessage \"Did you enjoy playing", g.Screen() );
		g.Do( "click ButtonRemind" );
		Assert.Null( Game.Find( "ReviewDialog(Clone)" ) );
		// Remind later closes the dialog and leaves iReviewNo at 0; No thanks sets it to 1.
		Assert.Equal( 0, g.Dm.iReviewNo );

		g.Dm.ShowReviewDialog();
		g.Do( "wait 0.1", "click ButtonNoThanks" );
		Assert.Equal( 1, g.Dm.iReviewNo );
		g.Dm.ShowReviewDialog();
		Assert.Contains( "[device] open https://play.google.com/store/apps/details?id=com.example.bike100", g.Do( "wait 0.1", "click ButtonWriteReview" ) );
		Assert.Null( Game.Find( "ReviewDialog(Clone)" ) );
	}

	[Fact]
	public void CrashPlaysSoundsShowsAdsThenGameOverAtOnePointSeven()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		string o = g.Do( "touch Body Ground", "touch Body Ground", "wait 1.6" );
		Assert.Contains( "[sound] bones_crack\n[sound] hit\n[sound] ooh_crowd\nCrash!!!", o );
		// Two Ground touches count as one game over.
		Assert.Equal( 1, g.Dm.iGameOverCount );
		Assert.False( Motorcycle_Controller.isControllable );
		// EN orders: icon "9" and rect "9,6" at launch count 1.
		Assert.Contains( "[Adfurikun] ad 4 (", o );
		Assert.Contains( "[Adfurikun] ad 5 (", o );
		Assert.Contains( "MEDIUM_RECTANGLE shown", o );
		Assert.True( File.Exists( g.Dm.PathForSCapture() ) );
		// At 1.6 seconds the game-over panel is not up yet; 0.2 seconds later it is.
		Assert.Null( Game.Find( "Panel_GameEnd" ) );
		g.Do( "wait 0.2" );
		string screen = g.Screen();
		Assert.Contains( "LabelGameOver", screen );
		Assert.Contains( "ButtonRetry", screen );

		g.Dm.iSoundOff = 1;
		// With iSoundOff set, the next crash plays no sound.
		Assert.DoesNotContain( "bones_crack", g.Do( "click ButtonRetry", "wait 0.1", "touch Body Ground" ) );
	}

	[Fact]
	public void InterstitialsComeFromTheSixthGameOverAtTheRate()
	{
		using var g = new Game();
		// With three earlier game overs, this one is the fourth and shows no interstitial.
		g.Dm.iGameOverCount = 3;
		g.PlayLevel( 1 );
		string o = g.Do( "touch Body Ground", "wait 2" );
		Assert.DoesNotContain( "interstitial shown", o );
		Assert.DoesNotContain( "video defaultZone shown", o );
		// From 5, the next game over is the sixth; either interstitial source is accepted.
		g.Dm.iGameOverCount = 5;
		o = g.Do( "click ButtonRetry", "wait 0.1", "touch Body Ground", "wait 2" );
		Assert.True( o.Contains( "[AdMob] interstitial shown" ) || o.Contains( "[Unity Ads] video defaultZone shown" ) );
	}

	[Fact]
	public void InterstitialsComeFromTheSixthFinishAtTheRate()
	{
		using var g = new Game();
		// Five earlier finishes make this finish the sixth.
		g.Dm.iGameFinishCount = 5;
		g.PlayLevel( 1 );
		string o = g.Do( "touch Body Finish", "wait 6" );
		Assert.True( o.Contains( "[AdMob] interstitial shown" ) || o.Contains( "[Unity Ads] video defaultZone shown" ) );
	}

	[Fact]
	public void ShareButtonPostsTheLevelAndScoreWhileRecording()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Do( "touch Body Finish", "wait 6" );
		// Without recording, no share button appears.
		Assert.Null( Game.Find( "ButtonLobiPost(Clone)" ) );

		g.Dm.iRecSwitch = 1;
		g.Do( "click ButtonRetry", "wait 0.1", "touch CoinTrigger CoinBig", "touch Body Finish", "wait 6" );
		Assert.Contains( "ButtonLobiPost(Clone) sprite ButtonLobiPost\n      Label \"share\\nmovie\"", g.Screen() );
		// The posted score is 100, from the big coin alone.
		Assert.Contains( "[Lobi] play movie posted: \" Lv1 Score: 100 \"", g.Do( "click ButtonLobiPost(Clone)" ) );
	}

	[Fact]
	public void NextPlaysTheNextLevelAndExitShowsTheListWithTheResult()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Do( "touch CoinTrigger Coin", "touch Body Finish", "wait 6", "click ButtonNext", "wait 0.1" );
		Assert.Equal( "Lv2", Application.loadedLevelName );
		Assert.Equal( 2, g.Dm.iCurrentLv );
		// The next level starts as Lv2, with the score back at 0.
		Assert.Equal( 0, Motorcycle_Controller.score );

		g.Do( "touch Body Ground", "wait 2", "click ButtonExit", "wait 0.1" );
		string screen = g.Screen();
		// The list shows level 1 with its best score of 10 and one star, level 2 open, and level 3
		// disabled.
		Assert.Contains( "      1 sprite 1\n        LabelLvScore \"10\"\n        SpriteStar1 sprite SpriteStar1\n      2 sprite 2\n      3 sprite 3 (button disabled)", screen );
	}

	[Fact]
	public void RetryPlaysTheLevelAgainAndPauseStopsTimeWithThePauseAd()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Dm.ShowAdsPause();
		Assert.DoesNotContain( "ShowAdsPause()", g.Output );
		string o = g.Do( "click ButtonPause", "wait 1" );
		// Pausing sets the time scale to 0; the second click restores it to 1.
		Assert.Equal( 0f, Time.timeScale );
		// EN pause order "6,9" at launch count 1 picks Adfurikun.
		Assert.Contains( "ShowAdsPause()", o );
		Assert.Contains( "[Adfurikun] ad 3 (", o );
		o = g.Do( "click ButtonPause" );
		Assert.Equal( 1f, Time.timeScale );
		Assert.Contains( "[Adfurikun] ad 3 hidden", o );

		g.Do( "touch CoinTrigger Coin", "touch Body Ground", "wait 2", "click ButtonRetry", "wait 0.1" );
		Assert.Equal( "Lv1", Application.loadedLevelName );
		Assert.Equal( 0, Motorcycle_Controller.score );
		Assert.False( Motorcycle_Controller.crash );
	}

	[Fact]
	public void ProgressGaugeAndCameraFollowTheBike()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		string screen = g.Do( "move Bike 25 3", "wait 0.1", "screen" );
		Assert.Contains( "ProgressBar value 0.25", screen );
		// The bike was moved to (25, 3), so the camera is expected 3.5 ahead of it on x, 0.9
		// higher, and at z -10.
		Assert.Equal( "(28.5, 3.9, -10.0)", Game.Find( "Main Camera" ).transform.position.ToString() );
	}

	[Fact]
	public void DeathSwitchCountsDownKillsTheBikeAndStartsAgain()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Do( "touch DeathSwitch Bike", "touch DeathSwitch Bike", "wait 1.1" );
		// 1.1 seconds after the switch the counter reads 4.
		Assert.Contains( "LabelCounter \"4\"", g.Screen() );
		g.Do( "wait 4" );
		Assert.Contains( "LabelCounter (label off)", g.Screen() );
		// When the count ends, a broken bike stands at (0.5, 1.5, 0); 3.1 seconds later the
		// counter starts again at 5.
		Assert.Equal( "(0.5, 1.5, 0.0)", Game.Find( "BrokenBike(Clone)" ).transform.position.ToString() );
		g.Do( "wait 3.1" );
		Assert.Contains( "LabelCounter \"5\"", g.Screen() );
		g.Do( "touch Body Ground", "wait 0.1" );
		// A crash removes the counter from the screen.
		Assert.DoesNotContain( "LabelCounter", g.Screen() );
	}
}
