using System;
using System.IO;
using UnityEngine;

/**
 * ダウンロードしたアセットバンドルをローカルに保存する.
 */
public class SaveAssetBundle
{
	/**
	 * 保存する.
	 * @param i_WWW        ロード済みのWWW.
	 * @param i_Directory  保存先フォルダ (区切り文字で終わる).
	 * @param i_FileName   ファイル名.
	 * @return 保存できたかどうか.
	 */
	public static bool saveAssetBundle( WWW i_WWW, string i_Directory, string i_FileName ) {
		try {
			Directory.CreateDirectory( i_Directory );
			File.WriteAllBytes( i_Directory + i_FileName, i_WWW.bytes );
		} catch ( Exception ) {
			// 容量不足・書き込み不可
			return	false;
		}
		return	true;
	}
}
