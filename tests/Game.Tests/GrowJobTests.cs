/*
 * Plays the growing screen through GamePlayer in real time. StartGrowing empties a save folder,
 * starts a new process, sets the tutorial flags and three idle mushrooms as asked, runs an
 * optional setup on GameData, builds Scene_mode00S and waits. The tests then tap, drag, press keys
 * or send pause and resume, and wait out the fades. They check the slots, harvest counts, money,
 * save key, dialog text, loaded level and the lines the engine writes. Dispose fails a test if the
 * engine logged errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs of the growing screen, played through the player in real time (the fades wait on the clock).
public class GrowJobTests : IDisposable
{
	// no game code threw during the job
	public void Dispose() { Assert.Empty(Engine.Errors); }

	List<string> m_Lines = new List<string>();
	GamePlayer m_Player;
	GameData m_Data;

	// A game past its first tutorials; slots 5-7 hold idle mushrooms of species 3, 3 and 4.
	void StartGrowing(bool tutorialsDone = true, bool mushrooms = true, Action<GameData> setup = null)
	{
		string dir = JobTestKit.Fresh("grow-job-test");
		Engine.Output = m_Lines.Add;
		m_Player = new GamePlayer(dir);
		JobTestKit.NewProcess();
		m_Data = GameData.getInstance();
		if (tutorialsDone) {
			// Game flag 1 at 1 and flag 7 at 8 stand for tutorials already seen; without them the
			// point guide is offered.
			m_Data.setGameFlagAtIndex(1, 1);
			m_Data.setGameFlagAtIndex(7, 8);
		}
		if (mushrooms) {
			int[] types = { 3, 3, 4 };
			for (int i = 0; i < 3; i++) {
				// Slot indices are 0-based, so Slot(4) is the object named ※なめこ_05.
				GameDataNameko slot = Slot(4 + i);
				slot.type = types[i];
				slot.mode = 1;
				slot.deadDate = DateTime.Now.AddHours(5);
			}
		}
		if (setup != null) setup(m_Data);
		Engine.BuildLevel("Scene_mode00S");
		m_Player.Wait(1.5f);
	}

	GameDataNameko Slot(int i) { return (GameDataNameko)m_Data.namekoItems[i]; }

	string DialogText() { return JobTestKit.DialogText(m_Player); }

	[Fact]
	public void MushroomsAppearInEmptySlotsAfterTimeAndGrowToIdle()
	{
		StartGrowing(true, false);
		m_Data.setFeedType(1);
		// Moving the birth and game times two minutes back lets the screen catch up on growth at
		// once.
		m_Data.bornDate = DateTime.Now.AddMinutes(-2);
		m_Data.gameDate = DateTime.Now.AddMinutes(-2);
		m_Player.Wait(1.5f);
		List<GameDataNameko> grown = new List<GameDataNameko>();
		foreach (GameDataNameko n in m_Data.namekoItems) if (n.type != 0) grown.Add(n);
		Assert.NotEmpty(grown);
		Assert.All(grown, n => Assert.Equal(1, n.mode));
		Assert.Equal(1f, grown[0].self.transform.localScale.y, 3);
	}

	[Fact]
	public void ATapHarvestsAMushroomAndADragHarvestsEachOnItsWay()
	{
		StartGrowing();
		// The save key is deleted first, so HasKey below shows that the harvest saved.
		PlayerPrefs.DeleteKey("SaveData1_h");
		Assert.True(m_Player.Tap("※なめこ_05"));
		// Mode 2 is the harvest in flight; after it the slot empties, money rises and species 3
		// counts one harvest.
		Assert.Equal(2, Slot(4).mode);
		Assert.Contains("sound: se004", m_Lines);
		m_Player.Wait(3.5f);
		Assert.Equal(0, Slot(4).type);
		Assert.True(PlayerPrefs.HasKey("SaveData1_h"));
		Assert.True(JobTestKit.Money() > 0);
		Assert.Equal(1, m_Data.cropFlagAtINdex(3));
		// the next mushroom of the slot grows at the slot, not where the harvest flew
		Slot(4).type = 3;
		Slot(4).mode = 0;
		m_Player.Wait(1.5f);
		Assert.Equal(-200f, Slot(4).self.transform.position.y);
		int money = JobTestKit.Money();
		// The drag passes slots 06 and 07, harvesting species 3 again (count 2) and species 4
		// once.
		Assert.True(m_Player.Drag("※なめこ_06", "※なめこ_07"));
		m_Player.Wait(3.5f);
		Assert.Equal(0, Slot(5).type);
		Assert.Equal(0, Slot(6).type);
		Assert.Equal(2, m_Data.cropFlagAtINdex(3));
		Assert.Equal(1, m_Data.cropFlagAtINdex(4));
		Assert.True(JobTestKit.Money() > money);
	}

	[Fact]
	public void TheFirstHarvestOfASpeciesShowsTheBannerThatOpensTheCollection()
	{
		StartGrowing();
		m_Player.Tap("※なめこ_07");
		m_Player.Wait(3.5f);
		Assert.Equal(1, m_Data.bornFlagAtIndex(4));
		// The banner index is unsigned, hence 4u.
		Assert.Equal(4u, m_Data.newSpeciesDiscoverIndex);
		Assert.True(m_Player.Tap("新種発見"));
		m_Player.Wait(1.5f);
		Assert.Equal("Scene_mode02S", Engine.LoadedLevel);
	}

	[Fact]
	public void AFoodButtonAsksAndOnlyYesSetsTheFoodAndTheGauge()
	{
		StartGrowing(true, false);
		m_Player.Tap("・フード_3:有効");
		m_Player.Wait(1f);
		Assert.Equal(TextUtil.getTargetString("mode00.フード3"), DialogText());
		Assert.True(m_Player.Tap("・はい:有効"));
		m_Player.Wait(1.5f);
		Assert.Equal(3, m_Data.feedType);
		Assert.True(GameObject.Find("画像").transform.localScale.x > 0.9f);
		// Tapping the food already chosen gives the repeat question instead.
		m_Player.Tap("・フード_3:選択");
		m_Player.Wait(1f);
		Assert.Equal(TextUtil.getTargetString("mode00.フード3_re"), DialogText());
		m_Player.Tap("・いいえ:有効");
		m_Player.Wait(1.5f);
		m_Player.Tap("・フード_1:有効");
		m_Player.Wait(1f);
		m_Player.Tap("・いいえ:有効");
		m_Player.Wait(1.5f);
		// Both No answers leave food 3 in place.
		Assert.Equal(3, m_Data.feedType);
	}

	[Fact]
	public void TheShareButtonSharesTheTextAndAddress()
	{
		StartGrowing();
		Assert.True(m_Player.Tap("・ＳＮＳ:有効"));
		m_Player.Wait(0.5f);
		Assert.Contains("share: " + TextUtil.getTargetString("mode00.SNS_And") + " " + TextUtil.getTargetString("mode00.SNS_URL_And"), m_Lines);
	}

	[Fact]
	public void LeavingByTheMenuBarSettlesRunningHarvestsAndSaves()
	{
		StartGrowing();
		m_Player.Tap("※なめこ_05");
		m_Player.Tap("・お店:有効");
		// The harvest started just before is settled on leaving: it is counted, the slot is
		// emptied and the prefs are saved.
		m_Player.Wait(1.5f);
		Assert.Equal("Scene_mode01S", Engine.LoadedLevel);
		Assert.Equal(1, m_Data.cropFlagAtINdex(3));
		Assert.Equal(0, Slot(4).type);
		Assert.Contains("prefs saved", m_Lines);
	}

	[Fact]
	public void EscapeGoesBackToTheTitle()
	{
		StartGrowing();
		m_Player.Key("Escape");
		m_Player.Wait(1.5f);
		Assert.Equal("Scene_titleS", Engine.LoadedLevel);
	}

	[Fact]
	public void PauseSavesAndResumeCatchesUp()
	{
		StartGrowing(true, false);
		m_Player.Execute("pause");
		Assert.Contains("prefs saved", m_Lines);
		m_Data.setFeedType(1);
		// The dates are moved back during the pause; resume alone, with no frames run, brings
		// mushrooms in.
		m_Data.bornDate = DateTime.Now.AddMinutes(-2);
		m_Data.gameDate = DateTime.Now.AddMinutes(-2);
		m_Player.Execute("resume");
		Assert.Contains(m_Data.namekoItems.ToArray(), n => ((GameDataNameko)n).type != 0);
	}

	[Fact]
	public void ANewGameOffersThePointGuideThenTheHowTo()
	{
		StartGrowing(false, false);
		Assert.Equal(TextUtil.getTargetString("mode00.ポイント解説を読む？"), DialogText());
		m_Player.Tap("・いいえ:有効");
		m_Player.Wait(1f);
		Assert.Equal(TextUtil.getTargetString("mode00.後で読む"), DialogText());
		m_Player.Tap("・ＯＫ:有効");
		m_Player.Wait(1.5f);
		Assert.Equal(TextUtil.getTargetString("mode00.解説を読む？"), DialogText());
	}

	[Fact]
	public void MoldShowsTheSicknessNoticeOnce()
	{
		StartGrowing(true, false, d => d.moldDate = DateTime.Now.AddDays(-2));
		Assert.Equal(TextUtil.getTargetString("mode00.病気"), DialogText());
		// Flag 5 is set when the notice shows, and the reload below shows no dialog.
		Assert.Equal(1, m_Data.gameFlagAtIndex(5));
		m_Player.Tap("・ＯＫ:有効");
		m_Player.Wait(1f);
		Application.LoadLevel("Scene_mode00S");
		m_Player.Wait(2f);
		Assert.Null(DialogText());
	}

	[Fact]
	public void ACompletedCollectionShowsTheNewCollectionHint()
	{
		StartGrowing(true, false, d => d.setGameFlagAtIndex(4, 1));
		Assert.Equal(TextUtil.getTargetString("mode02.解放"), DialogText());
		m_Player.Tap("・ＯＫ:有効");
		m_Player.Wait(1f);
		// OK moves game flag 4 from 1 to 2.
		Assert.Equal(2, m_Data.gameFlagAtIndex(4));
	}
}
