using System.Collections.Generic;

/**
 * アセットバンドルのバージョン情報 (LitJsonで読み書き).
 * キー: バンドルファイル名, 値: "バージョン,サイズ".
 */
public class AssetBundleVersionInfo
{
	public Dictionary<string, string>	m_dicInfo;
}
