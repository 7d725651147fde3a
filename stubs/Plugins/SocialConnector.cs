// Stand-in of the phone's share sheet plugin: prints what is shared.
using UnityEngine;

public static class SocialConnector
{
	public static void Share(string text) { Engine.Print("share: " + text); }
}
