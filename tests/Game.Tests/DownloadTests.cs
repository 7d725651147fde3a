using System;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;

// Downloads from the server stand-in: the info record and the user id.
public class DownloadTests
{
	static string Fresh(string name)
	{
		string dir = Path.Combine(Path.GetTempPath(), "download-test-" + name);
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		return dir;
	}

	static IDisposable StartServer()
	{
		return GameServerHost.Start(Resources.Load<TextAsset>("settings/server").text.Trim(), Fresh("store"));
	}

	// Runs frames until done() holds (10 s at most).
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++) {
			Engine.Frame(1f / 60f);
			Thread.Sleep(10);
		}
	}

	static InfoDataLoder LoadInfo()
	{
		new GamePlayer(Fresh("player"));
		InfoDataLoder loader = new GameObject("Main Camera").AddComponent<InfoDataLoder>();
		loader.startLoadInfo();
		RunUntil(loader.isLoded);
		return loader;
	}

	[Fact]
	public void InfoRecordIsReadFromTheServer()
	{
		using (StartServer()) {
			InfoDataLoder loader = LoadInfo();
			Assert.Equal("info-001", loader.getLodedInfoData().key);
			Assert.EndsWith("/info/001.html", loader.getLodedInfoData().url);
		}
	}

	[Fact]
	public void InfoLoadEndsWithoutRecordWhenTheServerIsDown()
	{
		InfoDataLoder loader = LoadInfo();
		Assert.True(loader.isLoded());
		Assert.Null(loader.getLodedInfoData());
	}

	[Fact]
	public void NewUserIdIsRegisteredAndKept()
	{
		using (StartServer()) {
			InfoDataLoder host = LoadInfo();
			string id = null;
			new CreateUserService().StartCreateUserBgs(host, x => id = x, x => id = "error " + x);
			RunUntil(() => id != null);
			Assert.DoesNotContain("error", id);
			Assert.Equal(id, CreateUserService.ReadUserId());
		}
	}
}
