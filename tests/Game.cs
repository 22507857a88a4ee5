using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Starts the program as the start does: the config stand-in serving stubs/config through
/// http_proxy, a fresh save folder, the title scene from the start's builders, and the start's
/// commands. Everything printed is kept.
/// </summary>
public sealed class Game : IDisposable
{
	static readonly Lazy<int> configPort = new Lazy<int>( () => ConfigServer.Start( ConfigFolder, 0 ) );
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;
	readonly string dataPath = Directory.CreateTempSubdirectory().FullName;

	public static string ConfigFolder { get { return Path.Combine( AppContext.BaseDirectory, "config" ); } }

	/// <summary>
	/// proxy: null for the config stand-in, else the http_proxy to use.
	/// </summary>
	public Game( string lang = null, string proxy = null )
	{
		Environment.SetEnvironmentVariable( "LANG", lang );
		Environment.SetEnvironmentVariable( "http_proxy", proxy ?? "http://127.0.0.1:" + configPort.Value );
		Console.SetOut( output );
		Launch();
	}

	/// <summary>
	/// A new start of the program on the same save.
	/// </summary>
	public void Launch()
	{
		Engine.Reset();
		Engine.DataPath = dataPath;
		Program.LoadTitle();
	}

	public string Output { get { return output.ToString(); } }
	public DataManager Dm { get { return DataManager.Instance; } }

	/// <summary>
	/// Runs the start's commands and returns what they printed.
	/// </summary>
	public string Do( params string[] commands )
	{
		int start = output.GetStringBuilder().Length;
		foreach( string c in commands ) Program.Run( c );
		return output.ToString().Substring( start );
	}

	public string Screen() { return Do( "screen" ); }

	/// <summary>
	/// From the title through the level list into level n, which must be open.
	/// </summary>
	public void PlayLevel( int n )
	{
		Do( "wait 0.2", "click ButtonPlay", "wait 0.6", "click " + n, "wait 0.2" );
	}

	public static GameObject Find( string name ) { return GameObject.Find( name ); }

	public void Dispose()
	{
		Console.SetOut( console );
		Engine.Reset();
	}
}
