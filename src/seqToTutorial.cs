using UnityEngine;
using System.Collections;

/// <summary>
/// How-to pages: tutorial_push(no, y) opens page set no (0 growing, 1 shop, 2 collection, 3 money)
/// at camera height y; a tap on the page turns to the next one and "・戻る／解説／有効" closes it.
/// The pages come from layout_tutorial, where model "・解説_<no>" lists the page images of a set.
/// </summary>
public class seqToTutorial : MonoBehaviour
{
	private const string PAGE_NAME = "・解説ページ";
	private const string BACK_NAME = "・戻る／解説／有効";

	// Only the dialog depth range (the pages sit there) is reachable.
	private const float RAY_RANGE = 70.0f;

	private SceneWorkUtil m_SceneWork;
	private Hashtable m_SpriteHt;
	private GameObject m_Root;
	private GameObject m_Page;
	private GameObject m_Back;
	private ArrayList m_PagePath;
	private int m_PageNo;
	private bool m_Active = false;
	private bool m_SkipTap = false;

	void Awake()
	{
		m_SceneWork = new SceneWorkUtil();
		m_SpriteHt = new Hashtable();
		ReadProcessXml processXml = new ReadProcessXml();
		System.Xml.XmlElement elem = processXml.parseXml("layout/layout_tutorial");
		processXml.readSpriteModel("tutorial/", m_SpriteHt, elem);
		m_SceneWork.createGameObjectAuto(m_SpriteHt, "チュートリアル", true);
		m_SceneWork.appliesHierarchy(m_SceneWork.nodeObjectArray);

		m_Root = GameObject.Find("root:チュートリアル");
		m_Page = GameObject.Find(PAGE_NAME);
		m_Back = GameObject.Find(BACK_NAME);
		prvSetVisible(false);
	}

	/// <summary>
	/// Opens page set no, its first page centred at height y.
	/// </summary>
	public void tutorial_push(int no, float y)
	{
		m_PagePath = m_SceneWork.getImagePath(m_SpriteHt, "・解説_" + no);
		m_PageNo = 0;
		prvShowPage();

		m_Root.transform.position = new Vector3(0.0f, y, 0.0f);
		prvSetVisible(true);
		m_Page.AddComponent<BoxCollider>();
		m_Back.AddComponent<BoxCollider>();
		m_Active = true;
		// The tap that opened the pages is still down this frame.
		m_SkipTap = true;
	}

	public bool tutorial_active()
	{
		return m_Active;
	}

	void Update()
	{
		if (!m_Active)
			return;
		if (m_SkipTap) {
			m_SkipTap = false;
			return;
		}
		if (!Input.GetMouseButtonDown(0))
			return;

		RaycastHit hit;
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (!Physics.Raycast(ray, out hit, RAY_RANGE))
			return;

		if (hit.collider.gameObject == m_Back) {
			SoundUtil.soundPlayOnShotNamekoSE(1);
			Destroy(m_Page.GetComponent<BoxCollider>());
			Destroy(m_Back.GetComponent<BoxCollider>());
			prvSetVisible(false);
			m_Active = false;
		} else if (hit.collider.gameObject == m_Page && m_PageNo < m_PagePath.Count - 1) {
			// 次のページ; the last page stays until the back button is tapped.
			SoundUtil.soundPlayOnShotNamekoSE(2);
			m_PageNo++;
			prvShowPage();
		}
	}

	private void prvShowPage()
	{
		CreateGameObject.changeTextur(m_Page, (string)m_PagePath[m_PageNo]);
	}

	private void prvSetVisible(bool flg)
	{
		m_Page.GetComponent<Renderer>().enabled = flg;
		m_Back.GetComponent<Renderer>().enabled = flg;
	}
}
