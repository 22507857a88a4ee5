using UnityEngine;

/// <summary>
/// The save store, kept in PlayerPrefs. An absent key reads as 0 or an empty string.
/// </summary>
public static class ZDatabase
{
	public static void Write( string sKey, int iValue )
	{
		PlayerPrefs.SetInt( sKey, iValue );
		PlayerPrefs.Save();
	}

	public static void Write( string sKey, string sValue )
	{
		PlayerPrefs.SetString( sKey, sValue );
		PlayerPrefs.Save();
	}

	public static int ReadInt( string sKey )
	{
		return PlayerPrefs.GetInt( sKey, 0 );
	}

	public static string ReadString( string sKey )
	{
		return PlayerPrefs.GetString( sKey, string.Empty );
	}
}
