using UnityEngine;

/// <summary>
/// The food gauge of the growing screen: Scene_mode00 sets nowValue (the remaining feed time scaled to
/// 156 units) and the fill "画像" is drawn that long, from its left end.
/// </summary>
public class GoGauge : MonoBehaviour
{
	// 満タンの長さ
	private const int GAUGE_MAX = 156;

	public int nowValue;

	private GameObject m_Bar;

	void Awake()
	{
		m_Bar = GameObject.Find("画像");
	}

	void Update()
	{
		// Below zero (the feed period is over) the gauge is empty; it never overfills.
		float rate = Mathf.Clamp(nowValue, 0, GAUGE_MAX) / (float)GAUGE_MAX;
		Vector3 scale = m_Bar.transform.localScale;
		m_Bar.transform.localScale = new Vector3(rate, scale.y, scale.z);
	}
}
