using System;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

// Downloads from the server stand-in: the version list, the info record and the user id.
public class DownloadTests
{
	static InfoDataLoder LoadInfo()
	{
		new GamePlayer(JobTestKit.Fresh("download-test-player"));
		InfoDataLoder loader = new GameObject("Main Camera").AddComponent<InfoDataLoder>();
		loader.startLoadInfo();
		JobTestKit.RunUntil(loader.isLoded);
		return loader;
	}

	static AssetBundleLoaderVersionInfo LoadVersionList(string file, out AssetBundleLoader_Base.ENUM_LOAD_STATE state)
	{
		AssetBundleLoaderVersionInfo loader = new AssetBundleLoaderVersionInfo();
		loader.Initialize(file);
		loader.LoadStart();
		state = loader.Update();
		for (int i = 0; i < 1000 && state == AssetBundleLoader_Base.ENUM_LOAD_STATE.ENUM_LS_NONE; i++) {
			Thread.Sleep(10);
			state = loader.Update();
		}
		return loader;
	}

	[Fact]
	public void VersionListReadsLocalAndServerListsLargestBundleFirst()
	{
		new GamePlayer(JobTestKit.Fresh("download-test-player"));
		// The local list holds only one entry, so the two keys checked below come from the served
		// list.
		File.WriteAllText(GameData.stfGetAssetBundleLocalStoragePath(true) + "versions.json", "{\"m_dicInfo\": {\"title.unity3d\": \"0,252\"}}");
		AssetBundleLoader_Base.ENUM_LOAD_STATE state;
		using (JobTestKit.StartServer(JobTestKit.Fresh("download-test-store"))) {
			AssetBundleLoaderVersionInfo loader = LoadVersionList("versions.json", out state);
			Assert.Equal(AssetBundleLoader_Base.ENUM_LOAD_STATE.ENUM_LS_END, state);
			Assert.Equal("0,252", loader.GetLocalVersionInfo().m_dicInfo["title.unity3d"]);
			Assert.Equal(2, loader.GetServerVerInfoKeyLength());
			Assert.Equal("nameko.unity3d", loader.GetServerVerInfoKey(0));
			Assert.Equal("title.unity3d", loader.GetServerVerInfoKey(1));
			// the server's list with a byte-order mark reads the same
			string served = Path.Combine(AppContext.BaseDirectory, "files", "assetbundle", "versions.json");
			// UTF8Encoding(true) writes a byte-order mark at the front of the copy.
			File.WriteAllText(served.Replace("versions", "versions-bom"), File.ReadAllText(served), new UTF8Encoding(true));
			Assert.Equal(2, LoadVersionList("versions-bom.json", out state).GetServerVerInfoKeyLength());
			Assert.Equal(AssetBundleLoader_Base.ENUM_LOAD_STATE.ENUM_LS_END, state);
		}
	}

	[Fact]
	public void InfoLoadEndsWithoutRecordWhenTheServerIsDown()
	{
		// No server is started here, so the load ends with no record.
		InfoDataLoder loader = LoadInfo();
		Assert.True(loader.isLoded());
		Assert.Null(loader.getLodedInfoData());
	}

	[Fact]
	public void NewUserIdIsRegisteredAndKept()
	{
		using (JobTestKit.StartServer(JobTestKit.Fresh("download-test-store"))) {
			InfoDataLoder host = LoadInfo();
			string id = null;
			// Success stores the id and failure stores "error " plus the reason, so either one
			// ends the wait; the id must then read back through ReadUserId.
			new CreateUserService().StartCreateUserBgs(host, x => id = x, x => id = "error " + x);
			JobTestKit.RunUntil(() => id != null);
			Assert.DoesNotContain("error", id);
			Assert.Equal(id, CreateUserService.ReadUserId());
		}
	}
}
