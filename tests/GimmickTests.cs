/*
 * Plays level 1 and checks its moving parts: belts, the scrolling background, spinners and blocks
 * over three seconds; triggers that start a mover, wind, a bomb, a box shooter and a car; and a
 * switch-driven step and the ball triggers. Each test drives the level with wait and touch
 * commands and reads objects through Game.Find.
 */
using UnityEngine;
using Xunit;

public class GimmickTests
{
	static Vector3 At( string name ) { return Game.Find( name ).transform.position; }

	[Fact]
	public void BeltsBackgroundSpinnersAndBlocksMoveOverFrames()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		float z = Game.Find( "RotatingMove" ).transform.localEulerAngles.z;
		float x = Game.Find( "FanRotation" ).transform.localEulerAngles.x;
		// Both blocks are placed off the play plane at z 5, and are expected back at z 0 after
		// three seconds.
		Game.Find( "SoftBlock" ).transform.position = new Vector3( 62, 0, 5 );
		Game.Find( "SphereBlock" ).transform.position = new Vector3( 64, 0, 5 );
		g.Do( "wait 3" );
		foreach( Transform block in Game.Find( "Convayor" ).transform ) {
			Assert.Equal( -3f, block.rigidbody.velocity.x );
			Assert.InRange( block.localPosition.x, -0.1f, 5.3f );
		}
		foreach( Transform block in Game.Find( "ConvayorY" ).transform ) Assert.InRange( block.localPosition.y, -1.1f, 4.3f );
		Assert.Equal( "(-10.0, 0.0, 20.0) (0.2, 0.0, 20.0) (10.5, 0.0, 20.0)",
			string.Join( " ", System.Linq.Enumerable.Select( System.Linq.Enumerable.Cast<Transform>( Game.Find( "BGTexture" ).transform ), t => t.position.ToString() ) ) );
		// About 90 degrees in three seconds, so roughly 30 degrees a second.
		Assert.InRange( Game.Find( "RotatingMove" ).transform.localEulerAngles.z - z, 89f, 91f );
		// Turned about local x: past 90 degrees the Euler angles flip, so the angle is read from w.
		Assert.InRange( 2 * System.Math.Acos( Game.Find( "FanRotation" ).transform.localRotation.w ) * 180 / System.Math.PI - x, 89, 91 );
		Assert.Equal( 0f, At( "SoftBlock" ).z );
		Assert.Equal( 0f, At( "SphereBlock" ).z );
	}

	[Fact]
	public void TriggersStartTheMoverWindBombShooterAndCar()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Do( "touch MoveTrigger Bike", "wait 0.4" );
		// 0.4 seconds after the trigger the mover is still off; by 0.9 seconds it has risen above
		// 2.5.
		Assert.False( Game.Find( "PinPongMove" ).GetComponent<PinPongMove>().enabled );
		g.Do( "wait 0.5" );
		Assert.True( At( "PinPongMove" ).y > 2.5f );

		g.Do( "touch WindForce Bike" );
		Assert.True( Game.Find( "Bike" ).rigidbody.velocity.y > 0 );

		string o = g.Do( "touch BombTrigger Bike", "touch BombTrigger Bike", "wait 0.1" );
		// Two pieces mean exactly one se_bomb, so the second touch sets off nothing.
		Assert.Equal( 2, o.Split( "[sound] se_bomb" ).Length );
		Assert.Null( Game.Find( "Bomb" ) );
		Assert.True( Game.Find( "BombParticle" ).GetComponent<ParticleSystem>().isPlaying );
		Assert.True( Game.Find( "SoftBlock" ).rigidbody.velocity.x < 0 );

		g.Do( "touch BoxShooterTrigger Bike", "wait 0.2" );
		Assert.Equal( 1, Game.Find( "BoxShooter" ).transform.childCount );
		g.Do( "wait 4" );
		Assert.Equal( 3, Game.Find( "BoxShooter" ).transform.childCount );

		float carX = At( "Car" ).x;
		g.Do( "touch CarTrigger Bike", "wait 1" );
		Assert.Equal( 10f, Game.Find( "Tire" ).GetComponent<WheelCollider>().motorTorque );
		Assert.True( At( "Car" ).x > carX );
	}

	[Fact]
	public void SwitchClosesTheStepOncePerTwoSecondsAndBallTriggersHideShowAndDelete()
	{
		using var g = new Game();
		g.PlayLevel( 1 );
		g.Do( "touch CarOpenCloseSwitch Bike" );
		Assert.False( Game.Find( "CarStep" ).GetComponent<CarStepOpenClose>().flagClosing );
		// The second and third touches come at the same moment, and after four seconds the step
		// has stopped near 270 degrees with neither flag set.
		g.Do( "wait 2", "touch CarOpenCloseSwitch Bike", "touch CarOpenCloseSwitch Bike", "wait 4" );
		CarStepOpenClose step = Game.Find( "CarStep" ).GetComponent<CarStepOpenClose>();
		Assert.False( step.flagClosing );
		Assert.False( step.flagOpening );
		Assert.InRange( step.transform.localEulerAngles.z, 265f, 270f );

		g.Do( "touch BallTrigger Ball", "touch BlockAppearTrigger Bike", "touch BallDeleteTrigger Ball" );
		Assert.Null( Game.Find( "Wall" ) );
		Assert.NotNull( Game.Find( "HiddenBlock" ) );
		Assert.Null( Game.Find( "Ball" ) );
	}
}
