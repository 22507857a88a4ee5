// The start's scenes, built in code as the scene files would hold them: every object and
// Inspector link that the game's scripts use, under the names the code looks up. Every level
// scene has the same layout; the art is left out.
using System.Reflection;
using NendUnityPlugin.AD;
using UnityEngine;

/// <summary>
/// Engine.LoadLevel runs the builder that Program.LoadTitle installs, then wakes the scripts of the
/// active objects, so every link assigned here is in place by that wake pass. Objects built
/// inactive, or made into prefabs, are skipped by it.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The scene name that Program.LoadTitle loads and that LevelController's Exit button goes back
	/// to.
	/// </summary>
	public const string Title = "Title";

	/// <summary>
	/// Any name starting with "Lv" builds the one shared level layout, so "Lv1" and "Lv37" give the
	/// same scene. Every other name, "Title" or an empty string alike, builds the title.
	/// </summary>
	public static void Build( string name )
	{
		if( name.StartsWith( "Lv" ) ) BuildLevel();
		else BuildTitle();
	}

	/// <summary>
	/// Builds the title and the level select in one scene, with the select container invisible and
	/// the alert dialog inactive. The DataManager and SoundManager made here are not built by the
	/// level scenes.
	/// </summary>
	static void BuildTitle()
	{
		// DataManager keeps itself, its ad views and its prefabs across scenes.
		GameObject objDM = Obj( "DataManager" );
		DataManager dm = objDM.AddComponent<DataManager>();
		dm.leaderboardID = "YOUR_LEADERBOARD_ID";
		// Each ad view is a child of the DataManager object, and each field holds its GameObject
		// rather than the ad component.
		dm.objNendTitleFooter = Obj( "NendTitleFooter", objDM ).AddComponent<NendAdBanner>().gameObject;
		dm.objNendTitleIcon = Obj( "NendTitleIcon", objDM ).AddComponent<NendAdIcon>().gameObject;
		dm.objNendLevelSelectIcon = Obj( "NendLevelSelectIcon", objDM ).AddComponent<NendAdIcon>().gameObject;
		dm.objNendPauseRect = Obj( "NendPauseRect", objDM ).AddComponent<NendAdBanner>().gameObject;
		dm.objNendGameEndIcon = Obj( "NendGameEndIcon", objDM ).AddComponent<NendAdIcon>().gameObject;
		dm.objNendGameEndRect = Obj( "NendGameEndRect", objDM ).AddComponent<NendAdBanner>().gameObject;
		dm.scriptAdfuri = objDM.AddComponent<AdfurikunUtility>();
		// A prefab leaves Engine's object list, so it is not in Roots. It is not woken and is not
		// printed by the screen command.
		dm.prefabNGUIDialog = ReviewDialogPrefab();
		dm.prefabNGUIButtonLobiPost = LobiPostPrefab();
		// MovieButton builds a live root button, and MakePrefab then takes it out of the scene.
		// The select screen's ButtonMovie is a separate, live copy.
		dm.prefabMovieCM = Engine.MakePrefab( MovieButton( "ButtonMovieCM", null ) );

		SoundManager sm = Obj( "SoundManager" ).AddComponent<SoundManager>();
		// PlaySE indexes this array directly, so the order is the sound index: 0 button, 1 back, 2
		// finish, 3 coin (SEI._pikupcoin) and 4 bomb (SEI._bomb). Moving a clip changes what every
		// caller hears, and an index of 5 or more throws.
		sm.seClips = new[] { new AudioClip( "se_button" ), new AudioClip( "se_back" ), new AudioClip( "se_finish" ), new AudioClip( "se_coin" ), new AudioClip( "se_bomb" ) };

		GameObject root = Obj( "UI Root" );
		// The controller is a root object outside UI Root. The title's buttons reach it through
		// their click delegates.
		TitleController tc = Obj( "TitleController" ).AddComponent<TitleController>();

		GameObject title = Obj( "ContainerTitle", root );
		title.AddComponent<UIWidget>();
		// This tween is set to its end, tweenFactor 1, while the select container's tween is left
		// at its start.
		Tween<TweenAlpha>( title, null, null, 0.5f ).tweenFactor = 1f;
		tc.objNGUIContainerTitle = title;
		tc.objTitleEng1 = Sprite( "TitleEng1", title ).gameObject;
		tc.objTitleEng2 = Sprite( "TitleEng2", title ).gameObject;
		tc.objTitleEng3 = Sprite( "TitleEng3", title ).gameObject;
		tc.objTitleJP = Sprite( "TitleJP", title ).gameObject;
		Button( "ButtonPlay", title, tc, "PushedPlayButton" );
		tc.objNGUIButtonSound = Button( "ButtonSound", title, tc, "PushedSoundButton" ).gameObject;
		// The label is a child of the button, and the field keeps the label's object.
		tc.objNGUILabelMoreWasabi = Label( "LabelMoreWasabi", Button( "ButtonMoreWasabi", title, tc, "PushedWasabiButton" ).gameObject, "" ).gameObject;
		Button( "ButtonRanking", title, tc, "PushedLBButton" );
		tc.objNGUIButtonRecome = Button( "ButtonRecome", title, tc, "PushedRecomeButton" ).gameObject;
		Label( "LabelRecome", tc.objNGUIButtonRecome, "" );
		// The badge sits on the Recome button, with its own child label named "Label".
		GameObject badge = Sprite( "SpriteBudge", tc.objNGUIButtonRecome ).gameObject;
		badge.AddComponent<RecomeButtonBadge>();
		Label( "Label", badge, "" );
		// This field keeps the UIButton itself, where the other fields keep GameObjects.
		tc.btnMovieCM = Button( "ButtonMovieCM", title, tc, "PushedMovieCM" );
		Button( "ButtonAlert", title, tc, "PushedAlert" );

		GameObject rec = Obj( "PanelRec", title );
		LobiRecSettings recSettings = rec.AddComponent<LobiRecSettings>();
		// The record panel's two buttons call LobiRecSettings, not the title controller. The
		// switch button's own sprite is the one kept for the camera and mic state.
		recSettings.lblList = Label( "LabelRecList", Button( "ButtonRecList", rec, recSettings, "PushedNGUIButtonRecList" ).gameObject, "" );
		UIButton recSwitch = Button( "ButtonRecSw", rec, recSettings, "PushedNGUIButtonRecSw" );
		recSettings.spriteCameraMic = recSwitch.GetComponent<UISprite>();
		recSettings.lblCameraMic = Label( "LabelRecSw", recSwitch.gameObject, "" );

		GameObject select = Obj( "ContainerSelect", root );
		// Alpha 0 hides the whole level select. Program's screen text skips any object whose
		// widget alpha is 0 or below, together with everything under it.
		select.AddComponent<UIWidget>().alpha = 0f;
		Tween<TweenAlpha>( select, null, null, 0.5f );
		tc.objNGUIContainerSelect = select;
		Button( "ButtonBack", select, tc, "PushedBackTitleButton" );
		tc.objNGUILabelTotalScore = Label( "LabelTotalScore", select, "0" ).gameObject;
		tc.objNGUILabelComingSoon = Label( "LabelComingSoon", select, "" ).gameObject;
		TextLocalizer localizer = tc.objNGUILabelComingSoon.AddComponent<TextLocalizer>();
		// The localizer's texts are private fields, filled through Set by their exact names.
		Set( localizer, "sEnglish", "More levels coming soon!" );
		Set( localizer, "sJapanese", "新しいレベルを近日公開！" );
		MovieButton( "ButtonMovie", select );
		GameObject scroll = Obj( "ScrollLevel", select );
		scroll.AddComponent<UIScrollView>();
		tc.objNGUIScrollLevel = scroll;
		// Level buttons are named "1" to "100". Each passes its own GameObject as the argument of
		// PushedLevelButton, so one method serves all hundred. Each button holds a lock sprite, a
		// score label and three star sprites.
		for( int i = 1; i <= 100; i++ ) {
			GameObject button = Sprite( i.ToString(), scroll ).gameObject;
			ButtonOn( button, tc, "PushedLevelButton", button );
			Sprite( "SpriteLock", button );
			Label( "LabelLvScore", button, "" );
			for( int iStar = 1; iStar <= 3; iStar++ ) Sprite( "SpriteStar" + iStar, button );
		}

		tc.objNGUIDialogForAlert = Sprite( "DialogAlert", root ).gameObject;
		Button( "ButtonAlertClose", tc.objNGUIDialogForAlert, tc, "PushedAlertClose" );
		// Because the dialog is built inactive, it and its close button are not woken by LoadLevel
		// and do not appear in the screen text.
		tc.objNGUIDialogForAlert.SetActive( false );

		// NGUI's inventory example: a database, a character that equips items at start, and a
		// button that equips a random one.
		InvDatabase db = Obj( "ItemDatabase" ).AddComponent<InvDatabase>();
		db.items.Add( new InvBaseItem { id = 1, name = "Sword", slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10 } );
		db.items.Add( new InvBaseItem { id = 2, name = "Shield", slot = InvBaseItem.Slot.Shield, minItemLevel = 1, maxItemLevel = 10 } );
		db.items.Add( new InvBaseItem { id = 3, name = "Helmet", slot = InvBaseItem.Slot.Head, minItemLevel = 5, maxItemLevel = 20 } );
		GameObject hero = Obj( "Character" );
		InvEquipment equipment = hero.AddComponent<InvEquipment>();
		// The character equips ids 1 and 3, which are the sword and the helmet.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 1, 3 };
		// This button has a collider and EquipRandomItem but no UIButton, so no onClick delegate
		// is attached.
		GameObject random = Sprite( "ButtonEquipRandom", root ).gameObject;
		random.AddComponent<BoxCollider>();
		random.AddComponent<EquipRandomItem>().equipment = equipment;
	}

	static GameObject ReviewDialogPrefab()
	{
		// The dialog is built as a root, with a null parent. MakePrefab at the end takes its whole
		// tree out of the scene, buttons and labels included.
		GameObject go = Sprite( "ReviewDialog", null ).gameObject;
		ReviewDialog rd = go.AddComponent<ReviewDialog>();
		rd.lblMessage = Label( "LabelMessage", go, "" );
		// Each dialog button holds a child label named "Label", which is the one kept in the
		// field. Each button calls back into ReviewDialog.
		rd.lblNoThanks = Label( "Label", Button( "ButtonNoThanks", go, rd, "OnNothanks" ).gameObject, "" );
		rd.lblRemind = Label( "Label", Button( "ButtonRemind", go, rd, "OnRemind" ).gameObject, "" );
		rd.lblWriteReview = Label( "Label", Button( "ButtonWriteReview", go, rd, "OnWriteReview" ).gameObject, "" );
		return Engine.MakePrefab( go );
	}

	static GameObject LobiPostPrefab()
	{
		GameObject go = Sprite( "ButtonLobiPost", null ).gameObject;
		// A collider and ButtonLobiPost, but no UIButton.
		go.AddComponent<BoxCollider>();
		go.AddComponent<ButtonLobiPost>().lblShare = Label( "Label", go, "" );
		return Engine.MakePrefab( go );
	}

	static GameObject MovieButton( string name, GameObject parent )
	{
		GameObject go = Sprite( name, parent ).gameObject;
		// The MovieCMButton on the same object is the click target, so the button runs its own
		// script. A null parent makes a root, as the prefab needs.
		ButtonOn( go, go.AddComponent<MovieCMButton>(), "PushedMovieCM" );
		return go;
	}

	static void BuildLevel()
	{
		// Neither DataManager nor SoundManager is built here. LevelController.Start reads
		// DataManager's Instance and its buttons call SoundManager.Instance, so both must come
		// from the title scene.
		GameObject root = Obj( "UI Root" );
		LevelController lc = Obj( "LevelController" ).AddComponent<LevelController>();

		// The bike: the controller on the root, a rear wheel, the body that ends a run and the
		// trigger that picks coins up.
		GameObject bike = Thing( "Bike", 0, 0, isBody: true );
		Motorcycle_Controller mc = bike.AddComponent<Motorcycle_Controller>();
		// The rear wheel is a child body placed at local (-1, -0.5) from the bike.
		mc.rearWheel = Thing( "RearWheel", -1, -0.5f, isBody: true, parent: bike );
		// The body is a trigger at local (0, 1). The camera and the progress gauge are both given
		// this object.
		GameObject body = Thing( "Body", 0, 1, isTrigger: true, parent: bike );
		BodyTrigger bt = body.AddComponent<BodyTrigger>();
		bt.bonesCrackSound = new AudioClip( "bones_crack" );
		bt.hitSound = new AudioClip( "hit" );
		bt.oohCrowdSound = new AudioClip( "ooh_crowd" );
		GameObject coinTrigger = Obj( "CoinTrigger", bike );
		// The pickup has a sphere trigger, no renderer and no children, so the screen text leaves
		// it out.
		coinTrigger.AddComponent<SphereCollider>().isTrigger = true;
		coinTrigger.AddComponent<BikeTrigger>();

		// Coins sit at x 10 and 20, height 1. "touch CoinTrigger Coin" delivers OnTriggerEnter and
		// then OnTriggerStay to both sides, because at least one collider is a trigger.
		Coin( "Coin", 10 );
		Coin( "CoinBig", 20 );
		// Tagged "Finish" and handed to ProgressController.
		GameObject finish = Thing( "Finish", 100, 0, isTrigger: true, tag: "Finish" );
		// No trigger and no rigidbody, so this is a fixed solid block at (50, -1).
		Thing( "Ground", 50, -1 );

		// The screen: controls, score, progress gauge, death counter and the game-end panel.
		GameObject controller = Obj( "Panel_Controller", root );
		Sprite( "SpriteAccelerator", controller );
		GameObject pause = Button( "ButtonPause", root, lc, "PushedPauseButton" ).gameObject;
		// Shows "0" until Motorcycle_Controller.Start rewrites it with the "#,0" format, under
		// which 1234 reads "1,234".
		mc.lblScore = Label( "LabelScore", root, "0" );
		// Further down, ProgressController is given this slider by looking up the name
		// "ProgressBar", so the name must stay unique.
		Obj( "ProgressBar", root ).AddComponent<UISlider>();
		UILabel counter = Label( "LabelCounter", root, "" );

		GameObject end = Obj( "Panel_GameEnd", root );
		bt.objNGUIPanelGameEnd = end;
		bt.objNGUIPanelController = controller;
		bt.objNGUIButtonPause = pause;
		bt.objNGUILabelScore = mc.lblScore.gameObject;
		bt.objNGUILabelGameOver = Label( "LabelGameOver", end, "GAME OVER" ).gameObject;
		bt.objNGUILabelFinish = Label( "LabelFinish", end, "FINISH!" ).gameObject;
		// The finish label's tween lasts 0.5 s, while the other end-panel tweens keep the 0.3 s
		// default. Each one calls back into BodyTrigger.
		Tween<TweenScale>( bt.objNGUILabelFinish, bt, "EndAnimationLabelFinish", 0.5f );
		bt.objNGUILabelEndScoreCapt = Label( "LabelEndScoreCapt", end, "SCORE" ).gameObject;
		Tween<TweenAlpha>( bt.objNGUILabelEndScoreCapt, bt, "EndAnimationLabelEndScoreCapt" );
		bt.objNGUILabelEndScore = Label( "LabelEndScore", end, "" ).gameObject;
		Tween<TweenAlpha>( bt.objNGUILabelEndScore, bt, "EndAnimationLabelEndScore" );
		bt.objNGUILabelEndScoreBest = Label( "LabelEndScoreBest", end, "BEST!" ).gameObject;
		// Tween returns the tween, so .gameObject hands the star sprite's object to the field.
		bt.objNGUISpriteStar1 = Tween<TweenAlpha>( Sprite( "SpriteStar1", end ).gameObject, bt, "EndAnimationStars1" ).gameObject;
		bt.objNGUISpriteStar2 = Tween<TweenAlpha>( Sprite( "SpriteStar2", end ).gameObject, bt, "EndAnimationStars2" ).gameObject;
		bt.objNGUISpriteStar3 = Tween<TweenAlpha>( Sprite( "SpriteStar3", end ).gameObject, bt, "EndAnimationStars3" ).gameObject;
		bt.objNGUIButtonExit = Button( "ButtonExit", end, lc, "PushedExitButton" ).gameObject;
		bt.objNGUIButtonRetry = Button( "ButtonRetry", end, lc, "PushedRetryButton" ).gameObject;
		bt.objNGUIButtonNext = Button( "ButtonNext", end, lc, "PushedNextButton" ).gameObject;
		// With a null target, ButtonOn adds no delegate, so Share gets only a collider and a
		// UIButton here.
		bt.objNGUIButtonShare = Button( "ButtonShare", end, null, null ).gameObject;
		// Both are disabled and show as "(label off)" and "(sprite off)" in the screen text.
		Label( "LabelComingSoon", end, "" ).enabled = false;
		Sprite( "Button_AdClose", end ).enabled = false;

		GameObject cam = Obj( "Main Camera" );
		// A z of -10 puts the camera off the z = 0 plane where Obj places everything.
		cam.transform.position = new Vector3( 0, 0, -10 );
		cam.AddComponent<CameraFollow2D>().target = body.transform;

		ProgressController progress = Obj( "ProgressController" ).AddComponent<ProgressController>();
		progress.objNGUIProgressBar = GameObject.Find( "ProgressBar" );
		progress.objBikeBody = body;
		progress.objFinish = finish;

		DeathTimer deathTimer = Obj( "DeathTimer" ).AddComponent<DeathTimer>();
		deathTimer.lblNGUICounter = counter;
		deathTimer.tweenScaleCounter = Tween<TweenScale>( counter.gameObject, deathTimer, "EndTweenScale", 0.5f );
		deathTimer.objBike = bike;
		// The BrokenBike body becomes a prefab and leaves the scene; DeathTimer holds it.
		deathTimer.prefabBall = Engine.MakePrefab( Thing( "BrokenBike", 0, 0, isBody: true ) );
		DeathSwitch deathSwitch = Thing( "DeathSwitch", 60, 0 ).AddComponent<DeathSwitch>();
		deathSwitch.deathTimer = deathTimer;
		deathSwitch.startCount = 5;

		// One of each gimmick.
		GameObject block = Engine.MakePrefab( Thing( "Block", 0, 0, isBody: true ) );
		BGTexture bg = Obj( "BGTexture" ).AddComponent<BGTexture>();
		bg.prefabSky = Engine.MakePrefab( Thing( "Sky", 0, 0 ) );
		bg.fMinX = -10;
		bg.iNumOfX = 3;
		bg.iNumOfY = 1;
		// Obj with a position gives a bare marker with no collider or renderer. The screen text
		// omits such markers unless something shown is under them.
		Convayor convayor = Obj( "Convayor", null, 30, -1 ).AddComponent<Convayor>();
		convayor.prefabBlock = block;
		convayor.iNumOfBlocks = 5;
		ConvayorY convayorY = Obj( "ConvayorY", null, 40, 0 ).AddComponent<ConvayorY>();
		convayorY.prefabBlock = block;
		convayorY.iNumOfBlocks = 5;
		PinPongMove pinpong = Thing( "PinPongMove", 45, 2, isBody: true ).AddComponent<PinPongMove>();
		// The path starts at the object's own position, (45, 2), and ends 4 higher. The script
		// starts disabled, and MoveTrigger holds it in pingpon.
		pinpong.v3MoveFrom = new Vector3( 45, 2, 0 );
		pinpong.v3MoveTo = new Vector3( 45, 6, 0 );
		pinpong.enabled = false;
		Thing( "MoveTrigger", 43, 0, isTrigger: true, tag: "Trigger" ).AddComponent<MoveTrigger>().pingpon = pinpong;
		Thing( "RotatingMove", 50, 3 ).AddComponent<RotatingMove>();
		Thing( "FanRotation", 55, 3 ).AddComponent<FanRotation>();
		WindForce wind = Thing( "WindForce", 58, 2, isTrigger: true, tag: "WindForce" ).AddComponent<WindForce>();
		wind.coefficient = 2;
		wind.velocity = new Vector3( 0, 6, 0 );
		Thing( "SoftBlock", 62, 0, isBody: true ).AddComponent<SoftBlock>();
		Thing( "SphereBlock", 64, 0, isBody: true ).AddComponent<SphereBlock>();
		Bomb bomb = Thing( "Bomb", 68, 0 ).AddComponent<Bomb>();
		bomb.objParticle = Obj( "BombParticle", null, 68, 0 );
		bomb.objParticle.AddComponent<ParticleSystem>();
		// The particle object is built inactive at the bomb's spot, so it is neither woken nor
		// shown. BombTrigger is not a trigger, so touching it gives collision messages.
		bomb.objParticle.SetActive( false );
		Thing( "BombTrigger", 67, 0 ).AddComponent<BombTrigger>().bomb = bomb;
		BoxShooter shooter = Obj( "BoxShooter", null, 72, 8 ).AddComponent<BoxShooter>();
		shooter.prefabBlock = block;
		shooter.intervalSec = 1;
		shooter.maxBlocks = 3;
		// The trigger gets the shooter's GameObject, not the BoxShooter component. The shooter
		// uses the shared block prefab, with intervalSec 1 and maxBlocks 3.
		Thing( "BoxShooterTrigger", 70, 0, isTrigger: true, tag: "Trigger" ).AddComponent<BoxShooterTrigger>().boxShooter = shooter.gameObject;
		Car car = Thing( "Car", 76, 0, isBody: true ).AddComponent<Car>();
		// The tire is a child at local (-1, -0.5) that carries only a WheelCollider.
		car.tire1 = Obj( "Tire", car.gameObject, -1, -0.5f ).AddComponent<WheelCollider>();
		Thing( "CarTrigger", 74, 0, isTrigger: true, tag: "Trigger" ).AddComponent<CarTrigger>().objCar = car;
		CarStepOpenClose step = Thing( "CarStep", 80, 0 ).AddComponent<CarStepOpenClose>();
		step.pointCenter = Obj( "CarStepCenter", null, 79, 0 ).transform;
		Thing( "CarOpenCloseSwitch", 78, 0, isTrigger: true, tag: "Trigger" ).AddComponent<CarOpenCloseSwitch>().carStepOC = step;
		Thing( "Ball", 85, 2, isBody: true );
		// BallTrigger's objHidden is the Wall, which starts active, unlike HiddenBlock.
		Thing( "BallTrigger", 84, 0, isTrigger: true, tag: "Trigger" ).AddComponent<BallTrigger>().objHidden = Thing( "Wall", 86, 0 );
		GameObject hidden = Thing( "HiddenBlock", 89, 0 );
		// Inactive, the block is not woken at load and is left out of the screen text.
		// BlockAppearTrigger holds it.
		hidden.SetActive( false );
		Thing( "BlockAppearTrigger", 88, 0, isTrigger: true, tag: "Trigger" ).AddComponent<BlockAppearTrigger>().objHidden = hidden;
		Thing( "BallDeleteTrigger", 90, -2, isTrigger: true, tag: "Trigger" ).AddComponent<BallDeleteTrigger>();
	}

	static void Coin( string name, float x )
	{
		// Every coin is a trigger tagged "Coin" at height 1. Its child "Effect" holds
		// EffectManager and the ParticleSystem that EffectManager.PlayAnimation finds with
		// GetComponentInChildren.
		GameObject coin = Thing( name, x, 1, isTrigger: true, tag: "Coin" );
		GameObject effect = Obj( "Effect", coin );
		effect.AddComponent<EffectManager>();
		effect.AddComponent<ParticleSystem>();
	}

	static GameObject Obj( string name, GameObject parent = null, float x = 0, float y = 0 )
	{
		var go = new GameObject( name );
		// The parent is set before the position, so x and y are local to the parent. z is always
		// 0, and a null parent makes a root.
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3( x, y, 0 );
		return go;
	}

	/// <summary>
	/// A world object with a collider and a renderer, and a rigidbody when it moves.
	/// </summary>
	static GameObject Thing( string name, float x, float y, bool isTrigger = false, bool isBody = false, string tag = "Untagged", GameObject parent = null )
	{
		GameObject go = Obj( name, parent, x, y );
		// Every thing gets a BoxCollider and a Renderer, so the screen text prints its position.
		// Only isBody adds a Rigidbody, and the tag defaults to "Untagged".
		go.tag = tag;
		go.AddComponent<BoxCollider>().isTrigger = isTrigger;
		go.AddComponent<Renderer>();
		if( isBody ) go.AddComponent<Rigidbody>();
		return go;
	}

	static UILabel Label( string name, GameObject parent, string text )
	{
		UILabel label = Obj( name, parent ).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite( string name, GameObject parent )
	{
		UISprite sprite = Obj( name, parent ).AddComponent<UISprite>();
		// The sprite name is the object's name, so the screen shows, for example, "ButtonPlay
		// sprite ButtonPlay".
		sprite.spriteName = name;
		return sprite;
	}

	static UIButton Button( string name, GameObject parent, MonoBehaviour target, string method )
	{
		return ButtonOn( Sprite( name, parent ).gameObject, target, method );
	}

	/// <summary>
	/// A tappable button whose onClick runs the method, as the Inspector wires it.
	/// </summary>
	static UIButton ButtonOn( GameObject go, MonoBehaviour target, string method, params object[] args )
	{
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		// The args are passed on to the EventDelegate, as the level buttons do with their own
		// object. A null target leaves onClick empty.
		if( target != null ) button.onClick.Add( new EventDelegate( target, method, args ) );
		return button;
	}

	/// <summary>
	/// A tween that waits for the code to play it, with its finish callback.
	/// </summary>
	static T Tween<T>( GameObject go, MonoBehaviour target, string method, float duration = 0.3f ) where T : UITweener, new()
	{
		T tween = go.AddComponent<T>();
		// While disabled, the tween does not run until code plays it. The duration defaults to 0.3
		// s, and a null target adds no finish callback.
		tween.enabled = false;
		tween.duration = duration;
		if( target != null ) tween.onFinished.Add( new EventDelegate( target, method ) );
		return tween;
	}

	// A private [SerializeField] is filled as the engine's serializer does.
	static void Set( object target, string field, object value )
	{
		// Only instance non-public fields are searched, so private fields of a base class are not
		// found. A misspelt or renamed name makes GetField return null, and this line then throws
		// a NullReferenceException.
		target.GetType().GetField( field, BindingFlags.Instance | BindingFlags.NonPublic ).SetValue( target, value );
	}
}
