/*
 * Checks the save data and the singletons through a running Game: star thresholds and best scores,
 * the string cipher's round trip, the saved user ID and password across a relaunch, a single live
 * SoundManager across scenes and launches, the rewarded video once ads are ready, and the Japanese
 * launch pop-up ad.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class DataTests
{
	[Fact]
	public void StarsFollowTheLevelThresholdsAndOnlyABetterScoreReplacesTheBest()
	{
		using var g = new Game();
		DataManager dm = g.Dm;
		dm.iCurrentLv = 1;
		// Level 1 gives 3 stars at 140, 2 at 139 and 130, and 1 at 129, so its thresholds sit at
		// 140 and 130.
		Assert.Equal( new[] { 3, 2, 2, 1 }, new[] { 140, 139, 130, 129 }.Select( dm.GetStarByScoreAndLevel ) );
		dm.iCurrentLv = 2;
		Assert.Equal( 2, dm.GetStarByScoreAndLevel( 120 ) );
		Assert.True( dm.SetScore( 3, 50 ) );
		// An equal score is not a better one, so it is refused just like the lower 40.
		Assert.False( dm.SetScore( 3, 50 ) );
		Assert.False( dm.SetScore( 3, 40 ) );
		Assert.Equal( 50, dm.GetScore( 3 ) );
		dm.SetNumOfStars( 4, 0 );
		Assert.False( dm.IsLevelOpened( 5 ) );
		// Only level 3 holds a score, so the total is its 50.
		Assert.Equal( 50, dm.TotalScore() );
	}

	[Fact]
	public void CryptStringRoundTripsAsciiAndTurnsOtherCharactersIntoQuestionMarks()
	{
		using var g = new Game();
		string crypted = g.Dm.CryptString( "131200,100" );
		Assert.NotEqual( "131200,100", crypted );
		Assert.Equal( "131200,100", g.Dm.DecryptString( crypted ) );
		Assert.Equal( "a?b", g.Dm.DecryptString( g.Dm.CryptString( "aéb" ) ) );
	}

	[Fact]
	public void UserIdAndPasswordAreSavedAndReadOnTheNextStart()
	{
		using var g = new Game();
		g.Dm.sUserID = "rider";
		g.Dm.sUserPW = "secret";
		g.Dm.SaveUserIDPW();
		g.Launch();
		Assert.Equal( "rider", g.Dm.sUserID );
		Assert.Equal( "secret", g.Dm.sUserPW );
	}

	[Fact]
	public void InstanceFindsTheOneLiveManagerAndADuplicateRemovesItself()
	{
		using var g = new Game();
		SoundManager sm = SoundManager.Instance;
		Assert.Same( sm, Object.FindObjectOfType( typeof( SoundManager ) ) );
		g.Dm.SetLevelOpened( 91 );
		g.PlayLevel( 1 );
		g.Do( "touch Body Ground", "wait 2", "click ButtonExit", "wait 0.1" );
		Assert.Same( sm, SoundManager.Instance );
		Assert.Equal( 1, Engine.Roots.Count( go => go.name == "SoundManager" && go.GetComponent<SoundManager>() != null ) );
		g.Launch();
		// After the relaunch the old manager is destroyed, and a destroyed object compares equal
		// to null.
		Assert.True( sm == null );
		Assert.NotSame( sm, SoundManager.Instance );
	}

	[Fact]
	public void RewardedVideoIsShownOnceUnityAdsIsReady()
	{
		using var g = new Game();
		ShowResult? result = null;
		g.Dm.ShowUnityAdRewarded( r => result = r );
		// Right after launch the ads are not ready yet, so the callback is not called.
		Assert.Null( result );
		g.Do( "wait 0.2" );
		g.Dm.ShowUnityAdRewarded( r => result = r );
		Assert.Equal( ShowResult.Finished, result );
		Assert.Contains( "[Unity Ads] video rewardedVideoZone shown", g.Output );
	}

	[Fact]
	public void TheLaunchPopUpShowsInJapaneseFromTheThirdLaunchOnAtTheRate()
	{
		using var g = new Game( "ja_JP.UTF-8" );
		g.Do( "wait 0.2" );
		g.Launch();
		g.Do( "wait 0.2" );
		g.Launch();
		g.Do( "wait 0.2" );
		Assert.DoesNotContain( "full-screen ad", g.Output );
		g.Launch();
		Assert.Contains( "[i-mobile] full-screen ad YOUR_IMOBILE_SPOT_ID_POPUP shown", g.Do( "wait 0.2" ) );
	}
}
