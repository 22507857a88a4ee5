// Stand-in for the Unity engine's device and service side (UnityEngine.Time, Random, Debug,
// Application, Screen, PlayerPrefs, WWW, Social, audio, particles, renderers). What shows, plays,
// opens or posts something prints one line, so a run shows what a player would see and hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale { get; set; } = 1f;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range( int min, int max ) { return min < max ? generator.Next( min, max ) : min; }
		public static float Range( float min, float max ) { return min + (float)generator.NextDouble() * ( max - min ); }
	}

	public static class Debug
	{
		public static void Log( object message ) { Console.WriteLine( message == null ? "Null" : message.ToString() ); }
		public static void LogWarning( object message ) { Log( "Warning: " + message ); }
		public static void LogError( object message ) { Log( "Error: " + message ); }
		public static void LogException( Exception e ) { Log( e.GetType().Name + ": " + e.Message + Environment.NewLine + e.StackTrace ); }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		/// <summary>
		/// Taken from the LANG setting: ja... gives Japanese, anything else English.
		/// </summary>
		public static SystemLanguage systemLanguage
		{
			get { return ( Environment.GetEnvironmentVariable( "LANG" ) ?? "" ).StartsWith( "ja" ) ? SystemLanguage.Japanese : SystemLanguage.English; }
		}

		public static string persistentDataPath { get { Directory.CreateDirectory( Engine.DataPath ); return Engine.DataPath; } }
		public static string loadedLevelName { get; internal set; } = string.Empty;

		/// <summary>
		/// The scene changes at the start of the next frame.
		/// </summary>
		public static void LoadLevel( string name ) { Engine.pendingLevel = name; }

		public static void OpenURL( string url ) { Console.WriteLine( "[device] open " + url ); }

		/// <summary>
		/// The renderer is not rebuilt: the capture is a blank image of the screen's size. A relative
		/// file name lands in persistentDataPath, as on the device.
		/// </summary>
		public static void CaptureScreenshot( string filename )
		{
			string path = Path.Combine( persistentDataPath, filename );
			File.WriteAllBytes( path, BlankPng( Screen.width, Screen.height ) );
			Console.WriteLine( "[device] screen captured to " + path );
		}

		static byte[] BlankPng( int width, int height )
		{
			var raw = new MemoryStream();
			using( var z = new ZLibStream( raw, CompressionLevel.Optimal, true ) ) {
				var row = new byte[ width * 3 + 1 ];
				for( int i = 0; i < height; i++ ) z.Write( row, 0, row.Length );
			}
			var png = new MemoryStream();
			png.Write( new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 } );
			var header = new MemoryStream();
			header.Write( BigEndian( width ) ); header.Write( BigEndian( height ) ); header.Write( new byte[] { 8, 2, 0, 0, 0 } );
			Chunk( png, "IHDR", header.ToArray() );
			Chunk( png, "IDAT", raw.ToArray() );
			Chunk( png, "IEND", new byte[ 0 ] );
			return png.ToArray();
		}

		static void Chunk( Stream s, string type, byte[] data )
		{
			byte[] body = new byte[ 4 + data.Length ];
			System.Text.Encoding.ASCII.GetBytes( type ).CopyTo( body, 0 );
			data.CopyTo( body, 4 );
			s.Write( BigEndian( data.Length ) );
			s.Write( body );
			uint crc = 0xFFFFFFFF;
			foreach( byte b in body ) {
				crc ^= b;
				for( int k = 0; k < 8; k++ ) crc = ( crc & 1 ) != 0 ? ( crc >> 1 ) ^ 0xEDB88320 : crc >> 1;
			}
			s.Write( BigEndian( (int)~crc ) );
		}

		static byte[] BigEndian( int v ) { return new byte[] { (byte)( v >> 24 ), (byte)( v >> 16 ), (byte)( v >> 8 ), (byte)v }; }
	}

	public enum ScreenOrientation { Portrait = 1, PortraitUpsideDown, LandscapeLeft, LandscapeRight, Landscape = LandscapeLeft }

	public static class Screen
	{
		public static int width { get; set; } = 1136;
		public static int height { get; set; } = 640;
		public static float dpi { get; set; } = 326f;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	/// <summary>
	/// Kept in a file in persistentDataPath; Save writes it, so saves outlive the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine( Application.persistentDataPath, "PlayerPrefs.json" ); } }

		static Dictionary<string, string> Values
		{
			get {
				if( values == null || loadedFrom != FilePath ) {
					loadedFrom = FilePath;
					values = File.Exists( loadedFrom )
						? JsonSerializer.Deserialize<Dictionary<string, string>>( File.ReadAllText( loadedFrom ) )
						: new Dictionary<string, string>();
				}
				return values;
			}
		}

		public static int GetInt( string key, int defaultValue = 0 )
		{
			return Values.TryGetValue( key, out string v ) && v.StartsWith( "i" ) ? int.Parse( v.Substring( 1 ) ) : defaultValue;
		}

		public static string GetString( string key, string defaultValue = "" )
		{
			return Values.TryGetValue( key, out string v ) && v.StartsWith( "s" ) ? v.Substring( 1 ) : defaultValue;
		}

		public static void SetInt( string key, int value ) { Values[ key ] = "i" + value; }
		public static void SetString( string key, string value ) { Values[ key ] = "s" + value; }
		public static void Save() { File.WriteAllText( FilePath, JsonSerializer.Serialize( Values ) ); }

		internal static void Forget() { values = null; }
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds( float seconds ) { this.seconds = seconds; }
	}

	/// <summary>
	/// A real HTTP GET. The standard http_proxy setting, read for each request, sends it through
	/// a proxy.
	/// </summary>
	public class WWW
	{
		readonly Task request;

		public WWW( string url ) { request = Fetch( url ); }

		public string text { get; private set; } = string.Empty;
		public string error { get; private set; }

		internal void Wait() { request.Wait(); }

		async Task Fetch( string url )
		{
			try {
				string proxy = Environment.GetEnvironmentVariable( "http_proxy" ) ?? Environment.GetEnvironmentVariable( "HTTP_PROXY" );
				var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty( proxy ) };
				if( handler.UseProxy ) handler.Proxy = new WebProxy( proxy );
				using( var client = new HttpClient( handler ) { Timeout = TimeSpan.FromSeconds( 20 ) } ) {
					HttpResponseMessage response = await client.GetAsync( url );
					text = await response.Content.ReadAsStringAsync();
					if( !response.IsSuccessStatusCode ) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch( Exception e ) {
				error = e.Message;
			}
		}
	}

	/// <summary>
	/// The sign-in and leaderboard service is not rebuilt: sign-in answers through its callback and
	/// each call prints what the player would see.
	/// </summary>
	public static class Social
	{
		class LocalUser : ILocalUser
		{
			public void Authenticate( Action<bool> callback )
			{
				Console.WriteLine( "[Social] signed in" );
				callback( true );
			}
		}

		class Leaderboard : ILeaderboard
		{
			public string id { get; set; }
		}

		public static ILocalUser localUser { get; } = new LocalUser();
		public static ILeaderboard CreateLeaderboard() { return new Leaderboard(); }
		public static void ShowLeaderboardUI() { Console.WriteLine( "[Social] leaderboard shown" ); }

		public static void ReportScore( long score, string board, Action<bool> callback )
		{
			Console.WriteLine( "[Social] score " + score + " reported to leaderboard \"" + board + "\"" );
			callback( true );
		}
	}

	public enum AudioRolloffMode { Logarithmic, Linear }

	/// <summary>
	/// A blank placeholder for the sound; only its name is kept.
	/// </summary>
	public class AudioClip : Object
	{
		public AudioClip( string name ) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public AudioRolloffMode rolloffMode;
		public float volume = 1f;

		public void Play() { PlayOneShot( clip, volume ); }
		public void PlayOneShot( AudioClip sound, float volumeScale = 1f )
		{
			if( sound != null ) Console.WriteLine( "[sound] " + sound.name );
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; Console.WriteLine( "[effect] " + name ); }
	}

	public class Renderer : Behaviour { }

	public class Texture2D : Object { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		void Authenticate( Action<bool> callback );
	}

	public interface ILeaderboard
	{
		string id { get; set; }
	}
}
