using System.Reflection;

// Helpers shared by the job tests.
public static class JobTestKit
{
	// The text of the open dialog, or null.
	public static string DialogText(GamePlayer p)
	{
		foreach (string l in p.Dump()) if (l.StartsWith("text canvasText: ")) return l.Substring(17).Replace("\\n", "\n");
		return null;
	}

	// A new process: no game state in memory, the save not yet loaded.
	public static void NewProcess()
	{
		typeof(GameData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		typeof(Scene_title).GetField("mst_bSetupedSaveData", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
	}
}
