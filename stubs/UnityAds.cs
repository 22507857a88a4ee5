// Stand-in for Unity Ads (UnityEngine.Advertisements): zones are ready once initialised; a shown
// video prints a line and reports that it was watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool isInitialized;

		static Advertisement() { Engine.resetting += () => isInitialized = false; }

		public static bool isSupported { get { return true; } }
		public static bool allowPrecache { get; set; }

		public static void Initialize( string appId, bool testMode = false ) { isInitialized = true; }

		public static bool isReady( string zoneId = null ) { return isInitialized; }

		public static void Show( string zoneId = null, ShowOptions options = null )
		{
			Console.WriteLine( "[Unity Ads] video " + zoneId + " shown" );
			options?.resultCallback?.Invoke( ShowResult.Finished );
		}
	}
}
