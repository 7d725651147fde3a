/*
 * Plays the shop scene through GamePlayer in real time, checking paging, locked items, buying,
 * equipping within and across seasons, consumables, wallpaper purchase and save, the first-visit
 * guides and leaving. Open prepares a fresh data folder and a new process, sets game flags so the
 * opening guides are skipped, and gives a setup callback its turn before the level is built. Tap,
 * Item and the dialog helpers then drive the scene by object name, and Shop reads state off the
 * camera's Scene_mode01. Dispose fails any test during which game code logged an error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// The jobs of the shop (Scene_mode01), played through the player in real time (the fades wait on the clock).
public class ShopJobTests : IDisposable
{
	// no game code threw during the job
	public void Dispose() { Assert.Empty(Engine.Errors); }

	/// <summary>
	/// Every line the engine prints lands here; the leaving tests look for "prefs saved".
	/// </summary>
	List<string> m_Lines = new List<string>();
	GamePlayer m_Player;
	GameData m_Data;
	string m_Dir;

	// A fresh game past the shop's first guides (unless told otherwise), then the shop.
	void Open(Action<GameData> setup = null)
	{
		// Each test starts from a fresh folder, which becomes the player's data folder.
		m_Dir = JobTestKit.Fresh("shop-job-test");
		Engine.Output = m_Lines.Add;
		m_Player = new GamePlayer(m_Dir);
		// A new process comes before getInstance so the flags below go into that process's game
		// data.
		JobTestKit.NewProcess();
		m_Data = GameData.getInstance();
		// Pairs of flag index and value. Flags 2 and 8 are the ones the guide tests later reset to
		// 0 to bring their dialogs back.
		foreach (int[] f in new[] { new[] { 1, 1 }, new[] { 7, 8 }, new[] { 2, 1 }, new[] { 8, 8 }, new[] { 9, 1 } })
			m_Data.setGameFlagAtIndex(f[0], f[1]);
		// Setup runs after the defaults so it can override them, and before the level is built so
		// the shop starts from its values.
		if (setup != null) setup(m_Data);
		Engine.BuildLevel("Scene_mode01S");
		// Two seconds covers the scene's opening fade, which waits on the clock.
		m_Player.Wait(2f);
	}

	void Tap(string name, float seconds = 1f) { JobTestKit.Tap(m_Player, name, seconds); }

	string DialogText() { return JobTestKit.DialogText(m_Player); }

	void AssertDialog(string key) { Assert.Equal(TextUtil.getTargetString(key), DialogText()); }

	/// <summary>
	/// Looked up on each use, so it always reads the component of the scene currently built.
	/// </summary>
	Scene_mode01 Shop { get { return Camera.main.GetComponent<Scene_mode01>(); } }

	// A category of the top menu, then a slot of its page.
	void Item(string category, int slot)
	{
		// The category tap waits 1.5 s for the page to open before the slot button can be tapped.
		Tap(category, 1.5f);
		Tap("・商品_" + slot + ":・商品枠");
	}

	[Fact]
	public void EachCategoryPagesItsItemsAndTheArrowsWrapAround()
	{
		Open();
		string[] menus = { "・原木:有効", "・加湿器:有効", "・保温器:有効", "・照明器:有効" };
		// From page 0 the left arrow wraps to the last page (18 for the first category, 8 for the
		// others), and the right arrow from there wraps back to 0.
		int[] lastPage = { 18, 8, 8, 8 };
		for (int i = 0; i < menus.Length; i++) {
			Tap(menus[i], 1.5f);
			Assert.Equal(i, Shop.itemType);
			Assert.Equal(0, Shop.pageNum);
			Tap("・←:有効", 0.5f);
			Assert.Equal(lastPage[i], Shop.pageNum);
			Tap("・→:有効", 0.5f);
			Assert.Equal(0, Shop.pageNum);
			Tap("・→:有効", 0.5f);
			Assert.Equal(1, Shop.pageNum);
			Tap("・戻る:有効", 1.5f);
		}
	}

	[Fact]
	public void ALockedItemNamesTheMushroomThatUnlocksIt()
	{
		Open();
		Item("・保温器:有効", 3);
		// Slot 3 of the heaters is locked, and the dialog fills the %d of its text with 2.
		Assert.Equal(TextUtil.getTargetString("mode01.必要なめこ").Replace("%d", "2"), DialogText());
	}

	[Fact]
	public void BuyingTakesThePriceAndMarksTheItemAndTooLittleMoneyChangesNothing()
	{
		// Flag value 1 shows the item for sale and 2 marks it owned; slot 2 of the humidifiers is
		// item 41 and slot 3 is item 42.
		Open(d => { d.moneySeason_[0] = 120; d.setItemFlagAtIndex(41, 1); d.setItemFlagAtIndex(42, 1); });
		Item("・加湿器:有効", 2);
		AssertDialog("mode01.アイテム2");
		Tap("・ＯＫ:有効");
		AssertDialog("mode01.開発する？");
		Tap("・はい:有効");
		AssertDialog("mode01.使用する？");
		Assert.Equal(2, m_Data.getItemFlagAtIndex(41));
		// Buying item 41 takes 100 from counter 0, leaving 20 of the 120.
		Assert.Equal(new[] { 20, 0, 0, 0 }, m_Data.moneySeason_);
		// Declining use leaves the starting humidifier 40 equipped, as the final assert checks.
		Tap("・いいえ:有効");
		Tap("・ＯＫ:有効");
		Tap("・商品_3:・商品枠");
		Tap("・ＯＫ:有効");
		Tap("・はい:有効");
		// Item 42 costs more than the 20 left, so the purchase is refused and neither its flag nor
		// the counters change.
		AssertDialog("mode01.Np不足");
		Assert.Equal(1, m_Data.getItemFlagAtIndex(42));
		Assert.Equal(new[] { 20, 0, 0, 0 }, m_Data.moneySeason_);
		Assert.Equal(40, m_Data.humiType);
	}

	[Fact]
	public void EquippingInTheSeasonSwapsTheDevice()
	{
		Open(d => d.setItemFlagAtIndex(42, 2));
		Item("・加湿器:有効", 3);
		Tap("・ＯＫ:有効");
		AssertDialog("mode01.設備変更");
		Tap("・はい:有効");
		AssertDialog("mode01.変更完了");
		// Item 42 is equipped directly and the season stays 0, as no change of season is asked
		// for.
		Assert.Equal(42, m_Data.humiType);
		Assert.Equal(0, m_Data.season);
	}

	[Fact]
	public void EquippingFromAnotherSeasonAsksThenMovesAllThreeDevicesAndTheSeason()
	{
		// Owns items 45, 85, 86 and 124; the light on page 1, slot 1, is taken from another
		// season.
		Open(d => { foreach (int i in new[] { 45, 85, 86, 124 }) d.setItemFlagAtIndex(i, 2); });
		Tap("・照明器:有効", 1.5f);
		Tap("・→:有効", 0.5f);
		Tap("・商品_1:・商品枠");
		Tap("・ＯＫ:有効");
		Tap("・はい:有効");
		// While the confirmation is open the season is still 0; only the second yes moves
		// anything.
		AssertDialog("mode01.設備季節変更確認");
		Assert.Equal(0, m_Data.season);
		Tap("・はい:有効");
		AssertDialog("mode01.設備季節変更完了");
		// After the second yes the season is 1, with light 124, humidifier 45 and heater 86
		// equipped together.
		Assert.Equal(new[] { 1, 124, 45, 86 }, new[] { m_Data.season, m_Data.lightType, m_Data.humiType, m_Data.heatType });
	}

	[Fact]
	public void AConsumableStartsItsTimer()
	{
		Open(d => d.moneySeason_[0] = 50);
		Item("・消耗品:有効", 4);
		AssertDialog("mode01.消費4");
		Tap("・ＯＫ:有効");
		AssertDialog("mode01.Np必要");
		Tap("・はい:有効");
		// The consumable in slot 4 becomes keep type 163 with 60 * 24 = 1440 on its timer, and 30
		// is taken from the 50.
		Assert.Equal(163, m_Data.keepType);
		Assert.Equal(60 * 24, m_Data.keepTime, 0);
		Assert.Equal(20, m_Data.moneySeason_[0]);
		// While that consumable runs, choosing another one gives the duplicate-use dialog instead
		// of a sale.
		Tap("・商品_3:・商品枠");
		AssertDialog("mode01.重複使用");
	}

	// The wallpaper list, then the preview of its second wallpaper.
	void PreviewSecondWallpaper()
	{
		Item("・原木:有効", 2);
		// An enabled sample renderer is the sign that the preview is on screen.
		Assert.True(GameObject.Find("サンプル").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void AWallpaperIsPreviewedBoughtIntoTheGalleryAndSavedAgain()
	{
		// The server runs for the length of the block and is stopped when it is disposed.
		using (JobTestKit.StartServer(Path.Combine(Path.GetTempPath(), "shop-job-store"))) {
			Open(d => d.moneySeason_[1] = 150);
			PreviewSecondWallpaper();
			Tap("・購入:有効");
			AssertDialog("mode01.壁紙購入する？");
			// Three seconds leaves time for the purchase to reach the server and for the image to
			// be written.
			Tap("・はい:有効", 3f);
			AssertDialog("mode01.壁紙購入した");
			string saved = Path.Combine(Application.persistentDataPath, "gallery", "wallpaper_02.png");
			Assert.True(File.Exists(saved));
			// The wallpaper costs 100 from counter 1, and its item flag 1 goes from 1 to 2.
			Assert.Equal(new[] { 0, 50, 0, 0 }, m_Data.moneySeason_);
			Assert.Equal(2, m_Data.getItemFlagAtIndex(1));
			Tap("・ＯＫ:有効");
			// Deleting the file proves that the later save writes it again.
			File.Delete(saved);
			Tap("・保存:有効");
			AssertDialog("mode01.壁紙保存する？");
			Tap("・はい:有効", 3f);
			AssertDialog("mode01.壁紙保存した");
			Assert.True(File.Exists(saved));
			// Saving again costs nothing: counter 1 stays at 50.
			Assert.Equal(50, m_Data.moneySeason_[1]);
		}
	}

	[Fact]
	public void AWallpaperBoughtWithTheServerStoppedShowsTheConnectionError()
	{
		Open(d => d.moneySeason_[1] = 150);
		PreviewSecondWallpaper();
		Tap("・購入:有効");
		Tap("・はい:有効", 3f);
		// With no server started the connection error from the mode03 texts shows, and neither the
		// money nor the flag changes.
		AssertDialog("mode03.通信エラー");
		Assert.Equal(150, m_Data.moneySeason_[1]);
		Assert.Equal(1, m_Data.getItemFlagAtIndex(1));
	}

	[Fact]
	public void TheFirstVisitOffersTheHowTo()
	{
		// Flag 2 at 0 brings back the offer of the how-to; closing it sets the flag to 1.
		Open(d => d.setGameFlagAtIndex(2, 0));
		AssertDialog("mode01.解説を読む？");
		Tap("・はい:有効");
		Assert.True(Camera.main.GetComponent<seqToTutorial>().tutorial_active());
		Tap("・戻る／解説／有効", 1.5f);
		AssertDialog("mode01.再度読む");
		Tap("・ＯＫ:有効");
		Assert.Equal(1, m_Data.gameFlagAtIndex(2));
	}

	[Fact]
	public void NewEquipmentIsMarkedSeenAndACompletedCollectionUnlocksWallpapers()
	{
		// Flag 8 at 0 lets the new equipment be marked seen, which sets it to 8; flag 4 at 2
		// brings the wallpaper unlock dialog, after which flag 2 is 2.
		Open(d => { d.setGameFlagAtIndex(8, 0); d.setGameFlagAtIndex(4, 2); });
		Assert.Equal(8, m_Data.gameFlagAtIndex(8));
		AssertDialog("mode01.壁紙アンロック");
		Assert.Equal(2, m_Data.gameFlagAtIndex(2));
	}

	[Fact]
	public void EscapeClosesThePreviewThenTheListThenLeavesSaving()
	{
		Open();
		PreviewSecondWallpaper();
		// Each Escape undoes one level: first the preview, then the list (shopEventMode -1), then
		// the shop itself, saving as it leaves.
		m_Player.Key("Escape");
		m_Player.Wait(1f);
		Assert.False(GameObject.Find("サンプル").GetComponent<Renderer>().enabled);
		m_Player.Key("Escape");
		m_Player.Wait(1.5f);
		Assert.Equal(-1, Shop.shopEventMode);
		m_Player.Key("Escape");
		m_Player.Wait(2f);
		Assert.Equal("Scene_mode00S", Engine.LoadedLevel);
		Assert.Contains("prefs saved", m_Lines);
	}

	[Fact]
	public void TheMenuBarLeavesSaving()
	{
		Open();
		// The menu-bar button leaves for Scene_mode02S and saves the preferences on the way.
		Tap("・図鑑:有効", 2f);
		Assert.Equal("Scene_mode02S", Engine.LoadedLevel);
		Assert.Contains("prefs saved", m_Lines);
	}
}
