using UnityEngine;

/// <summary>
/// A layout button made of a parent object "X" and its cells "X:有効" (normal) and "X:選択"
/// (pressed). Showing or hiding the parent switches the whole button on or off.
/// </summary>
public class ButtonCtrl
{
	private GameObject m_Parent = null;
	private GameObject m_Enabled = null;
	private GameObject m_Selected = null;

	/// <summary>
	/// The objects are found by name, so the button must be active when this is called.
	/// </summary>
	public void Initialize(string i_ObjectName)
	{
		m_Parent = GameObject.Find(i_ObjectName);
		m_Enabled = GameObject.Find(i_ObjectName + ":有効");
		m_Selected = GameObject.Find(i_ObjectName + ":選択");
		m_Enabled.AddComponent<BoxCollider>();
		prvSetSelected(false);
	}

	/// <summary>
	/// Called every frame. A button shown again comes back unpressed.
	/// </summary>
	public void ShowParent(bool i_bShow)
	{
		if(m_Parent.activeSelf == i_bShow)
		{
			return;
		}
		m_Parent.SetActive(i_bShow);
		if(i_bShow)
		{
			prvSetSelected(false);
		}
	}

	public bool IsHit(RaycastHit i_Hit)
	{
		return i_Hit.collider.gameObject == m_Enabled;
	}

	//押された表示にする
	public void ChangeSelected()
	{
		prvSetSelected(true);
	}

	private void prvSetSelected(bool i_bSelected)
	{
		m_Enabled.GetComponent<Renderer>().enabled = !i_bSelected;
		m_Selected.GetComponent<Renderer>().enabled = i_bSelected;
	}
}
