using System;
using System.IO;
using UnityEngine;
using Xunit;

// The title's bundle load against the server stand-in.
public class AssetBundleManagerTests
{
	static readonly string Data = Path.Combine(Path.GetTempPath(), "bundle-test");
	static readonly string Store = Path.Combine(Path.GetTempPath(), "bundle-test-store");
	static string Local(string file) { return GameData.stfGetAssetBundleLocalStoragePath(true) + file; }

	// A fresh manager on a player over the kept data folder; runs frames until it ends or waits.
	static AssetBundleManager Load()
	{
		new GamePlayer(Data);
		GameData.getInstance().assetBundleList.Clear();
		AssetBundleManager manager = new GameObject("Main Camera").AddComponent<AssetBundleManager>();
		manager.LoadStart();
		JobTestKit.RunUntil(() => manager.IsEnd() || manager.IsWaitRetry() || manager.IsStorageError());
		return manager;
	}

	static void Clean()
	{
		if (Directory.Exists(Data)) Directory.Delete(Data, true);
	}

	[Fact]
	public void AChangedVersionDownloadsOnlyThatBundleAgain()
	{
		Clean();
		using (JobTestKit.StartServer(Store)) {
			Load();
			// The local list's "1,252" becomes "0,252", so that entry no longer matches the
			// server; the asserts below show it is title.unity3d's.
			File.WriteAllText(Local("versions.json"), File.ReadAllText(Local("versions.json")).Replace("1,252", "0,252"));
			DateTime old = new DateTime(2020, 1, 1);
			File.SetLastWriteTime(Local("title.unity3d"), old);
			File.SetLastWriteTime(Local("nameko.unity3d"), old);
			AssetBundleManager m = Load();
			Assert.True(m.IsEnd() && m.IsLoadServer());
			Assert.NotEqual(old, File.GetLastWriteTime(Local("title.unity3d")));
			Assert.Equal(old, File.GetLastWriteTime(Local("nameko.unity3d")));
		}
	}

	[Fact]
	public void UnwritableStorageIsAStorageError()
	{
		Clean();
		new GamePlayer(Data);
		// A folder standing where a bundle must be written makes that write fail.
		Directory.CreateDirectory(Local("nameko.unity3d"));
		using (JobTestKit.StartServer(Store)) {
			Assert.True(Load().IsStorageError());
		}
	}
}
