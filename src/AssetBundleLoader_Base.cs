/*
 * Base of the asset bundle loaders. LoadStart asks the subclass whether to read from the server or
 * from the local storage folder, then starts a WWW request. Update hands each frame to the
 * subclass's local or server check. A version-info loader reads the local file first and, once
 * that read ends or fails, switches to the server URL, so its local read never finishes the load
 * by itself. prtInitialize must run before LoadStart so the file name and server URL are set.
 */
using UnityEngine;

/**
 * アセットバンドルロードの基底.
 * ローカルかサーバーのファイルをWWWで読み込む. 派生クラスが毎フレームの結果を判定する.
 */
public abstract class AssetBundleLoader_Base
{
	public enum ENUM_CLASS_TYPE
	{
		ENUM_CT_BIN,			// バンドル
		ENUM_CT_VERSION_INFO,	// バージョン情報 (ローカルとサーバーの両方を読む)
	}

	public enum ENUM_LOAD_STATE
	{
		ENUM_LS_NONE,				// ロード中
		ENUM_LS_END,				// 終了
		ENUM_LS_ERROR,				// 通信・読み込みエラー
		ENUM_LS_ERROR_SAVE_STORAGE,	// 保存エラー
	}

	private ENUM_CLASS_TYPE		m_eClassType;
	private string				m_FileName;
	private string				m_ServerUrl;
	private WWW					m_WWW;
	private float				m_fProgress;
	private bool				m_bLoadServer;

	/**
	 * コンストラクタ.
	 */
	protected AssetBundleLoader_Base( ENUM_CLASS_TYPE i_eClassType ) {
		m_eClassType	= i_eClassType;
	}

	protected abstract bool prtIsLoadServer();
	protected abstract ENUM_LOAD_STATE prtUpdateLoadLocalFile();
	protected abstract ENUM_LOAD_STATE prtUpdateLoadServerFile();

	/**
	 * サーバーファイルのURLを構築する. アドレスは設定 settings/server から.
	 */
	protected void prtInitialize( string i_FileName ) {
		m_FileName	= i_FileName;
		// Example: a file name "a.bin" gives the settings/server address followed by
		// "assetbundle/a.bin".
		m_ServerUrl	= GameData.stfGetServerUrl() + "assetbundle/" + i_FileName;
	}

	protected string	prtGetFileName() { return m_FileName; }
	protected WWW		prtGetWWW() { return m_WWW; }
	protected void		prtSetProgress( float i_fProgress ) { m_fProgress = i_fProgress; }

	protected void prtDisposeWWW() {
		if ( null != m_WWW ) {
			m_WWW.Dispose();
			m_WWW	= null;
		}
	}

	/**
	 * ロード開始. ローカルかサーバーかは派生クラスが決める.
	 */
	public void LoadStart() {
		// Disposing first lets a retry restart without leaving the previous request open.
		prtDisposeWWW();
		m_fProgress		= 0f;
		m_bLoadServer	= prtIsLoadServer();
		prvStartWWW();
	}

	private void prvStartWWW() {
		if ( m_bLoadServer ) {
			m_WWW	= new WWW( m_ServerUrl );
		} else {
			m_WWW	= new WWW( "file://" + GameData.stfGetAssetBundleLocalStoragePath( true ) + m_FileName );
		}
	}

	/**
	 * 毎フレーム更新. ENUM_LS_NONE の間はロード中.
	 */
	public ENUM_LOAD_STATE Update() {
		if ( m_bLoadServer ) {
			return	prtUpdateLoadServerFile();
		}

		ENUM_LOAD_STATE	eState	= prtUpdateLoadLocalFile();
		// バージョン情報はローカル(無くてもよい)の次にサーバーを読む
		if ( ( ENUM_LOAD_STATE.ENUM_LS_NONE != eState ) && ( ENUM_CLASS_TYPE.ENUM_CT_VERSION_INFO == m_eClassType ) ) {
			prtDisposeWWW();
			m_bLoadServer	= true;
			prvStartWWW();
			// Report NONE so the caller keeps polling while the server read runs.
			eState	= ENUM_LOAD_STATE.ENUM_LS_NONE;
		}
		return	eState;
	}

	public bool		IsLoadServer() { return m_bLoadServer; }
	public float	GetProgress() { return m_fProgress; }

	/**
	 * 終了.
	 */
	public virtual void Destroy( bool i_bUnloadAsset ) {
		prtDisposeWWW();
		m_fProgress	= 0f;
	}
}
