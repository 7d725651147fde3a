/*
 * Checks GameData's rules without any scene: the four money counters, what secUpDate does with
 * elapsed time (sprouting, timers running down, withering, mold), the key-species unlocks and the
 * layout of the item table. NewGame starts each check from a new process's game data, and Slot
 * reads one mushroom slot. Times are set relative to DateTime.Now, so each secUpDate call sees a
 * known gap. The last test points Resources at a temporary layout and restores the folder and
 * engine in a finally.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

// Game state: the four counters, the passing of time (secUpDate), the key-species unlock, the shop table.
public class StateTests
{
	static GameData NewGame()
	{
		// A new process first, so getInstance returns fresh data rather than another test's.
		JobTestKit.NewProcess();
		return GameData.getInstance();
	}

	static GameDataNameko Slot(GameData gd, int i) { return (GameDataNameko)gd.namekoItems[i]; }

	[Fact]
	public void PayingAndSpendingAcrossTheFourCounters()
	{
		GameData gd = NewGame();
		gd.addMoneySeason(new int[] { 100, 50, 0, 0 });
		gd.addMoneySeason_(5, 4, 0);		// species 5 unlocks item 5, season 1: 20 into counter 1
		gd.addMoneySeason_(5, 4, 1);		// the special effect pays ten times
		// Counter 1 holds 50 + 20 + 20 * 10 = 270 after the plain and the special payment.
		Assert.Equal(new int[] { 100, 270, 0, 0 }, gd.moneySeason_);

		int[] price = { 100, 270, 0, 0 };
		// A price equal to the holdings is accepted, and paying it leaves every counter at exactly
		// zero.
		Assert.True(gd.hasMoneySeason(price));
		gd.subMoneySeason(price);
		Assert.Equal(new int[] { 0, 0, 0, 0 }, gd.moneySeason_);
		// One unit asked of an empty counter fails even though the others are also zero.
		Assert.False(gd.hasMoneySeason(new int[] { 0, 0, 0, 1 }));
	}

	[Fact]
	public void FoodSproutsMushroomsOfTheDevicesUntilItEnds()
	{
		GameData gd = NewGame();
		gd.humiType = 44; gd.heatType = 84; gd.lightType = 124;	// offset 4 everywhere: species 5
		gd.setFeedType(3);											// 180 s a mushroom, no rare ones
		gd.bornDate = DateTime.Now.AddSeconds(-1000);
		gd.goneDate = DateTime.Now.AddSeconds(-600);				// 400 s of food: two sprouts
		// A null effects list is accepted when no mushroom has to wither.
		gd.secUpDate(null);
		// Food that ran out sets feedType back to 0.
		Assert.Equal(0, gd.feedType);
		// 400 s at 180 s a mushroom gives two whole sprouts, in slots 0 and 1, both in mode 0 and
		// of species 5; slot 2 stays empty.
		Assert.Equal(5, Slot(gd, 0).type);
		Assert.Equal(0, Slot(gd, 0).mode);
		Assert.Equal(5, Slot(gd, 1).type);
		Assert.Equal(0, Slot(gd, 2).type);

		gd = NewGame();
		// With the rare rate raised, season 2 and food 1, 31 s gives one sprout, a rare species of
		// 40 or 41 with effect 1; the food is still running.
		gd.DebugRareRateUp();
		gd.season = 2;
		gd.setFeedType(1);
		gd.bornDate = DateTime.Now.AddSeconds(-31);
		gd.secUpDate(null);
		Assert.Equal(1, gd.feedType);
		Assert.InRange(Slot(gd, 0).type, 40, 41);					// the season's rare pair
		Assert.Equal(1, Slot(gd, 0).effect);
		Assert.Equal(0, Slot(gd, 1).type);
	}

	[Fact]
	public void DrinkAndLifeSupportRunDown()
	{
		GameData gd = NewGame();
		// Times are in minutes: after 90 minutes the 60-minute drink has ended and cleared its
		// type, while the 720-minute keep has 630 left, give or take one for the clock.
		gd.drugType = 161; gd.setDrugTime(60);
		gd.keepType = 162; gd.setKeepTime(720);
		gd.gameDate = DateTime.Now.AddMinutes(-90);
		gd.secUpDate(null);
		Assert.Equal(0, gd.drugType);
		Assert.Equal(0, gd.drugTime);
		Assert.Equal(162, gd.keepType);
		Assert.InRange(gd.keepTime, 629, 631);
	}

	[Fact]
	public void UnharvestedMushroomsWitherUnlessLifeSupportRuns()
	{
		GameData gd = NewGame();
		GameObject particle = new GameObject("effect_nameko_0");
		ArrayList effects = new ArrayList { particle };
		// An unharvested mushroom past its deadDate: type 5, mode 1, with an effect.
		Slot(gd, 0).type = 5; Slot(gd, 0).mode = 1; Slot(gd, 0).effect = 1;
		Slot(gd, 0).deadDate = DateTime.Now.AddMinutes(-1);
		gd.setKeepTime(60);
		// While keep time remains, the mushroom survives its deadDate.
		gd.secUpDate(effects);
		Assert.Equal(5, Slot(gd, 0).type);

		gd.setKeepTime(0);
		gd.secUpDate(effects);
		// With no keep time it withers: type 0, mode 3, and its particle in the effects list is
		// switched off.
		Assert.Equal(0, Slot(gd, 0).type);
		Assert.Equal(3, Slot(gd, 0).mode);
		Assert.False(particle.activeSelf);
	}

	[Fact]
	public void MoldRisesDailyWithoutDrinkAndADrinkClearsIt()
	{
		GameData gd = NewGame();
		gd.moldDate = DateTime.Now.AddDays(-2.5);
		gd.secUpDate(null);
		// Mold rises once per whole day: 2.5 days give 2, while 10 days give only 3.
		Assert.Equal(2, gd.moldStep);
		gd.moldDate = DateTime.Now.AddDays(-10);
		gd.secUpDate(null);
		Assert.Equal(3, gd.moldStep);

		gd.setDrugTime(60);
		gd.secUpDate(null);
		// Any drink time clears the mold back to 0.
		Assert.Equal(0, gd.moldStep);
	}

	[Fact]
	public void KeySpeciesUnlocksTheNextDevicesAsTheShopNamesThem()
	{
		GameData gd = NewGame();
		Assert.True(gd.isKeyNameko(5));
		Assert.False(gd.isKeyNameko(36));
		int grade = gd.getKeyNamekoGrade(5);
		Assert.Equal(45, 41 + grade);						// humidifier 45: season 1, grade 1
		Assert.Equal(5, gd.getKeyNamekoNo(1, 45 - 40));		// the shop asks for species 5
		// Item flag 2 means owned; 45 stays 0 until its key species is found.
		Assert.Equal(2, gd.getItemFlagAtIndex(40));			// the first device of each kind is owned
		Assert.Equal(0, gd.getItemFlagAtIndex(45));
	}

	[Fact]
	public void TableIndexRangesAsTheShopReadsThem()
	{
		GameDataTable.tagItemData_[] table = GameDataTable.itemTable_;
		// The table holds 4 + 126 items besides the wallpapers, leaving 76.
		int wallpapers = table.Length - 4 - 126;
		Assert.Equal(76, wallpapers);
		Assert.Equal(170, table[40 - 40 + 170].itemIndex);	// wallpaper 41 continues at 170
		// The last wallpaper, index 75, sits at 75 - 40 + 170 = 205, the last entry of the table.
		Assert.Equal(table.Length - 1, table[wallpapers - 1 - 40 + 170].itemIndex);
		Assert.Equal(new int[] { 0, 200, 0, 0 }, table[45].price);	// (grade 1 + 1) * 50 * (season 1 + 1), counter 1
		Assert.Equal(new int[] { 30, 0, 0, 0 }, table[160].price);
	}

	[Fact]
	public void SlotMotionsMoveTheSlotsOwnObjectUntilItDies()
	{
		// The folder is kept so the finally can restore it for other tests.
		string folder = Resources.folder;
		string dir = Path.Combine(Path.GetTempPath(), "state-test");
		Directory.CreateDirectory(Path.Combine(dir, "layout"));
		// Each motion drives curve 1 of the joint 本体 from 0 at frame 0 to 2 at frame 10; three
		// copies under different names fill the layout file.
		string motion = "<motion name='{0}' max='10'><joint bind='本体'><curve id='1'>"
			+ "<key frame='0' value='0'/><key frame='10' value='2'/></curve></joint></motion>";
		File.WriteAllText(Path.Combine(dir, "layout", "layout_mode00.xml"), "<layout>"
			+ string.Format(motion, "生える") + string.Format(motion, "アイドル") + string.Format(motion, "収穫") + "</layout>");
		// The engine is reset before the folder switch so the layout is read from the temporary
		// folder.
		Engine.Reset();
		Resources.folder = dir;
		try {
			GameDataNameko slot = Slot(NewGame(), 0);
			NodeObject node = new NodeObject();
			// The node takes the name that slot 0 binds to, and it needs a translation array.
			node.objectName = GameDataNameko.getBindGameObjectName(0);
			node.self = new GameObject(node.objectName);
			node.translation = new float[] { 0, 0, 0 };
			slot.nodeObjectArray = new ArrayList { node };
			// These run in order: the slot takes its objects, binds its motions to them, then
			// grows.
			slot.setGameObjectIntoSelf();
			slot.bindGameObject();
			slot.namekoGrow();
			MotionValue grow = slot.getMotionValueWithName("生える");
			// Growing starts the 生える motion only; アイドル stays stopped.
			Assert.True(grow.movedFlg);
			Assert.False(slot.getMotionValueWithName("アイドル").movedFlg);
			grow.framePosition = 10;
			grow.moveMotions[0].setMotion();
			// At frame 10, the last key, scale x is 2.
			Assert.Equal(2f, node.self.transform.localScale.x);

			// Dying stops the running motion and puts the slot in mode 3.
			slot.dead(null);
			Assert.False(grow.movedFlg);
			Assert.Equal(3, slot.mode);
		} finally {
			Resources.folder = folder;
			Engine.Reset();
		}
	}
}
