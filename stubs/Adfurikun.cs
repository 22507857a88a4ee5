// Stand-in for the Adfurikun ad SDK: custom-size ads kept in the order they are added, each show
// or hide printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdfurikunBannerAd
{
	public enum AndroidTransition { BOTTOM_SLIDE, ZOOM_IN }
}

public class AdfurikunUtility : MonoBehaviour
{
	readonly List<string> appIds = new List<string>();
	readonly HashSet<int> shown = new HashSet<int>();

	public void addCustomSizeAd( string appId, float x, float y, float width, float height, AdfurikunBannerAd.AndroidTransition transition, bool isTest )
	{
		appIds.Add( appId + " " + width + "x" + height + " at " + x + "," + y );
	}

	public void showCustomSizeAd( int index )
	{
		if( index < appIds.Count && shown.Add( index ) ) Console.WriteLine( "[Adfurikun] ad " + index + " (" + appIds[ index ] + ") shown" );
	}

	public void hideCustomSizeAd( int index )
	{
		if( shown.Remove( index ) ) Console.WriteLine( "[Adfurikun] ad " + index + " hidden" );
	}
}
