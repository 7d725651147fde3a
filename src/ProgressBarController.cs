using UnityEngine;

/// <summary>
/// The bar of the progress dialog (dialog type 10). The body "※プログレスBody" of the dialog layout
/// holds the frame "・プログレス枠" and the bar "・プログレスバー", whose left edge sits at its pivot, so
/// its x scale is the rate. SetBarRate keeps the rate and Update draws it each frame. The body
/// belongs to the layout and is used again by the next progress dialog, so Destroy only hides it.
/// </summary>
public class ProgressBarController
{
	private GameObject m_Frame;
	private GameObject m_Bar;
	private float m_fRate;

	public void Initialize(GameObject i_Body)
	{
		m_Frame = i_Body.transform.Find("・プログレス枠").gameObject;
		m_Bar = i_Body.transform.Find("・プログレスバー").gameObject;
		Show(false, true);
	}

	/// <summary>
	/// Shows or hides frame and bar; i_bReset starts the bar again from 0.
	/// </summary>
	public void Show(bool i_bShow, bool i_bReset)
	{
		if (i_bReset)
		{
			m_fRate = 0f;
		}
		m_Frame.GetComponent<Renderer>().enabled = i_bShow;
		m_Bar.GetComponent<Renderer>().enabled = i_bShow;
		Update();
	}

	// Rate from 0 (empty) to 1 (full).
	public void SetBarRate(float i_Rate)
	{
		m_fRate = i_Rate;
	}

	public void Update()
	{
		Vector3 scale = m_Bar.transform.localScale;
		scale.x = m_fRate;
		m_Bar.transform.localScale = scale;
	}

	public void Destroy()
	{
		Show(false, true);
	}
}
