// Stand-in for the Applipromotion ad-wall plugin: showing the wall prints a line with its settings.
using System;
using System.Collections.Generic;
using System.Linq;

public class APUnityPluginSetting
{
	public const string iOSAppkey = "iOSAppkey";
	public const string AndroidAppKey = "AndroidAppKey";
	public const string onStatusArea = "onStatusArea";
	public const string orientation = "orientation";
	public const string isClose = "isClose";

	internal readonly Dictionary<string, object> values = new Dictionary<string, object>();

	public void setParam( string key, object value ) { values[ key ] = value; }
}

public static class APUnityPlugin
{
	public static void show( APUnityPluginSetting setting )
	{
		Console.WriteLine( "[Applipromotion] ad wall shown (" + string.Join( ", ", setting.values.Select( v => v.Key + "=" + v.Value ) ) + ")" );
	}
}
