// Stand-in for the i-mobile ad SDK's Unity plugin: each view it shows gets a new id and prints a
// line when it is shown or hidden.
using System;
using System.Collections.Generic;

public class IMobileIconParams
{
	public int iconNumber;
	public bool iconTitleEnable;
}

public static class IMobileSdkAdsUnityPlugin
{
	public enum ImobileSdkAdsAdOrientation { IMOBILESDK_ADS_ADORIENTATION_ORIENTATIONAUTO }
	public enum AdType { IMOBILESDK_ADS_TYPE_BANNER, IMOBILESDK_ADS_TYPE_ICON, IMOBILESDK_ADS_TYPE_RECTANGLE }
	public enum AdAlignPosition { IMOBILESDK_ADS_ALIGNPOSITION_LEFT, IMOBILESDK_ADS_ALIGNPOSITION_CENTER, IMOBILESDK_ADS_ALIGNPOSITION_RIGHT }
	public enum AdValignPosition { IMOBILESDK_ADS_VALIGNPOSITION_TOP, IMOBILESDK_ADS_VALIGNPOSITION_BOTTOM }

	static readonly Dictionary<int, string> spots = new Dictionary<int, string>();
	static readonly HashSet<int> visible = new HashSet<int>();

	public static void setAdOrientation( ImobileSdkAdsAdOrientation orientation ) { }
	public static void registerFullScreen( string publisherId, string mediaId, string spotId ) { }
	public static void registerInline( string publisherId, string mediaId, string spotId ) { }
	public static void start( string spotId ) { }

	public static void show( string spotId ) { Console.WriteLine( "[i-mobile] full-screen ad " + spotId + " shown" ); }

	public static int show( string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, IMobileIconParams iconParams = null )
	{
		int id = spots.Count + 1;
		spots[ id ] = spotId;
		setVisibility( id, true );
		return id;
	}

	public static void setVisibility( int adViewId, bool isVisible )
	{
		if( !spots.ContainsKey( adViewId ) || visible.Contains( adViewId ) == isVisible ) return;
		if( isVisible ) visible.Add( adViewId ); else visible.Remove( adViewId );
		Console.WriteLine( "[i-mobile] ad " + spots[ adViewId ] + ( isVisible ? " shown" : " hidden" ) );
	}
}
