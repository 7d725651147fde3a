/*
 * Plays the collection screen through GamePlayer in real frame time. Open starts from an empty
 * save folder and a new process, marks species as found and harvested, builds Scene_mode02S and
 * waits for it to settle. Taps go through JobTestKit, which runs frames afterwards; the checks
 * read Scene_mode02's page and detail state, renderer visibility, and the detail or dialog text.
 * xUnit makes a new instance for each test, so Dispose checks after every test that the engine
 * logged no errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs of the collection screen (Scene_mode02), played through the player in real time.
public class CollectionJobTests : IDisposable
{
	// no game code threw during the job
	public void Dispose() { Assert.Empty(Engine.Errors); }

	List<string> m_Lines = new List<string>();
	GamePlayer m_Player;
	GameData m_Data;

	// Species 2, 9 (harvested 5 times) and 53 found; the how-to already offered unless told otherwise.
	void Open(Action<GameData> setup = null)
	{
		string dir = JobTestKit.Fresh("collection-job-test");
		Engine.Output = m_Lines.Add;
		m_Player = new GamePlayer(dir);
		JobTestKit.NewProcess();
		m_Data = GameData.getInstance();
		// Game flag 3 at 1 marks the how-to offer as already made;
		// TheFirstVisitOffersTheHowToPages sets it back to 0.
		m_Data.setGameFlagAtIndex(3, 1);
		foreach (int no in new[] { 2, 9, 53 }) m_Data.setBornFlagAtIndex(no, 1);
		// Species 9 harvested 5 times: the detail text formats these two numbers.
		m_Data.setCropFlagAtIndex(9, 5);
		if (setup != null) setup(m_Data);
		Engine.BuildLevel("Scene_mode02S");
		m_Player.Wait(1f);
	}

	Scene_mode02 Scene { get { return GameObject.Find("Main Camera").GetComponent<Scene_mode02>(); } }

	bool Shown(string name) { return GameObject.Find(name).GetComponent<Renderer>().enabled; }

	string DialogText() { return JobTestKit.DialogText(m_Player); }

	string DetailText() { return GameObject.Find("textGui").GetComponent<TextMesh>().text; }

	void Tap(string name, float seconds = 0.5f) { JobTestKit.Tap(m_Player, name, seconds); }

	[Fact]
	public void BothArrowsTurnThePagesRoundTheEnds()
	{
		Open();
		Assert.Equal(new[] { false, true, false, false, false, false }, Scene.pageActive);
		// Species 2 is found and shows its thumbnail; species 1 is not found and shows the
		// question mark.
		Assert.True(Shown("・サムネイル_2") && Shown("・はてな_1"));
		Tap("・→:有効");
		Assert.Equal(new[] { false, false, true, false, false, false }, Scene.pageActive);
		Assert.False(Shown("・サムネイル_2"));
		Tap("・←:有効");
		// From the second page, two left taps pass the first page and wrap round to the last.
		Tap("・←:有効");
		// the last page holds 49-53: 53 found, the sixth place empty
		Assert.Equal(new[] { false, false, false, false, true, false }, Scene.pageActive);
		Assert.False(Shown("・はてな_6"));
		Tap("・→:有効");
		Assert.True(Shown("・サムネイル_2"));
	}

	[Fact]
	public void AFoundSpeciesOpensItsDetailAndBackClosesIt()
	{
		Open();
		// Species 1 is not found, so its tap opens no detail; the third place on the next page is
		// species 9.
		Tap("※なめこ_1");
		Assert.False(Scene.detailFlg);
		Tap("・→:有効");
		Tap("※なめこ_3");
		Assert.True(Scene.detailFlg && Shown("・詳細画像"));
		Assert.Equal(string.Format(TextUtil.getTargetString("mode02.詳細"), 9, 5), DetailText());
		Tap("・戻る:有効");
		Assert.False(Scene.detailFlg || Shown("・詳細画像"));
		Assert.Equal("", DetailText());
	}

	[Fact]
	public void TheFirstVisitOffersTheHowToPages()
	{
		Open(d => d.setGameFlagAtIndex(3, 0));
		Assert.Equal(TextUtil.getTargetString("mode02.解説を読む？"), DialogText());
		Tap("・はい:有効", 1f);
		Assert.True(Shown("・解説ページ"));
		Tap("・戻る／解説／有効", 1f);
		Assert.Equal(TextUtil.getTargetString("mode02.再度読む"), DialogText());
		Tap("・ＯＫ:有効", 1f);
		// OK after the how-to stores flag 3 as 1, and the page then answers taps.
		Assert.Equal(1, m_Data.gameFlagAtIndex(3));
		Tap("※なめこ_2");
		Assert.True(Scene.detailFlg);
	}

	[Fact]
	public void TheNewSpeciesBannerOpensThatSpecies()
	{
		Open(d => {
			d.newSpeciesDiscoverIndex = 9;
			d.isClickNewSpeciesDiscoverButton = true;
		});
		Assert.True(Scene.detailFlg && Shown("・詳細画像"));
		Assert.Equal(string.Format(TextUtil.getTargetString("mode02.詳細"), 9, 5), DetailText());
		Tap("・戻る:有効");
		// Back leaves the detail on the page that holds species 9.
		Assert.Equal(new[] { false, false, true, false, false, false }, Scene.pageActive);
	}

	[Fact]
	public void AFullCollectionRunsTheCompletionOnceAndSetsTheFlag()
	{
		Open(d => { for (int no = 1; no <= Const.INSECT_MAX; no++) d.setBornFlagAtIndex(no, 1); });
		Assert.Equal(TextUtil.getTargetString("mode02.コンプ達成"), DialogText());
		Tap("・ＯＫ:有効", 1f);
		Tap("・コンプリート");
		Assert.True(Shown("・図鑑クリアバナー:有効"));
		Tap("・図鑑クリアバナー:有効", 1f);
		// The clear banner sets game flag 4 to 1 and leads on to two more messages.
		Assert.Equal(1, m_Data.gameFlagAtIndex(4));
		Assert.Equal(TextUtil.getTargetString("mode02.クリア特典"), DialogText());
		Tap("・ＯＫ:有効", 1f);
		Assert.Equal(TextUtil.getTargetString("mode02.再見"), DialogText());
		Tap("・ＯＫ:有効", 1f);
		Assert.Null(DialogText());
		Tap("※なめこ_1");
		Assert.True(Scene.detailFlg);
		// once: a later visit shows the page only
		Application.LoadLevel("Scene_mode02S");
		m_Player.Wait(1.5f);
		Assert.Null(DialogText());
	}

	[Fact]
	public void TheMenuBarAndEscapeLeaveSaving()
	{
		Open();
		Tap("・お店:有効", 1f);
		Assert.Equal("Scene_mode01S", Engine.LoadedLevel);
		Assert.Contains("prefs saved", m_Lines);
		Application.LoadLevel("Scene_mode02S");
		m_Player.Wait(1.5f);
		m_Lines.Clear();
		// the first Escape closes an open detail only
		Tap("※なめこ_2");
		m_Player.Key("Escape");
		m_Player.Wait(0.5f);
		Assert.False(Scene.detailFlg);
		Assert.Equal("Scene_mode02S", Engine.LoadedLevel);
		m_Player.Key("Escape");
		m_Player.Wait(1f);
		Assert.Equal("Scene_mode00S", Engine.LoadedLevel);
		Assert.Contains("prefs saved", m_Lines);
	}
}
