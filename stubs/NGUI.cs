// Stand-in for NGUI: the widgets, button, tweens, slider and scroll view that the game's screens
// use. Widgets print nothing; the host's screen command reads them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public float absolute;

		public void Set( float relative, float absolute )
		{
			this.relative = relative;
			this.absolute = absolute;
		}
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();
}

public class UIWidget : UIRect
{
	public float alpha = 1f;

	/// <summary>
	/// Anchors the four sides to the target: left and bottom to its low edges, right and top to
	/// its high edges, each with a pixel offset.
	/// </summary>
	public void SetAnchor( GameObject go, int left, int bottom, int right, int top )
	{
		foreach( AnchorPoint a in new[] { leftAnchor, bottomAnchor, rightAnchor, topAnchor } ) a.target = go.transform;
		leftAnchor.Set( 0f, left );
		bottomAnchor.Set( 0f, bottom );
		rightAnchor.Set( 1f, right );
		topAnchor.Set( 1f, top );
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public string spriteName = string.Empty;
}

/// <summary>
/// A method of a script with its arguments, as the Inspector wires a button or a tween to it.
/// </summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public object[] parameters;

	public EventDelegate( MonoBehaviour target, string methodName, params object[] parameters )
	{
		this.target = target;
		this.methodName = methodName;
		this.parameters = parameters;
	}

	/// <summary>
	/// Called as the engine calls a script's message, with the one argument the Inspector gave.
	/// </summary>
	public void Execute()
	{
		Engine.Call( target, methodName, parameters.FirstOrDefault() );
	}

	public static void Execute( List<EventDelegate> list )
	{
		foreach( EventDelegate d in list.ToList() ) {
			if( d.target != null ) d.Execute();
		}
	}
}

public class UIButton : MonoBehaviour
{
	public bool isEnabled = true;
	public List<EventDelegate> onClick = new List<EventDelegate>();
	string sprite;

	/// <summary>
	/// Also shows the sprite on the button's own UISprite.
	/// </summary>
	public string normalSprite
	{
		get { return sprite; }
		set {
			sprite = value;
			UISprite s = GetComponent<UISprite>();
			if( s != null ) s.spriteName = value;
		}
	}

	void OnClick()
	{
		if( isEnabled ) EventDelegate.Execute( onClick );
	}
}

/// <summary>
/// Runs over its duration in game time while enabled, moving its factor from 0 to 1 (forward) or
/// back to 0 (reverse); at the end it disables itself and runs its finish callbacks.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 0.5f;
	public float tweenFactor;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float direction = 1f;

	public void PlayForward() { Play( 1f ); }
	public void PlayReverse() { Play( -1f ); }

	void Play( float dir )
	{
		direction = dir;
		enabled = true;
	}

	void Update()
	{
		float step = duration <= 0f ? direction : direction * Time.deltaTime / duration;
		tweenFactor = Math.Clamp( tweenFactor + step, 0f, 1f );
		OnUpdate( tweenFactor );
		if( ( 0 < direction && tweenFactor == 1f ) || ( direction < 0 && tweenFactor == 0f ) ) {
			enabled = false;
			EventDelegate.Execute( onFinished );
		}
	}

	protected abstract void OnUpdate( float factor );
}

public class TweenAlpha : UITweener
{
	public float from = 0f;
	public float to = 1f;

	protected override void OnUpdate( float factor )
	{
		UIWidget w = GetComponent<UIWidget>();
		if( w != null ) w.alpha = from + ( to - from ) * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.zero;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate( float factor ) { transform.localScale = Vector3.Lerp( from, to, factor ); }
}

public class UISlider : UIWidget
{
	public float value;
}

public class UIScrollView : MonoBehaviour
{
	public Vector3 scrollOffset;

	/// <summary>
	/// Scrolls back to the start of the list.
	/// </summary>
	public void ResetPosition() { scrollOffset = Vector3.zero; }
}

public static class NGUITools
{
	/// <summary>
	/// Both ends are included.
	/// </summary>
	public static int RandomRange( int min, int max )
	{
		return min == max ? min : UnityEngine.Random.Range( min, max + 1 );
	}
}
