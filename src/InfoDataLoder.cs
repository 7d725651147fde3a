/*
 * Fetches info.json from the server and maps it to a key and URL. After startLoadInfo, callers
 * poll isLoded and then read the info, which is null if the request or parsing failed.
 */
using System;
using UnityEngine;
using LitJson;

/**
 * お知らせ情報 (info.json) をサーバーから読み込む (タイトルのMain Camera).
 * 読めても読めなくてもロード済みになる. 読めなかったときの情報は null.
 */
public class InfoDataLoder : MonoBehaviour
{
	/**
	 * お知らせ情報.
	 */
	public class StructInfo
	{
		public string	key;	// 新しいお知らせかどうかの判定キー
		public string	url;	// お知らせページのURL
	}

	private WWW			m_WWW;
	private bool		m_bLoded;
	private StructInfo	m_Info;

	/**
	 * ロード開始.
	 */
	public void startLoadInfo() {
		m_bLoded	= false;
		m_Info		= null;
		m_WWW		= new WWW( GameData.stfGetServerUrl() + "info.json" );
	}

	private void Update() {
		if ( ( null == m_WWW ) || !m_WWW.isDone ) {
			return;
		}
		// A network error skips parsing and parse errors are caught, so each started load ends
		// with m_bLoded set.
		if ( null == m_WWW.error ) {
			try {
				m_Info	= JsonMapper.ToObject<StructInfo>( m_WWW.text.Trim() );
			} catch ( Exception ) {
				m_Info	= null;
			}
		}
		m_WWW.Dispose();
		m_WWW		= null;
		m_bLoded	= true;
	}

	public bool isLoded() { return m_bLoded; }
	public StructInfo getLodedInfoData() { return m_Info; }
}
