/*
 * Loads one asset bundle either from local storage or from the server, choosing by comparing the
 * version strings stored under its file name in the local and server version info. Initialize must
 * run first: it clears any earlier state and stores both version info references, which
 * prtIsLoadServer reads. The two update methods poll the WWW request from prtGetWWW. Each returns
 * NONE while the request is pending, and otherwise disposes the request and reports END or an
 * error. A bundle fetched from the server is written to local storage, so a later check can take
 * the local path.
 */
using System.IO;
using UnityEngine;

/**
 * アセットバンドルバイナリファイルロード.
 */
public sealed class AssetBundleLoaderBin : AssetBundleLoader_Base
{
	// 参照元のデータ情報
	private AssetBundleVersionInfo	m_ref_LocalVerInfo;		// ローカルバージョン情報
	private AssetBundleVersionInfo	m_ref_ServerVerInfo;	// サーバーバージョン情報

	private AssetBundle		m_AssetBundle;

	/**
	 * コンストラクタ.
	 */
	public AssetBundleLoaderBin() : base( ENUM_CLASS_TYPE.ENUM_CT_BIN ) {}

	/**
	 * @brief サーバーからロードするかどうかを取得する.
	 * @return サーバーからロードするかどうか.
	 */
	protected override sealed bool prtIsLoadServer() {
		// ローカルにファイルがあれば判定してみる
		bool	bIsLoadServer = true;

		string	StoragePath		= GameData.stfGetAssetBundleLocalStoragePath( true );
		string	BundleFileName	= prtGetFileName();

		string	path	= StoragePath + BundleFileName;
		// ローカルにファイルがあるかどうか
		if ( File.Exists( path ) ) {
			// あるのでファイル名があっているか調べてみる
			if ( ( null != m_ref_LocalVerInfo ) && ( null != m_ref_LocalVerInfo.m_dicInfo ) ) {
				// The result is false only when the file exists on disk, the local info has an
				// entry for its name, and that entry's string equals the server's. For example,
				// "abc" against "abc" loads locally, while "abc" against "abd" goes to the server.
				if ( m_ref_LocalVerInfo.m_dicInfo.ContainsKey( BundleFileName ) ) {
					// ファイルがある
					// バージョンが同じかどうか調べる

					// サーバーの
					string	server	= m_ref_ServerVerInfo.m_dicInfo[ BundleFileName ];
					// ローカルの
					string	local	= m_ref_LocalVerInfo.m_dicInfo[ BundleFileName ];

					// 同じなら
					if ( server == local ) {
						// ロードしない
						bIsLoadServer = false;
					}
				}
			}
		}

		return	bIsLoadServer;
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
			m_AssetBundle	= www.assetBundle;
			if ( ( null != m_AssetBundle ) ) {
				// 進捗は100%
				prtSetProgress( 1f );
				eState	= ENUM_LOAD_STATE.ENUM_LS_END;
			} else {
				// 読み込みデータが無いのでエラー
				eState	= ENUM_LOAD_STATE.ENUM_LS_ERROR;
			}

			prtDisposeWWW();
		}

		return	eState;
	}

	/**
	 * サーバーロードを更新する.
	 */
	protected override sealed ENUM_LOAD_STATE prtUpdateLoadServerFile() {
		ENUM_LOAD_STATE	eState	= ENUM_LOAD_STATE.ENUM_LS_NONE;

		WWW	www	= prtGetWWW();
		// 進捗を通知
		prtSetProgress( www.progress );

		if ( !www.isDone ) {
			// なにもしない
		} else if ( null != www.error ) {	// エラー発生
			prtDisposeWWW();
			eState	= ENUM_LOAD_STATE.ENUM_LS_ERROR;
		} else {
			m_AssetBundle	= www.assetBundle;
			if ( null != m_AssetBundle ) {
				bool	bIsSaveSucceeded	= false;
				// ロードしたら保存
				bIsSaveSucceeded	= SaveAssetBundle.saveAssetBundle( www, GameData.stfGetAssetBundleLocalStoragePath( true ), prtGetFileName() );

				if( bIsSaveSucceeded ) {
					// 進捗は100%
					prtSetProgress( 1f );
					eState	= ENUM_LOAD_STATE.ENUM_LS_END;
				} else {
					// 保存処理に失敗したので解放してエラー
					// データの保存に失敗
					m_AssetBundle.Unload( true );
					m_AssetBundle	= null;
					eState	= ENUM_LOAD_STATE.ENUM_LS_ERROR_SAVE_STORAGE;
				}

			} else {
				// アセットバンドルとしてのデータの読み込みができない
				DebugUtil.debugLog( "!!!!!! アセットバンドルとしてデータが壊れている", DebugUtil.ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX );
				eState	= ENUM_LOAD_STATE.ENUM_LS_ERROR;
			}

			prtDisposeWWW();
		}

		return	eState;
	}

	/**
	 * 初期化.
	 * @param i_BundleFileName   バンドルファイル名称.
	 * @param i_LocalVerInfo     既存のバージョン情報.
	 * @param i_ServerVerInfo    サーバーバージョン情報.
	 */
	public void Initialize( string i_BundleFileName, AssetBundleVersionInfo i_LocalVerInfo, AssetBundleVersionInfo i_ServerVerInfo ) {
		// 終了.
		Destroy( true );

		// サーバーファイルのURLを構築する.
		prtInitialize( i_BundleFileName );

		// 参照するデータを設定
		m_ref_LocalVerInfo	= i_LocalVerInfo;
		// These are set after Destroy and prtInitialize because Destroy nulls both references.
		m_ref_ServerVerInfo	= i_ServerVerInfo;
	}

	/**
	 * 終了.
	 */
	public override sealed void Destroy( bool i_bUnloadAsset ) {
		// With false the bundle stays loaded but the reference is still dropped, so a caller that
		// wants to keep it must take it through GetAssetBundle first.
		if ( ( true == i_bUnloadAsset ) && ( null != m_AssetBundle ) ) {
			m_AssetBundle.Unload( true );
		}
		m_AssetBundle	= null;

		m_ref_LocalVerInfo	= null;
		m_ref_ServerVerInfo	= null;

		// こっちを呼んだので継承元は呼ばなくていい
		base.Destroy ( i_bUnloadAsset );
	}

	/**
	 * アセットバンドルを取得する.
	 * @return アセットバンドル.
	 */
	public AssetBundle		GetAssetBundle() { return m_AssetBundle; }
}
