// Stand-in of the ad banner plugin: keeps whether the banner shows and prints each change.
using UnityEngine;

public class AbMobManager
{
	static AbMobManager s_Instance;
	bool m_Shown;

	public static AbMobManager getInstance()
	{
		if (s_Instance == null) s_Instance = new AbMobManager();
		return s_Instance;
	}

	public void showBannerView() { Set(true); }
	public void stopBannerView() { Set(false); }
	// The banner is removed before the app quits.
	public void deleteAdmob() { Set(false); }

	void Set(bool shown)
	{
		if (m_Shown == shown) return;
		m_Shown = shown;
		Engine.Print(shown ? "banner: shown" : "banner: hidden");
	}
}
