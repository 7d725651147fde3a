/*
 * Runs the whole asset bundle load as a state machine polled from Update. The version info loads
 * first, then each bundle key in turn, and each finished bundle is added to GameData's list before
 * the next one starts. When the keys run out, the server version info is written to local storage
 * as JSON. A communication error or storage error parks the state and remembers where it failed,
 * so StartRetry restarts either from the version info or from the current bundle index.
 */
using System;
using System.IO;
using UnityEngine;
using LitJson;

/**
 * アセットバンドル管理 (タイトルのMain Camera).
 * バージョン情報を読み, 大きい順に全バンドルを読み込んで GameData.assetBundleList に加える.
 * 変わっていないバンドルはローカルから, それ以外はサーバーから読んで保存する.
 */
public class AssetBundleManager : MonoBehaviour
{
	private const string VERSION_INFO_FILE_NAME	= "versions.json";

	private enum STATE
	{
		NONE,
		VERSION_INFO,	// バージョン情報ロード中
		BIN,			// バンドルロード中
		WAIT_RETRY,		// 通信エラー, リトライ待ち
		STORAGE_ERROR,	// 保存エラー, リトライ待ち
		END,
	}

	private STATE							m_eState		= STATE.NONE;
	private STATE							m_eRetryState	= STATE.NONE;
	private AssetBundleLoaderVersionInfo	m_VersionLoader	= new AssetBundleLoaderVersionInfo();
	private AssetBundleLoaderBin			m_BinLoader		= new AssetBundleLoaderBin();
	private int								m_nBinIndex;
	private bool							m_bIsLoadServer;

	/**
	 * ロード開始.
	 */
	public void LoadStart() {
		m_VersionLoader.Initialize( VERSION_INFO_FILE_NAME );
		m_VersionLoader.LoadStart();
		m_eState	= STATE.VERSION_INFO;
	}

	private void Update() {
		switch ( m_eState ) {
		case STATE.VERSION_INFO:
			prvCheckState( m_VersionLoader.Update() );
			// END from the version loader is reused to move on: prvStartBin overwrites it with
			// BIN, or with END again when there are no keys.
			if ( STATE.END == m_eState ) {
				m_nBinIndex	= 0;
				prvStartBin();
			}
			break;
		case STATE.BIN:
			prvCheckState( m_BinLoader.Update() );
			if ( STATE.END == m_eState ) {
				GameData.getInstance().assetBundleList.Add( m_BinLoader.GetAssetBundle() );
				m_BinLoader.Destroy( false );
				m_nBinIndex++;
				prvStartBin();
			}
			break;
		}
	}

	// ロード結果を状態に反映する. ロード中はそのまま.
	private void prvCheckState( AssetBundleLoader_Base.ENUM_LOAD_STATE i_eLoadState ) {
		switch ( i_eLoadState ) {
		case AssetBundleLoader_Base.ENUM_LOAD_STATE.ENUM_LS_END:
			m_eState	= STATE.END;
			break;
		case AssetBundleLoader_Base.ENUM_LOAD_STATE.ENUM_LS_ERROR:
			m_eRetryState	= m_eState;
			m_eState		= STATE.WAIT_RETRY;
			// エラーはサーバーからのロードでしか起きないのでダウンロード表示にする
			m_bIsLoadServer	= true;
			break;
		case AssetBundleLoader_Base.ENUM_LOAD_STATE.ENUM_LS_ERROR_SAVE_STORAGE:
			m_eRetryState	= m_eState;
			m_eState		= STATE.STORAGE_ERROR;
			break;
		}
	}

	// 次のバンドルのロードを始める. 全部終わったらサーバーのバージョン情報をローカルに保存.
	private void prvStartBin() {
		string	key	= m_VersionLoader.GetServerVerInfoKey( m_nBinIndex );
		// A null key ends the bundle loop.
		if ( null == key ) {
			try {
				File.WriteAllText( GameData.stfGetAssetBundleLocalStoragePath( true ) + VERSION_INFO_FILE_NAME, JsonMapper.ToJson( m_VersionLoader.GetServerVersionInfo() ) );
				m_eState	= STATE.END;
			} catch ( Exception ) {
				// Retrying from BIN re-enters prvStartBin at the same index, which again finds no
				// key and retries the write.
				m_eRetryState	= STATE.BIN;
				m_eState		= STATE.STORAGE_ERROR;
			}
			return;
		}
		m_BinLoader.Initialize( key, m_VersionLoader.GetLocalVersionInfo(), m_VersionLoader.GetServerVersionInfo() );
		m_BinLoader.LoadStart();
		if ( m_BinLoader.IsLoadServer() ) {
			m_bIsLoadServer	= true;
		}
		m_eState	= STATE.BIN;
	}

	/**
	 * エラーになったところからやり直す.
	 */
	public void StartRetry() {
		if ( STATE.VERSION_INFO == m_eRetryState ) {
			LoadStart();
		} else {
			prvStartBin();
		}
	}

	public bool IsEnd() { return STATE.END == m_eState; }
	public bool IsWaitRetry() { return STATE.WAIT_RETRY == m_eState; }
	public bool IsStorageError() { return STATE.STORAGE_ERROR == m_eState; }
	public bool IsLoadServer() { return m_bIsLoadServer; }

	/**
	 * 進捗 (0-1): 読み終えたバンドル数と読み込み中のバンドルの進捗から.
	 */
	public float GetProgress() {
		int	nBinNum	= m_VersionLoader.GetServerVerInfoKeyLength();
		if ( 0 >= nBinNum ) {
			return	0f;
		}
		// Example: 4 bundles, 2 done and the third at 0.5 gives (2 + 0.5) / 4 = 0.625; Min keeps
		// the result at most 1.
		return	Math.Min( 1f, ( m_nBinIndex + m_BinLoader.GetProgress() ) / nBinNum );
	}
}
