// Stand-in for the AdMob plugin (GoogleMobileAd): banners report themselves loaded on a later
// frame, as after a real request; interstitials load, show and call their listeners. Each show or
// hide prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER, MEDIUM_RECTANGLE }

public class GoogleMobileAdBanner
{
	readonly GADBannerSize size;
	bool isShown;

	internal GoogleMobileAdBanner( int id, GADBannerSize size )
	{
		this.id = id;
		this.size = size;
	}

	public int id { get; }
	public bool IsLoaded { get; internal set; }
	public bool ShowOnLoad = true;
	public Action<GoogleMobileAdBanner> OnLoadedAction = delegate { };

	public void Show()
	{
		if( isShown ) return;
		isShown = true;
		Console.WriteLine( "[AdMob] banner " + id + " " + size + " shown" );
	}

	public void Hide()
	{
		if( !isShown ) return;
		isShown = false;
		Console.WriteLine( "[AdMob] banner " + id + " " + size + " hidden" );
	}
}

public static class GoogleMobileAd
{
	static readonly Dictionary<string, Action> listeners = new Dictionary<string, Action>();
	static int bannerCount;

	static GoogleMobileAd() { Engine.resetting += listeners.Clear; }

	public static void Init() { }
	public static void AddKeyword( string keyword ) { }

	public static void addEventListener( string eventName, Action handler )
	{
		listeners.TryGetValue( eventName, out Action current );
		listeners[ eventName ] = current + handler;
	}

	public static GoogleMobileAdBanner CreateAdBanner( TextAnchor anchor, GADBannerSize size )
	{
		var banner = new GoogleMobileAdBanner( ++bannerCount, size );
		Engine.Later( () => {
			banner.IsLoaded = true;
			banner.OnLoadedAction( banner );
			if( banner.ShowOnLoad ) banner.Show();
		} );
		return banner;
	}

	public static void LoadInterstitialAd() { Engine.Later( () => Dispatch( "on_interstitial_ad_loaded" ) ); }

	public static void ShowInterstitialAd()
	{
		Console.WriteLine( "[AdMob] interstitial shown" );
		Dispatch( "on_interstitial_ad_opened" );
	}

	static void Dispatch( string eventName )
	{
		if( listeners.TryGetValue( eventName, out Action handler ) ) handler();
	}
}
