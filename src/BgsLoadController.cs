/*
 * Restores a server backup. loadStart posts the six id and password parts and sets LOADING, and
 * Update polls the request each frame until it completes, then turns the reply into a final state.
 * Only a reply of exactly "OK" plus one base64 word is applied. The decoded bytes go to DataSave,
 * and only if it accepts them is the restored flag set and the game saved.
 */
using System;
using UnityEngine;

/// <summary>
/// Restore of a backup from the server. loadStart posts the id and password to backup/load; the
/// server answers "OK base64" or "ERROR_INPUT". The bytes replace the game data and are saved.
/// </summary>
public class BgsLoadController : MonoBehaviour
{
	public class StructBgsLoadData
	{
		public enum STATE
		{
			NONE = 0,
			LOADING,
			END,
			ERROR_WWW,			// 通信エラー
			ERROR_INPUT_ERROR,	// IDかパスワードが違う
			ERROR_DATA_CRASH,	// データ破損
		}
		public STATE state = STATE.NONE;
		public float processingProgress = 0f;
	}

	private StructBgsLoadData m_LoadData = null;
	private WWW m_WWW = null;

	public StructBgsLoadData getState()
	{
		return m_LoadData;
	}

	// 復元済みのゲームか
	public bool isRestoredBgs()
	{
		return 0 != GameData.getInstance().isBgsRestored;
	}

	public void loadStart(StructBgsUidAndPassword i_UidAndPw)
	{
		WWWForm form = new WWWForm();
		form.AddField("id1", i_UidAndPw.id1);
		form.AddField("id2", i_UidAndPw.id2);
		form.AddField("id3", i_UidAndPw.id3);
		form.AddField("pass1", i_UidAndPw.pass1);
		form.AddField("pass2", i_UidAndPw.pass2);
		form.AddField("pass3", i_UidAndPw.pass3);
		m_WWW = new WWW(GameData.stfGetServerUrl() + "backup/load", form);
		m_LoadData = new StructBgsLoadData();
		m_LoadData.state = StructBgsLoadData.STATE.LOADING;
	}

	void Update()
	{
		// Nothing happens before loadStart or after a final state, so m_WWW is only touched while
		// LOADING.
		if((null == m_LoadData) || (StructBgsLoadData.STATE.LOADING != m_LoadData.state))
		{
			return;
		}
		m_LoadData.processingProgress = m_WWW.progress;
		if(!m_WWW.isDone)
		{
			return;
		}
		m_LoadData.state = prvReadResult(m_WWW);
		m_WWW.Dispose();
		m_WWW = null;
	}

	private StructBgsLoadData.STATE prvReadResult(WWW i_WWW)
	{
		if(null != i_WWW.error)
		{
			return StructBgsLoadData.STATE.ERROR_WWW;
		}
		string[] words = i_WWW.text.Trim().Split(' ');
		if("ERROR_INPUT" == words[0])
		{
			return StructBgsLoadData.STATE.ERROR_INPUT_ERROR;
		}
		// Any other reply, including an OK with extra or missing words, counts as a communication
		// error.
		if(("OK" != words[0]) || (2 != words.Length))
		{
			return StructBgsLoadData.STATE.ERROR_WWW;
		}
		byte[] bytes;
		try
		{
			bytes = Convert.FromBase64String(words[1]);
		}
		catch(FormatException)
		{
			return StructBgsLoadData.STATE.ERROR_DATA_CRASH;
		}
		// チェックサムが合わなければ何も書き換えない
		DataSave dataSave = new DataSave();
		if(!dataSave.setBgsLoadData(bytes))
		{
			return StructBgsLoadData.STATE.ERROR_DATA_CRASH;
		}
		// The restored flag is set before saving so that it is written along with the restored
		// data.
		GameData.getInstance().isBgsRestored = 1;
		new DataSave().save();
		return StructBgsLoadData.STATE.END;
	}
}
