/*
 * Downloads a wallpaper image and saves it to the device, exposing its progress and state for
 * callers to poll. save sets the state to LOAD and starts a coroutine. The coroutine fetches the
 * URL with WWW, encodes the texture as PNG and hands the bytes to AdMobActivity.FileCopyToByte.
 * The result becomes END or an error state. DidImageWriteToAlbum, the platform's completion
 * callback, can also set the final state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using UnityEngine;

//------------------------------- class WallImageToDevice ----------------------
// -- 説明 	端末に保存するためのクラス
// 			Androidの保存完了通知はObjectの名前、compornentの名前、関数の名前固定のため、
// 			直接アドレスの画像を保存する処理はこちらに組み込む。
// -- 

// =====================================
// 壁紙を端末に保存するクラス
// =====================================
public class WallImageToDevice : MonoBehaviour {

	//---------------------------
	// 定数
	//---------------------------
	
	// 保存の状態
	public enum TEXTURE_WWW_STATE{
		NONE = 0,					// 使っていない
		LOAD,						// 読み込み中
		ERROR,						// エラー
		ERROR_STORAGE_ERROR,		// 保存エラー
		END,						// 保存処理完了
	}

	//---------------------------
	// メンバ変数
	//---------------------------
	
	// 進捗の保存
	private float m_progress;
	// 状態の保存
	private TEXTURE_WWW_STATE m_state;
		
	//--------------------
	// プラグイン連携
	//--------------------
	// 保存関係
	[DllImport("__Internal", EntryPoint = "_GetTexture")]
	static extern void _GetTexture(byte[] bytes, int lenght);
    //-------------------

	
	//「保存」ボタンを押すと壁紙を保存する	
	//指定URLの壁紙画像をアルバムに保存する
	//指定URLの画像をアルバムに保存する
	public void save(StructWallData data){
	
		//保存先URLを取得
		string _url = data.fileUrl;
		
		// android 壁紙の名前
		string fileName = data.androidSaveFileName;
		
		//保存の状態
		m_progress = 0;
		// The state stays LOAD until the coroutine or the callback replaces it, so callers poll
		// getState until it changes.
		m_state = TEXTURE_WWW_STATE.LOAD;
		
		//コルーチンを利用して画像をWWWで読み込み
		StartCoroutine(getTexture(_url,fileName));		
	}
	
	
	//imageをWWWで取得
	//指定のパスの画像をWWWで取得
	private IEnumerator getTexture(string path, string fileName) {
		

		// WWWで指定URLに接続
		WWW www = new WWW(path);

		
		// Progress is copied once per frame while downloading. It becomes 1 when the download is
		// done, whether or not it succeeded.
		while(!www.isDone)
		{
			m_progress = www.progress;
			// 次のフレームまで一旦待つ
			yield return null ;
		}
		
		m_progress = 1;
		
		//WWWのデータ取得が失敗している場合は処理終了
		if(www.error != null){
			// エラーログ
			RaLogUtil.log("WWW download had an error:" + www.error);
			
			//保存の状態変更
			m_state = TEXTURE_WWW_STATE.ERROR;
			
			m_progress = 1;
			
			// リソース解放
			www.Dispose();
			www = null;
			
			// 未使用リソースの開放
			Resources.UnloadUnusedAssets();
			// ガベージコレクション開放
			System.GC.Collect();
			

			
			yield break;
		}

		
		//WWWからTextrueを取得
		Texture2D tex = www.texture;
		
		//textureが取得できたかを判定
		if(tex != null){
			byte[] _byte = tex.EncodeToPNG ();
			// A false return means the bytes could not be stored, which is reported as
			// ERROR_STORAGE_ERROR rather than ERROR.
			bool _flg = AdMobActivity.FileCopyToByte(_byte, fileName);

			// 成功
			if(_flg) {
				//保存終了
				m_state = TEXTURE_WWW_STATE.END;
			}
			else {
				m_state = TEXTURE_WWW_STATE.ERROR_STORAGE_ERROR;
				
			}
			
			//メモリ開放
			_byte = null;

			
			 
		}
		//textrueが取得できていない場合は処理終了
		else{
			//保存の状態変更
			m_state = TEXTURE_WWW_STATE.ERROR;
		}

		//メモリ開放
		tex = null;
		
		// リソース解放
		www.Dispose();
		www = null;
		
		// 未使用リソースの開放
		Resources.UnloadUnusedAssets();
		// ガベージコレクション開放
		System.GC.Collect();
		
		yield break;
	}
	
	//画像の保存が完了した場合に実行される関数
	public void DidImageWriteToAlbum(string errorCode)
	{
		DebugUtil.debugLog("errordcode ; " + errorCode,
		                   DebugUtil.ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX);
		
		// Only the code "0" counts as success. Any other string, including an empty one, becomes
		// ERROR_STORAGE_ERROR.
		switch (errorCode){
			//OK_ERROR_CODE
			case "0":
				m_state = TEXTURE_WWW_STATE.END;
				break;
			//NO_STORAGE_PERMISSION_ERROR_CODE
			default:
				m_state = TEXTURE_WWW_STATE.ERROR_STORAGE_ERROR;
				break;
		}
	}
	
	public float getProgress(){
		return m_progress;
	}
	
	public TEXTURE_WWW_STATE getState(){
		return m_state;
	}
}
