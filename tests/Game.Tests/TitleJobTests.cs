/*
 * Plays the title scene through GamePlayer in real time, with a local server started for most
 * tests. It covers downloading bundles with a progress bar, the info page, retrying while the
 * server is down, quitting, external links, loading saves from two slots, and the debug buttons.
 * Start runs the game as a new process on Dir, wiped when fresh, and can mark the info key as seen
 * so its page stays shut. WaitForTouch then runs frames until the title takes taps. Output lines
 * are collected in m_Out, and Dispose fails any test during which game code logged an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The title screen's jobs, played through the player in real time against the server stand-in.
public class TitleJobTests : IDisposable
{
	/// <summary>
	/// Kept across starts in one test unless Start is told to begin fresh, so a second start sees
	/// the first one's bundles and saves.
	/// </summary>
	static readonly string Dir = Path.Combine(Path.GetTempPath(), "title-job-test");
	static readonly string Store = Dir + "-store";
	List<string> m_Out = new List<string>();
	GamePlayer m_Player;

	// no game code threw during the job
	public void Dispose() { Assert.Empty(Engine.Errors); }

	// Starts the game as a new process on the kept data folder or a fresh one; infoSeen: the info key was seen before.
	void Start(bool fresh, bool infoSeen = false, bool debug = false)
	{
		// A fresh start deletes the whole data folder, downloaded bundles and saves included.
		if (fresh && Directory.Exists(Dir)) Directory.Delete(Dir, true);
		m_Player = new GamePlayer(Dir, null, 640, 1136, "ja", debug);
		// Output is captured so the webview, URL and share lines can be checked.
		Engine.Output = m_Out.Add;
		JobTestKit.NewProcess();
		// Stored before the game starts, so the title finds the server's info key already seen and
		// does not open the page itself.
		if (infoSeen) InfoDataIO.saveInfoKey("info-001");
		m_Player.Start();
	}

	// Runs frames until the title takes taps and the loading dialog has closed.
	void WaitForTouch()
	{
		// At most 600 frames, ending as soon as taps are enabled and no dialog is open.
		for (int i = 0; i < 600 && (!Camera.main.GetComponent<Scene_title_MouseClick>().MouseClickOn || Camera.main.GetComponent<Scene_mode_base>().Dialog_active()); i++) m_Player.Frame();
		m_Player.Wait(0.3f);
	}

	void Tap(string name, float seconds = 0.5f) { JobTestKit.Tap(m_Player, name, seconds); }

	static string ButtonText(string name) { return GameObject.Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text; }

	static GameData Data { get { return GameData.getInstance(); } }
	// the info page the server's record names, under the address of the setting
	static string InfoUrl { get { return GameData.stfGetServerUrl() + "info/001.html"; } }
	/// <summary>
	/// False both when the object does not exist and when its renderer is off.
	/// </summary>
	static bool Shown(string name) { GameObject o = GameObject.Find(name); return o != null && o.GetComponent<Renderer>().enabled; }

	[Fact]
	public void StartFadesInDownloadsWithProgressBlinksAndATapLeadsToGrowing()
	{
		using (JobTestKit.StartServer(Store)) {
			Start(true);
			// The title starts fully faded (alpha 1) and is clear (alpha 0) once both bundles are
			// in.
			Assert.Equal(1f, Camera.main.GetComponent<Scene_mode_base>().getFadeAlpha());
			HashSet<float> rates = new HashSet<float>();
			string text = null;
			for (int i = 0; i < 600 && Data.assetBundleList.Count < 2; i++) {
				m_Player.Frame();
				// The bar's scale is sampled only while the progress is shown; one value above 0
				// proves it advanced.
				if (Shown("・プログレス")) rates.Add(GameObject.Find("・プログレスバー").transform.localScale.x);
				// Keeps the last dialog text seen, since the download dialog closes before the
				// loop ends.
				text = JobTestKit.DialogText(m_Player) ?? text;
			}
			Assert.Equal(2, Data.assetBundleList.Count);
			Assert.Equal(0f, Camera.main.GetComponent<Scene_mode_base>().getFadeAlpha());
			Assert.Contains(TextUtil.getTargetString("comm.NowDownloading"), text);
			Assert.Contains(rates, r => r > 0f);
			m_Player.Wait(1f);
			Assert.Null(JobTestKit.DialogText(m_Player));
			// the first time the server's info key is seen its page opens by itself
			Assert.Contains("webview: " + InfoUrl, m_Out);
			Tap("・Back:有効");
			Assert.Contains("webview back: " + InfoUrl, m_Out);
			Tap("・Close:有効");
			Assert.Contains("webview closed: " + InfoUrl, m_Out);
			float min = 1f, max = 0f;
			for (int i = 0; i < 60; i++) {
				m_Player.Frame();
				float a = GameObject.Find("・タッチ").GetComponent<Renderer>().material.color.a;
				min = Math.Min(min, a);
				max = Math.Max(max, a);
			}
			// Over 60 frames the touch prompt's alpha must swing by more than 0.8, which is the
			// blink.
			Assert.True(Shown("・タッチ") && max - min > 0.8f);
			Tap("・タッチ", 1f);
			Assert.Equal("Scene_mode00S", Engine.LoadedLevel);
		}
	}

	[Fact]
	public void ASecondStartReadsTheBundlesLocallyAndTheInfoButtonOpensThePage()
	{
		using (JobTestKit.StartServer(Store)) {
			Start(true);
			WaitForTouch();
			// Closing the page the first start opened by itself.
			Tap("・Close:有効");
			Start(false);
			WaitForTouch();
			// The second start reads the bundles from the kept folder instead of the server.
			Assert.False(Camera.main.GetComponent<AssetBundleManager>().IsLoadServer());
			Assert.Equal(2, Data.assetBundleList.Count);
			// The page opened by itself only on the first start; the Info button opens it a second
			// time.
			Assert.Single(m_Out.FindAll(l => l == "webview: " + InfoUrl));
			Tap("・Info:有効");
			Assert.Equal(2, m_Out.FindAll(l => l == "webview: " + InfoUrl).Count);
		}
	}

	[Fact]
	public void WithTheServerDownTheRetryDialogShowsAndARetryAfterItStartsSucceeds()
	{
		// No server is running, so the download fails and the retry dialog appears.
		Start(true);
		m_Player.Wait(1.5f);
		// a slow machine: the dialog may still be opening
		for (int i = 0; i < 300 && m_Player.ScreenPointOf("・ＯＫ:有効") == null; i++) m_Player.Frame();
		Assert.Equal(TextUtil.getTargetString("comm.RetryDownload"), JobTestKit.DialogText(m_Player));
		using (JobTestKit.StartServer(Store)) {
			// The server starts only now, so the retry is what loads the bundles.
			Tap("・ＯＫ:有効", 2f);
			Assert.Equal(2, Data.assetBundleList.Count);
			Assert.Null(JobTestKit.DialogText(m_Player));
			Assert.True(Shown("・タッチ"));
		}
	}

	[Fact]
	public void EscapeAsksToQuitNoReturnsAndYesSavesAndQuits()
	{
		using (JobTestKit.StartServer(Store)) {
			// Info seen, so no page covers the title.
			Start(true, true);
			WaitForTouch();
			m_Player.Key("Escape");
			m_Player.Wait(1f);
			Assert.Equal(TextUtil.getTargetString("title.アプリ終了"), JobTestKit.DialogText(m_Player));
			Tap("・いいえ:有効", 1f);
			// shut: the window keeps its renderer on at zero height, as the original dialog code leaves it
			Assert.Equal(0f, GameObject.Find("・大").transform.localScale.y);
			Assert.Null(JobTestKit.DialogText(m_Player));
			Assert.False(Engine.QuitRequested);
			// Set after the refusal so the restart can show that yes saved it.
			Data.money = 4321;
			m_Player.Key("Escape");
			m_Player.Wait(1f);
			Tap("・はい:有効", 1f);
			Assert.True(Engine.QuitRequested);
			// A later start on the same folder shows the quit saved the money.
			Start(false);
			Assert.Equal(4321, Data.money);
		}
	}

	[Fact]
	public void MoreGamesAndReviewOpenTheirAddresses()
	{
		using (JobTestKit.StartServer(Store)) {
			Start(true, true);
			WaitForTouch();
			Tap("・MoreGames:有効");
			Tap("・Review:有効");
			// Each button logs one open url line with an https address, and both buttons stay
			// shown.
			Assert.Equal(2, m_Out.FindAll(l => l.StartsWith("open url: https://")).Count);
			Assert.True(Shown("・MoreGames:有効") && Shown("・Review:有効"));
		}
	}

	[Fact]
	public void TheSaveIsLoadedOnceFromSlot1ElseSlot2ElseANewGameIsSaved()
	{
		// With no server, a fresh start still writes a new game into both save slots.
		Start(true);
		Assert.True(PlayerPrefs.HasKey("SaveData1_d") && PlayerPrefs.HasKey("SaveData2_d"));
		Data.money = 4321;
		new DataSave().save();
		Start(false);
		Assert.Equal(4321, Data.money);
		// a second visit of the title in the same process does not load it again
		Data.money = 5;
		// Reloading the title in the same process does not load the save again, so the unsaved 5
		// stays.
		Application.LoadLevel("Scene_titleS");
		m_Player.Wait(0.2f);
		Assert.Equal(5, Data.money);
		// slot 1 with a wrong checksum, cut short or without its header: the game goes on from slot 2
		string data = PlayerPrefs.GetString("SaveData1_d");
		string[] words = data.Split(',');
		// Flipping the lowest bit of the first word breaks slot 1's checksum.
		words[0] = (uint.Parse(words[0]) ^ 1).ToString();
		// Three broken forms of slot 1 in turn: the wrong checksum, the data cut at its last
		// comma, and the header key deleted. Each start must fall back to slot 2's 4321.
		foreach (string slot1 in new[] { string.Join(",", words), data.Substring(0, data.LastIndexOf(',')), null }) {
			if (slot1 == null) PlayerPrefs.DeleteKey("SaveData1_h"); else PlayerPrefs.SetString("SaveData1_d", slot1);
			PlayerPrefs.Save();
			Start(false);
			Assert.Equal(4321, Data.money);
		}
	}

	[Fact]
	public void InADebugBuildTiltShowsTheDebugButtonsAndEachDoesWhatItSays()
	{
		using (JobTestKit.StartServer(Store)) {
			Start(true, true, true);
			WaitForTouch();
			// Debug buttons exist only after a tilt.
			Assert.Null(GameObject.Find("bt_Add_NP"));
			m_Player.Tilt();
			Tap("bt_Before_Comp");
			Assert.True(Data.bornFlagAtIndex(1) == 0 && Data.bornFlagAtIndex(Const.INSECT_MAX) == 1);
			Assert.True(Data.cropFlagAtINdex(3) == 222 && Data.getItemFlagAtIndex(159) == 1 && Data.gameFlagAtIndex(4) == 0);
			int money = JobTestKit.Money();
			Tap("bt_Before_Comp_Money");
			Assert.True(Data.growStep == 18 && Data.gameFlagAtIndex(4) == 1 && JobTestKit.Money() == money + 200000);
			Tap("bt_Add_NP");
			// The rare rate is private, so reflection reads it: 100 after the rare-up tap and -1
			// after the normal tap.
			FieldInfo rare = typeof(GameData).GetField("m_RareRate", BindingFlags.NonPublic | BindingFlags.Instance);
			Tap("bt_Rare_Up");
			Assert.Equal(100, rare.GetValue(Data));
			Tap("bt_Rare_normal");
			Assert.Equal(-1, rare.GetValue(Data));
			Assert.Equal("Japanese", ButtonText("bt_Check_Local"));
			Tap("bt_Disp_Memory");
			Assert.Equal("", GameObject.Find("canvasText").GetComponent<UnityEngine.UI.Text>().text);
			Tap("bt_SNS");
			Assert.Contains("share: ", m_Out);
			Tap("bt_Orientation");
			Assert.Equal("Portrait", ButtonText("bt_Orientation"));
			m_Player.Tilt();
			Assert.Null(GameObject.Find("bt_Add_NP"));
			// the money buttons saved
			Start(false);
			// The two money taps add 200000 each, and the restart shows both were saved.
			Assert.Equal(money + 400000, JobTestKit.Money());
		}
	}

	[Fact]
	public void DialogTestWalksEveryDialogOfTheTable()
	{
		using (JobTestKit.StartServer(Store)) {
			Start(true, true, true);
			WaitForTouch();
			m_Player.Tilt();
			// the memory figures off, so the only text is the dialog's
			Tap("bt_Disp_Memory");
			Tap("bt_Dialog_Test", 0f);
			Scene_title title = Camera.main.GetComponent<Scene_title>();
			HashSet<string> seen = new HashSet<string>();
			int opened = 0;
			bool open = false;
			// Counts each dialog as it opens (closed to open) and taps its back button while the
			// test runs, for at most 6000 frames.
			for (int i = 0; i < 6000 && title.isDebugDialogStart; i++) {
				if (!open && Camera.main.GetComponent<Scene_mode_base>().Dialog_active()) opened++;
				open = Camera.main.GetComponent<Scene_mode_base>().Dialog_active();
				string text = JobTestKit.DialogText(m_Player);
				if (text != null) seen.Add(text);
				if (m_Player.ScreenPointOf("・戻る／ダイアログ:有効") != null) m_Player.Tap("・戻る／ダイアログ:有効");
				else m_Player.Frame();
			}
			// The private key table is read by reflection; each key must have opened once and
			// shown its text formatted with six sample arguments.
			string[] keys = (string[])typeof(Scene_title).GetField("stDebugDSTable", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Assert.Equal(keys.Length, opened);
			foreach (string key in keys)
				Assert.Contains(string.Format(TextUtil.getTargetString(key), "123", "456", "789", "asAf", "qNer", "zUOv"), seen);
			// When the walk ends, the title takes taps again.
			Assert.True(Camera.main.GetComponent<Scene_title_MouseClick>().MouseClickOn);
		}
	}
}
