/*
 * Holds a wallpaper's number, the file name used to save it on Android, and the URL it is
 * downloaded from.
 */
using UnityEngine;


public class StructWallData
{
	// 壁紙の番号
	private int m_key;
	// android 壁紙の名前
	private string m_andSaveFileName;
	// web 壁紙の名前
	private string m_fileUrl;
	
	/// <summary>
	/// Builds both names at construction. The file name pads the key to two digits: 3 gives
	/// "wallpaper_03.png" and 123 gives "wallpaper_123.png". The URL joins GameData's wall base URL
	/// with the Android wallpaper name for the key.
	/// </summary>
	public StructWallData(int key)
	{
		// 壁紙の番号
		m_key = key;
		// 壁紙の名前
		m_andSaveFileName = string.Format("wallpaper_{0:00}.png",key);
		
		// 壁紙のUrlパス
		string fileName = string.Empty;
		fileName = GameData.createWallpaperName(GameData.ENUM_WALLPAPER_PLATFORM.EWP_ANDROID, key);
		// パスの作成
		m_fileUrl = GameData.getLoadWallUrl() + fileName;
		
		DebugUtil.debugLog(">>>>>>>>>> load path ; " + m_fileUrl + " ; " + key,
		                   DebugUtil.ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX);
	}

	// 壁紙の番号
	public int key
	{
		get
		{
			return m_key; 
		}			
	}

	// アンドロイド 保存時の名前
	public string androidSaveFileName
	{
		get
		{
			return m_andSaveFileName;
		}			
	}

	// url 
	public string fileUrl
	{
		get
		{
			return m_fileUrl;
		}			
	}

}
