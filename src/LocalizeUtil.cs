using UnityEngine;

/// <summary>
/// Picks the language folder of strings and localized resources.
/// </summary>
public static class LocalizeUtil
{
	// 日本語なら "ja"、それ以外は "en"
	public static string localizeSelectString()
	{
		if(Application.systemLanguage == SystemLanguage.Japanese)
		{
			return "ja";
		}
		return "en";
	}

	// 言語フォルダの下のリソースパス（"common/common" → "ja/common/common"）
	public static string localizeApp(string path)
	{
		return localizeSelectString() + "/" + path;
	}
}
