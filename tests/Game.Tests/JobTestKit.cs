using System;
using System.IO;
using System.Reflection;
using System.Threading;
using Xunit;

// Helpers shared by the job tests.
public static class JobTestKit
{
	// A temp folder of that name, emptied (not created).
	public static string Fresh(string name)
	{
		string dir = Path.Combine(Path.GetTempPath(), name);
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		return dir;
	}

	// The server stand-in at the setting's address, keeping its records in store; disposing stops it.
	public static IDisposable StartServer(string store)
	{
		return GameServerHost.Start(GameData.stfGetServerUrl(), store);
	}

	// Taps the named object, which must be reachable, then runs frames for the given seconds.
	public static void Tap(GamePlayer p, string name, float seconds)
	{
		Assert.True(p.Tap(name), name);
		p.Wait(seconds);
	}

	// Runs frames until done() holds (10 s at most).
	public static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) {
			UnityEngine.Engine.Frame(1f / 60f);
			Thread.Sleep(10);
		}
	}

	// The money of all seasons.
	public static int Money() { int sum = 0; foreach (int m in GameData.getInstance().moneySeason_) sum += m; return sum; }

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
