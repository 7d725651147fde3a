/*
 * Keeps two PlayerPrefs values: the user id the server hands out, and the last backup id and
 * password string. The registration coroutine runs on the MonoBehaviour passed in and polls the
 * request each frame. It stores the id only when there is no error and the trimmed reply is not
 * empty.
 */
using System;
using System.Collections;
using UnityEngine;

/**
 * ユーザー登録 (サーバーからユーザーIDをもらう) と, バックアップのIDとパスワードの保存.
 */
public class CreateUserService
{
	private const string KEY_USER_ID		= "BgsUserId";
	private const string KEY_UID_AND_PASS	= "BgsUidAndPassword";

	/**
	 * 保存してあるユーザーID. 未登録なら空文字.
	 */
	public static string ReadUserId() { return PlayerPrefs.GetString( KEY_USER_ID, string.Empty ); }

	/**
	 * ユーザー登録を始める. 終わったら成功ならID, 失敗ならエラーを渡して呼ぶ.
	 */
	public void StartCreateUserBgs( MonoBehaviour i_Behaviour, Action<string> i_OnSuccess, Action<string> i_OnError ) {
		i_Behaviour.StartCoroutine( prvCreateUser( i_OnSuccess, i_OnError ) );
	}

	private IEnumerator prvCreateUser( Action<string> i_OnSuccess, Action<string> i_OnError ) {
		WWW			www		= new WWW( GameData.stfGetServerUrl() + "user/new", new WWWForm() );
		while ( !www.isDone ) {
			yield return null;
		}
		string	userId	= www.text.Trim();
		if ( ( null != www.error ) || ( string.Empty == userId ) ) {
			i_OnError( www.error );
		} else {
			PlayerPrefs.SetString( KEY_USER_ID, userId );
			PlayerPrefs.Save();
			i_OnSuccess( userId );
		}
		www.Dispose();
	}

	/**
	 * 最後にバックアップしたときのIDとパスワード. 無ければ null.
	 */
	public static StructBgsUidAndPassword getBgsUidAndPassword() {
		string[]	parts	= PlayerPrefs.GetString( KEY_UID_AND_PASS, string.Empty ).Split( ' ' );
		// Anything but exactly six space-separated parts returns null.
		if ( 6 != parts.Length ) {
			return	null;
		}
		return	StructBgsUidAndPassword.create( parts );
	}

	/**
	 * バックアップでもらったIDとパスワード (空白区切りの６つ) を保存する (BgsSaveController から).
	 */
	public static void saveBgsUidAndPassword( string i_UidAndPw ) {
		PlayerPrefs.SetString( KEY_UID_AND_PASS, i_UidAndPw );
		PlayerPrefs.Save();
	}
}
