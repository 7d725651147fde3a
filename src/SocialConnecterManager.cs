using UnityEngine;

/// <summary>
/// The share button (※ＳＮＳ) of the growing screen: a tap on it, then the text and address go to the
/// share sheet. The scene turns its clicks off while the state is WAITE and back on at END.
/// </summary>
public class SocialConnecterManager
{
	public enum SNS_STATE
	{
		NONE,
		WAITE,	// 共有画面を表示中
		END,	// 共有画面から戻った（１フレームだけ）
	}

	private SNS_STATE m_State;
	private GameObject m_Button;

	public void init()
	{
		m_State = SNS_STATE.NONE;
		// The button is optional in the layout.
		m_Button = GameObject.Find("・ＳＮＳ:有効");
		if (null != m_Button)
		{
			m_Button.AddComponent<BoxCollider>();
		}
	}

	public void update()
	{
		if (SNS_STATE.END == m_State)
		{
			m_State = SNS_STATE.NONE;
		}
		// Share returns when the sheet is closed, so the wait ends on the next frame.
		else if (SNS_STATE.WAITE == m_State)
		{
			m_State = SNS_STATE.END;
		}
	}

	// A press on the button.
	public bool isHit()
	{
		if (null == m_Button || !Input.GetMouseButtonDown(0))
		{
			return false;
		}
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		return Physics.Raycast(ray, out hit, 1000.0f) && hit.collider.gameObject == m_Button;
	}

	public void startShare(string i_Msg, string i_Url)
	{
		m_State = SNS_STATE.WAITE;
		SocialConnector.Share(i_Msg + " " + i_Url);
	}

	public SNS_STATE getState()
	{
		return m_State;
	}

	// iOS: the share sheet reports its end through the scene.
	public void iosCallbackSnsEnd()
	{
		m_State = SNS_STATE.END;
	}
}
