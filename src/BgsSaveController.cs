using System;
using UnityEngine;

/// <summary>
/// Backup save on the server. saveStart builds the save bytes and posts them with the user id to
/// backup/save; the server answers "OK id1 id2 id3 pass1 pass2 pass3" or "ERROR_UNDER_HOUR".
/// The scene polls getState until the state is neither NONE, CHECK nor SAVEING.
/// </summary>
public class BgsSaveController : MonoBehaviour
{
	public class StrucBgsSaveData
	{
		public enum STATE
		{
			NONE = 0,
			CHECK,				// 保存データ作成中
			SAVEING,			// 送信中
			END,
			ERROR_WWW,			// 通信エラー
			ERROR_UNDER_HOUR,	// 前回の保存から１時間たっていない
		}
		public STATE state = STATE.NONE;
		public float processingProgress = 0f;
		public StructBgsUidAndPassword uidAndPasseord = null;
	}

	private StrucBgsSaveData m_SaveData = null;
	private WWW m_WWW = null;

	public StrucBgsSaveData getState()
	{
		return m_SaveData;
	}

	/// <summary>
	/// ERROR_UNDER_HOUR when the last save was less than an hour ago, else NONE.
	/// </summary>
	public StrucBgsSaveData checkLastSaveState()
	{
		StrucBgsSaveData data = new StrucBgsSaveData();
		if((DateTime.Now - GameData.getInstance().lastServerBackUp).TotalHours < 1.0)
		{
			data.state = StrucBgsSaveData.STATE.ERROR_UNDER_HOUR;
		}
		return data;
	}

	public void saveStart()
	{
		m_SaveData = new StrucBgsSaveData();
		m_SaveData.state = StrucBgsSaveData.STATE.CHECK;
	}

	void Update()
	{
		if(null == m_SaveData)
		{
			return;
		}
		switch(m_SaveData.state)
		{
			case StrucBgsSaveData.STATE.CHECK:
			{
				byte[] bytes = new DataSave().getBgsByte();
				WWWForm form = new WWWForm();
				form.AddField("uid", CreateUserService.ReadUserId());
				form.AddField("data", Convert.ToBase64String(bytes));
				m_WWW = new WWW(GameData.stfGetServerUrl() + "backup/save", form);
				m_SaveData.state = StrucBgsSaveData.STATE.SAVEING;
				break;
			}
			case StrucBgsSaveData.STATE.SAVEING:
			{
				m_SaveData.processingProgress = m_WWW.progress;
				if(!m_WWW.isDone)
				{
					break;
				}
				m_SaveData.state = prvReadResult(m_WWW);
				m_WWW.Dispose();
				m_WWW = null;
				break;
			}
		}
	}

	private StrucBgsSaveData.STATE prvReadResult(WWW i_WWW)
	{
		if(null != i_WWW.error)
		{
			return StrucBgsSaveData.STATE.ERROR_WWW;
		}
		string[] words = i_WWW.text.Trim().Split(' ');
		if("ERROR_UNDER_HOUR" == words[0])
		{
			return StrucBgsSaveData.STATE.ERROR_UNDER_HOUR;
		}
		if(("OK" != words[0]) || (7 != words.Length))
		{
			return StrucBgsSaveData.STATE.ERROR_WWW;
		}
		// バックアップメニューに表示するため保存しておく
		CreateUserService.saveBgsUidAndPassword(string.Join(" ", words, 1, 6));
		m_SaveData.uidAndPasseord = CreateUserService.getBgsUidAndPassword();
		GameData.getInstance().lastServerBackUp = DateTime.Now;
		return StrucBgsSaveData.STATE.END;
	}
}
