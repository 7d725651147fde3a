/*
 * Keeps the notice key and page path in PlayerPrefs. Each save writes to disk at once, and each
 * getter returns an empty string until something has been saved.
 */
using UnityEngine;

/**
 * お知らせのキーとURLの保存 (PlayerPrefs).
 */
public class InfoDataIO
{
	private const string KEY_INFO_KEY	= "WebviewInfoKey";
	private const string KEY_INFO_PATH	= "WebviewInfoPath";

	public static string getWebviewInfoKey() { return PlayerPrefs.GetString( KEY_INFO_KEY, string.Empty ); }
	public static string getWebviewInfoPath() { return PlayerPrefs.GetString( KEY_INFO_PATH, string.Empty ); }

	public static void saveInfoKey( string i_Key ) {
		PlayerPrefs.SetString( KEY_INFO_KEY, i_Key );
		PlayerPrefs.Save();
	}

	public static void saveInfoPath( string i_Path ) {
		PlayerPrefs.SetString( KEY_INFO_PATH, i_Path );
		PlayerPrefs.Save();
	}
}
