/*
 * Loads the version info JSON, whose entries map bundle file names to comma-separated strings, and
 * parses it into either the local or the server AssetBundleVersionInfo depending on which update
 * path runs. Both update paths read the finished WWW bytes through getInfoJson and deserialize
 * them with LitJson, returning NONE while the request is pending. After a server load the key list
 * is rebuilt and sorted by each value's size field. Callers then walk it with
 * GetServerVerInfoKeyLength and GetServerVerInfoKey. Initialize clears all earlier results before
 * setting up the request.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public sealed class AssetBundleLoaderVersionInfo : AssetBundleLoader_Base
{
	private AssetBundleVersionInfo	m_LocalVersionInfo;		// ローカルバージョン情報
	private AssetBundleVersionInfo	m_ServerVersionInfo;	// サーバーバージョン情報
	private string[]				m_ServerVerInfoKeys;	// サーバー情報のキー


	/// <summary>
	/// Pairs a key with the integer parsed from the second comma field of its value, so that the
	/// keys can be sorted by that number.
	/// </summary>
	private struct ST_KeySortParam
	{
		public string	m_Key;		// キー
		public int		m_Size;		// サイズ

		public ST_KeySortParam( string i_Key, int i_Size )
		{
			m_Key	= i_Key;
			m_Size	= i_Size;
		}
	}


	/**
	 * コンストラクタ.
	 */
	public AssetBundleLoaderVersionInfo() : base ( ENUM_CLASS_TYPE.ENUM_CT_VERSION_INFO ) {}

	private string[] prvCreateKeys( AssetBundleVersionInfo i_Info )
	{
		Dictionary<string, string>	dic	= i_Info.m_dicInfo;

		// キー列挙.
		string[]	keys	= new string[dic.Count];
		dic.Keys.CopyTo( keys, 0 );

		List<ST_KeySortParam>	list	= new List<ST_KeySortParam>();
		int			num		= keys.Length;
		int			cu1		= 0;
		string		Key;
		string		Value;
		string[]	temp;
		int			size;

		cu1	= 0;
		for ( ; cu1 < num; cu1++ ) {
			// キーからバリューを取得.
			Key		= keys[cu1];
			Value	= dic[Key];

			// サイズを取得.

			// ','で分解.
			temp	= Value.Split( new char[1] { ',' } );
			// Only the second field is read. A value without a comma gets size 0 and sorts after
			// every positive size. A non-numeric field makes int.Parse throw, which the server
			// update catches and reports as an error.
			if ( ( null != temp ) && ( 2 <= temp.Length ) ) {
				// file size取得.
				size	= int.Parse( temp[1] );
			} else {
				size	= 0;
			}

			list.Add( new ST_KeySortParam( Key, size ) );
		}

		// 指定した順番でソート.
		list.Sort( prvComparison );

		cu1	= 0;
		for ( ; cu1 < num; cu1++ ) {
			keys[cu1]	= list[cu1].m_Key;
		}

		return	keys;
	}

	// ファイルサイズが大きい順でソートする.
	private int prvComparison( ST_KeySortParam i_A, ST_KeySortParam i_B )
	{
		int	cmp	= 0;

		// まずはサイズで比較してみる
		int	sizeA	= i_A.m_Size;
		int	sizeB	= i_B.m_Size;
		// The order is descending by size, then descending by ordinal key. For a=100, b=300 and
		// c=100 the result is b, c, a.
		if ( sizeA < sizeB ) {
			cmp	= 1;
		} else if ( sizeA > sizeB ) {
			cmp	= -1;
		} else {
			// 文字列を比較
			int	sort	= string.CompareOrdinal( i_A.m_Key, i_B.m_Key );
			if ( 0 > sort ) {
				cmp	= 1;
			} else if ( 0 < sort ) {
				cmp	= -1;
			}
		}

		return	cmp;
	}

	/**
	 * @brief サーバーからロードするかどうかを取得する.
	 * @return サーバーからロードするかどうか.
	 */
	protected override sealed bool prtIsLoadServer() {
		// ローカルデータが無いので確認はスルー
		return	false;
	}

	/**
	 * ローカルロードを更新する.
	 */
	protected override sealed ENUM_LOAD_STATE prtUpdateLoadLocalFile() {
		ENUM_LOAD_STATE	eState	= ENUM_LOAD_STATE.ENUM_LS_NONE;

		WWW	www	= prtGetWWW();

		if ( !www.isDone ) {
			// なにもしない
		} else if ( null != www.error ) {	// エラー発生
			prtDisposeWWW();
			eState	= ENUM_LOAD_STATE.ENUM_LS_ERROR;
		} else {
			// getInfoJson returns null when writing or reading the temporary file fails, and that
			// is reported as an error here.
			string json = getInfoJson(www);
			if (json == null)
			{
				eState = ENUM_LOAD_STATE.ENUM_LS_ERROR;
			}
			else
			{
				try
				{
					// Trim removes surrounding whitespace before parsing. Any parse exception
					// leaves the local info null and reports an error.
					m_LocalVersionInfo = JsonMapper.ToObject<AssetBundleVersionInfo>(json.Trim());

					eState = ENUM_LOAD_STATE.ENUM_LS_END;
				}
				catch (Exception)
				{
					m_LocalVersionInfo = null;
					eState = ENUM_LOAD_STATE.ENUM_LS_ERROR;
				}
				
				prtDisposeWWW();
			}
		}

		return	eState;
	}

	/**
	 * サーバーロードを更新する.
	 */
	protected override sealed ENUM_LOAD_STATE prtUpdateLoadServerFile() {
		ENUM_LOAD_STATE	eState	= ENUM_LOAD_STATE.ENUM_LS_NONE;

		WWW	www	= prtGetWWW();

		if ( !www.isDone ) {
			// なにもしない
		} else if ( null != www.error ) {	// エラー発生
			prtDisposeWWW();
			eState	= ENUM_LOAD_STATE.ENUM_LS_ERROR;
		} else {
			string json = getInfoJson(www);
			if (json == null)
			{
				prtDisposeWWW();
				eState = ENUM_LOAD_STATE.ENUM_LS_ERROR_SAVE_STORAGE;
			}
			else
			{
				try
				{
					bool bIsSaveSucceeded = true;

					if (bIsSaveSucceeded)
					{
						m_ServerVersionInfo = JsonMapper.ToObject<AssetBundleVersionInfo>(json.Trim());

						// キー作成.
						m_ServerVerInfoKeys = prvCreateKeys(m_ServerVersionInfo);

						eState = ENUM_LOAD_STATE.ENUM_LS_END;
					}
					else
					{
						eState = ENUM_LOAD_STATE.ENUM_LS_ERROR_SAVE_STORAGE;
					}
				}
				catch (Exception)
				{
					m_ServerVersionInfo = null;
					eState = ENUM_LOAD_STATE.ENUM_LS_ERROR;
				}
				
				prtDisposeWWW();
			}
		}

		return	eState;
	}

	private string getInfoJson(WWW www)
	{
		string json = string.Empty;

		try
		{
			// The bytes pass through a fixed file in the temporary cache directory so that
			// File.ReadAllText decodes them, including detecting a byte order mark. The file is
			// deleted afterwards, and any exception along the way returns null.
			string json_filepath = Application.temporaryCachePath + "/tmp.info";
			File.WriteAllBytes(json_filepath, www.bytes);
			json = File.ReadAllText(json_filepath);
			File.Delete(json_filepath);
		}
		catch (System.Exception)
		{
			json = null;
		}

		return json;
	}

	/**
	 * 初期化.
	 * @param i_VerInfoFilename    バージョン情報ファイル名称.
	 */
	public void Initialize( string i_VerInfoFileName ) {
		// 終了.
		Destroy( true );

		// サーバーファイルのURLを構築する.
		prtInitialize( i_VerInfoFileName );
	}

	/**
	 * 終了.
	 */
	public override sealed void Destroy( bool i_bUnloadAsset ) {
		// 継承先を先に処理する

		// サーバーから取得したバージョン情報を削除
		m_ServerVersionInfo	= null;
		// Results are cleared before the base teardown, and Initialize relies on this to start
		// from an empty state.
		m_LocalVersionInfo	= null;

		// キー削除
		m_ServerVerInfoKeys	= null;

		// こっちを呼んだので継承元は呼ばなくていい
		base.Destroy ( i_bUnloadAsset );
	}

	/**
	 * ローカルファイルのバージョン情報を取得する.
	 * @return バージョン情報.
	 */
	public AssetBundleVersionInfo	GetLocalVersionInfo() { return m_LocalVersionInfo; }

	/**
	 * サーバーファイルのバージョン情報を取得する.
	 * @return バージョン情報.
	 */
	public AssetBundleVersionInfo	GetServerVersionInfo() { return m_ServerVersionInfo; }

	/**
	 * キーを取得.
	 * キーの格納はサイズの大きい順となっている.
	 * インデックスを指定してキーを取得できる.
	 * @param	i_Index		インデックス.
	 * @return	キー.
	 */
	public string GetServerVerInfoKey( int i_Index ) {
		string key = null;

		// Returns null when no server load has produced keys or when the index is at or past the
		// key count.
		if ( ( null != m_ServerVerInfoKeys ) && ( i_Index < m_ServerVerInfoKeys.Length ) ) {
			key = m_ServerVerInfoKeys[i_Index];
		}

		return	key;
	}

	/**
	 * キー件数を取得.
	 * @return	件数.
	 */
	public int GetServerVerInfoKeyLength() {
		int length = 0;

		if ( null != m_ServerVerInfoKeys ) {
			length	= m_ServerVerInfoKeys.Length;
		}

		return	length;
	}
}
