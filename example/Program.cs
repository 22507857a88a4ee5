// The start: a console host that does the engine's part and no more. It loads the title scene,
// then reads commands from standard input, one a line, until the input ends. A first argument
// names the config stand-in's folder: it is served on the port that http_proxy names.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
	public static void Main( string[] args )
	{
		if( args.Length > 0 ) ConfigServer.Start( args[ 0 ], new Uri( Environment.GetEnvironmentVariable( "http_proxy" ) ).Port );
		LoadTitle();
		string line;
		while( ( line = Console.ReadLine() ) != null ) Run( line );
	}

	/// <summary>
	/// Hands the scene builders to the engine and loads the title.
	/// </summary>
	public static void LoadTitle()
	{
		Engine.SceneBuilder = Scenes.Build;
		Engine.LoadLevel( Scenes.Title );
	}

	/// <summary>
	/// wait S, click NAME, send NAME METHOD [TEXT], touch NAME OTHER, move NAME X Y, screen.
	/// </summary>
	public static void Run( string line )
	{
		string[] w = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		if( w.Length == 0 ) return;
		switch( w[ 0 ] ) {
		case "wait":
			Engine.Run( Number( w[ 1 ] ) );
			break;
		case "click":
			Find( w[ 1 ] )?.SendMessage( "OnClick" );
			break;
		case "send":
			Find( w[ 1 ] )?.SendMessage( w[ 2 ], 3 < w.Length ? string.Join( " ", w.Skip( 3 ) ) : null );
			break;
		case "touch":
			GameObject a = Find( w[ 1 ] ), b = Find( w[ 2 ] );
			if( a != null && b != null ) Engine.Touch( a, b );
			break;
		case "move":
			GameObject go = Find( w[ 1 ] );
			if( go != null ) go.transform.position = new Vector3( Number( w[ 2 ] ), Number( w[ 3 ] ), go.transform.position.z );
			break;
		case "screen":
			Console.Write( ScreenText() );
			break;
		default:
			Console.WriteLine( "unknown command: " + line );
			break;
		}
	}

	static float Number( string s ) { return float.Parse( s, CultureInfo.InvariantCulture ); }

	static GameObject Find( string name )
	{
		GameObject go = GameObject.Find( name );
		if( go == null ) Console.WriteLine( "no active object " + name );
		return go;
	}

	/// <summary>
	/// What the screen shows: each active object that is not faded out and holds a widget, a
	/// renderer or an effect, with label texts, sprite names, positions and what is switched off.
	/// </summary>
	public static string ScreenText()
	{
		var sb = new StringBuilder();
		foreach( GameObject go in Engine.Roots ) Describe( go, 0, sb );
		return sb.ToString();
	}

	static void Describe( GameObject go, int depth, StringBuilder sb )
	{
		if( !go.activeInHierarchy ) return;
		UIWidget widget = go.GetComponent<UIWidget>();
		if( widget != null && widget.alpha <= 0f ) return;
		var inner = new StringBuilder();
		foreach( Transform child in go.transform ) Describe( child.gameObject, depth + 1, inner );
		var parts = new List<string>();
		foreach( Component c in go.GetComponents<Component>() ) {
			switch( c ) {
			case UILabel l:			parts.Add( l.enabled ? "\"" + l.text.Replace( "\n", "\\n" ) + "\"" : "(label off)" ); break;
			case UISprite s:		parts.Add( s.enabled ? "sprite " + s.spriteName : "(sprite off)" ); break;
			case UISlider s:		parts.Add( "value " + s.value.ToString( "0.00", CultureInfo.InvariantCulture ) ); break;
			case UIButton b:		if( !b.isEnabled ) parts.Add( "(button disabled)" ); break;
			case Renderer r:		parts.Add( r.enabled ? "at " + go.transform.position : "(hidden)" ); break;
			case ParticleSystem p:	if( p.isPlaying ) parts.Add( "(effect playing)" ); break;
			case UITweener:			break;
			case Behaviour b:		if( !b.enabled ) parts.Add( "(" + b.GetType().Name + " off)" ); break;
			}
			if( c is UIWidget w && w.alpha < 1f ) parts.Add( "alpha " + w.alpha.ToString( "0.00", CultureInfo.InvariantCulture ) );
		}
		bool isShown = widget != null || go.GetComponent<Renderer>() != null || go.GetComponent<ParticleSystem>() != null;
		if( !isShown && inner.Length == 0 ) return;
		sb.Append( ' ', depth * 2 ).Append( go.name );
		if( 0 < parts.Count ) sb.Append( ' ' ).Append( string.Join( " ", parts ) );
		sb.AppendLine().Append( inner );
	}
}
