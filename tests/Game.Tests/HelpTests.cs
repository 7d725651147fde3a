/*
 * Plays the help screen through GamePlayer. Open builds Scene_mode03S on an empty folder and a new
 * process, and captures the engine's output lines. Save and Restore step through the backup
 * dialogs and check each notice by the text lines of the player's dump; IdAndPassword reads the id
 * and password that a save handed out. Tests that need the server start it over a fresh store
 * folder and keep it running only inside their using block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The help screen (Scene_mode03): how-to pages, links, backup save and restore on the server stand-in.
public class HelpTests : IDisposable
{
	// no game code threw during the job
	public void Dispose() { Assert.Empty(Engine.Errors); }

	/// <summary>
	/// These are the six restore input fields, filled in order from the six id and password values.
	/// </summary>
	static readonly string[] Fields = { "BgsId1", "BgsId2", "BgsId3", "BgsPass1", "BgsPass2", "BgsPass3" };
	List<string> m_Out = new List<string>();
	string m_Store;

	IDisposable StartServer()
	{
		m_Store = JobTestKit.Fresh("help-test-store");
		return JobTestKit.StartServer(m_Store);
	}

	GamePlayer Open()
	{
		GamePlayer p = new GamePlayer(JobTestKit.Fresh("help-test-player"));
		Engine.Output = m_Out.Add;
		JobTestKit.NewProcess();
		Engine.BuildLevel("Scene_mode03S");
		p.Wait(1.5f);
		return p;
	}

	static void Tap(GamePlayer p, string name, float seconds = 1f) { JobTestKit.Tap(p, name, seconds); }

	static bool Shows(GamePlayer p, string key)
	{
		// Dump lines show line breaks as \n, so the expected text is escaped the same way.
		string text = TextUtil.getTargetString(key).Replace("\n", "\\n");
		return p.Dump().Exists(l => l.StartsWith("text") && l.EndsWith(text));
	}

	// Backup menu, then the save with its three notices; ends on the result dialog.
	static void Save(GamePlayer p)
	{
		// The save button sits at x 0 only while the backup menu is open; otherwise that menu is
		// opened first.
		if (GameObject.Find("・BGS_Save:有効").transform.position.x != 0f) Tap(p, "・BGS_Backup:有効");
		Tap(p, "・BGS_Save:有効");
		Assert.True(Shows(p, "mode03.保存データは１時間"));
		Tap(p, "・ＯＫ:有効");
		Assert.True(Shows(p, "mode03.保存注意１"));
		Tap(p, "・はい:有効");
		Assert.True(Shows(p, "mode03.保存注意２"));
		// The last Yes runs 3 s of frames before the caller checks the result dialog.
		Tap(p, "・はい:有効", 3f);
	}

	// Restore up to its result message.
	static void Restore(GamePlayer p, params string[] values)
	{
		Tap(p, "・BGS_Restore:有効");
		Assert.True(Shows(p, "mode03.復元上書注意"));
		Tap(p, "・はい:有効");
		Assert.True(Shows(p, "mode03.復元入力待ち"));
		for (int i = 0; i < 6; i++) Assert.True(p.Type(Fields[i], values[i]));
		Tap(p, "・はい:有効", 2f);
	}

	static string[] IdAndPassword()
	{
		StructBgsUidAndPassword u = CreateUserService.getBgsUidAndPassword();
		return new[] { u.id1, u.id2, u.id3, u.pass1, u.pass2, u.pass3 };
	}

	[Fact]
	public void HowToMenuOpensEachPageSetAndReturns()
	{
		GamePlayer p = Open();
		Tap(p, "・あそびかた:有効");
		seqToTutorial tutorial = Camera.main.GetComponent<seqToTutorial>();
		foreach (string page in new[] { "・栽培の説明:有効", "・じいの説明:有効", "・図鑑の説明:有効", "・通貨の説明:有効" }) {
			Tap(p, page);
			Assert.True(tutorial.tutorial_active());
			Tap(p, "・戻る／解説／有効");
			Assert.False(tutorial.tutorial_active());
		}
		Tap(p, "・メニュー戻る:有効");
		Assert.Equal(0f, GameObject.Find("・トップメニュー").transform.position.x);
		Assert.Equal(-800f, GameObject.Find("・あそびかたメニュー").transform.position.x);
	}

	[Fact]
	public void LinkMenuOpensItsFourAddresses()
	{
		GamePlayer p = Open();
		Tap(p, "・リンク:有効");
		foreach (string link in new[] { "・なめぱら:有効", "・Nameko_Twitter:有効", "・BW_Twitter:有効", "・BW_Facebook:有効" })
			Tap(p, link);
		Assert.Equal(4, new HashSet<string>(m_Out.FindAll(l => l.StartsWith("open url: http"))).Count);
	}

	[Fact]
	public void SaveHandsOutIdAndPasswordAndASecondWithinTheHourIsRefused()
	{
		using (StartServer()) {
			GamePlayer p = Open();
			Save(p);
			string[] idPw = IdAndPassword();
			string shown = string.Format(TextUtil.getTargetString("mode03.保存データ作成完了"), idPw).Replace("\n", "\\n");
			Assert.Contains(p.Dump(), l => l.EndsWith(shown));
			Tap(p, "・メール:有効");
			// The mail link carries the first two id parts joined by a dash, and closing shows the
			// three password parts on the screen.
			Assert.Contains(m_Out, l => l.StartsWith("open url: mailto:?subject=") && l.Contains(idPw[0] + "-" + idPw[1]));
			Tap(p, "・とじる:有効");
			Assert.Contains(p.Dump(), l => l.Contains(idPw[3] + "-" + idPw[4] + "-" + idPw[5]));
			// Refused by the game's own check, then (its record of the last save cleared) by the server.
			for (int i = 0; i < 2; i++) {
				Save(p);
				Assert.True(Shows(p, "mode03.保存失敗"));
				Tap(p, "・ＯＫ:有効");
				GameData.getInstance().lastServerBackUp = DateTime.MinValue;
			}
			// The store's saves.txt has one line: only the first save was kept.
			Assert.Single(File.ReadAllLines(Path.Combine(m_Store, "saves.txt")));
		}
	}

	[Fact]
	public void RestoreReplacesTheGameAndReturnsToTheTitle()
	{
		using (StartServer()) {
			GamePlayer p = Open();
			GameData.getInstance().money = 1234;
			Save(p);
			Tap(p, "・とじる:有効");
			GameData.getInstance().money = 5;
			Restore(p, IdAndPassword());
			Assert.True(Shows(p, "mode03.復元成功"));
			Tap(p, "・ＯＫ:有効", 2f);
			Assert.Equal("Scene_titleS", Engine.LoadedLevel);
			// The restore brings back the saved 1234 over the later 5 and marks the game as
			// restored.
			Assert.Equal(1234, GameData.getInstance().money);
			Assert.Equal(1, GameData.getInstance().isBgsRestored);
		}
	}

	[Fact]
	public void RestoreRefusesWrongPasswordDamagedDataARestoredGameAndNoServer()
	{
		GamePlayer p;
		string[] idPw;
		using (StartServer()) {
			p = Open();
			Save(p);
			Tap(p, "・とじる:有効");
			idPw = IdAndPassword();
			// A wrong last password part gives the input error.
			Restore(p, idPw[0], idPw[1], idPw[2], idPw[3], idPw[4], "xxxx");
			Assert.True(Shows(p, "mode03.復元入力エラー"));
			Tap(p, "・ＯＫ:有効");
			string data = Path.Combine(m_Store, idPw[0] + idPw[1] + idPw[2] + ".dat");
			byte[] bytes = File.ReadAllBytes(data);
			// Flipping bits of one byte in the stored file, named by the three id parts, makes the
			// restore fail.
			bytes[40] ^= 0x55;
			File.WriteAllBytes(data, bytes);
			Restore(p, idPw);
			Assert.True(Shows(p, "mode03.復元失敗"));
			Tap(p, "・ＯＫ:有効");
		}
		// The server is stopped by now, so the restore gives the communication error.
		Restore(p, idPw);
		Assert.True(Shows(p, "mode03.通信エラー"));
		Tap(p, "・ＯＫ:有効");
		// A game already marked as restored is refused straight away.
		GameData.getInstance().isBgsRestored = 1;
		Tap(p, "・BGS_Restore:有効");
		Assert.True(Shows(p, "mode03.復元不要"));
	}

	[Fact]
	public void EscapeAndTheModeBarLeave()
	{
		GamePlayer p = Open();
		p.Key("Escape");
		p.Wait(2f);
		Assert.Equal("Scene_mode00S", Engine.LoadedLevel);
		Application.LoadLevel("Scene_mode03S");
		p.Wait(1.5f);
		Tap(p, "・お店:有効", 2f);
		Assert.Equal("Scene_mode01S", Engine.LoadedLevel);
	}
}
