// Stand-in of the phone's web view plugin: prints the page it shows instead of showing it.
using GameStructure;
using UnityEngine;

public class WebViewManager
{
	static WebViewManager s_Instance;
	WebUrlData m_Page;

	public static WebViewManager Instance
	{
		get
		{
			if (s_Instance == null) s_Instance = new WebViewManager();
			return s_Instance;
		}
	}

	// True while a page is open.
	public static bool isExistInstance() { return s_Instance != null && s_Instance.m_Page != null; }

	public void init(Transform parent, WebUrlData page) { m_Page = page; }
	public void start() { Engine.Print("webview: " + m_Page.url); }
	public void back() { Engine.Print("webview back: " + m_Page.url); }
	public void end()
	{
		Engine.Print("webview closed: " + m_Page.url);
		m_Page = null;
	}
}
