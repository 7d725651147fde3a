using UnityEngine;

/// <summary>
/// 新種発見: the banner shown on the first harvest of a species. It slides in from the right under the
/// mode bar and stays; once in place a tap on it is reported by IsHitButton (the scene then opens the
/// collection).
/// </summary>
public class EffectNewSpeciesDiscoverController
{
	private const float WIDTH = 440.0f;
	private const float HEIGHT = 80.0f;
	// 停止位置（ＳＮＳボタンの左）と開始位置（画面外）
	private const float STOP_X = -80.0f;
	private const float START_X = 640.0f;
	// モード帯の中心からの距離
	private const float OFFSET_Y = 100.0f;
	private const float POS_Z = -20.0f;
	private const float SLIDE_TIME = 0.3f;

	private GameObject m_Banner;
	private GameObject m_Select;
	private float m_fTime;

	public void Initialize(float i_fModeY)
	{
		m_Banner = prvCreateSprite("新種発見", "mode00/new_species", true);
		m_Banner.transform.position = new Vector3(START_X, i_fModeY - OFFSET_Y, POS_Z);
		m_Banner.AddComponent<BoxCollider>();
		// 押した時の絵
		m_Select = prvCreateSprite("新種発見:選択", "mode00/new_species_select", false);
		m_Select.transform.SetParent(m_Banner.transform, false);
		m_Banner.SetActive(false);
	}

	private GameObject prvCreateSprite(string i_Name, string i_TexturePath, bool i_bEnabled)
	{
		GameObject sprite = CreateTextureObject.createSprite(i_Name, WIDTH, HEIGHT, new float[] { 0, 0, 0 });
		CreateTextureObject.attachedTexture(sprite, CreateTextureObject.convertUv(0, 0, 1, 1), i_TexturePath, true);
		sprite.GetComponent<Renderer>().enabled = i_bEnabled;
		return sprite;
	}

	public void Show()
	{
		m_fTime = 0.0f;
		m_Banner.SetActive(true);
		m_Banner.GetComponent<Renderer>().enabled = true;
		m_Select.GetComponent<Renderer>().enabled = false;
	}

	public void Update()
	{
		if (!m_Banner.activeSelf)
		{
			return;
		}
		m_fTime += Time.deltaTime;
		Vector3 pos = m_Banner.transform.position;
		pos.x = Mathf.Lerp(START_X, STOP_X, m_fTime / SLIDE_TIME);
		m_Banner.transform.position = pos;
	}

	// A press on the banner once it has slid in.
	public bool IsHitButton()
	{
		if (!m_Banner.activeSelf || m_fTime < SLIDE_TIME || !Input.GetMouseButtonDown(0))
		{
			return false;
		}
		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		return Physics.Raycast(ray, out hit, 1000.0f) && hit.collider.gameObject == m_Banner;
	}

	public void ShowSelectButton()
	{
		m_Banner.GetComponent<Renderer>().enabled = false;
		m_Select.GetComponent<Renderer>().enabled = true;
	}

	public void Destroy()
	{
		UnityEngine.Object.Destroy(m_Banner);
		m_Banner = null;
		m_Select = null;
	}
}
