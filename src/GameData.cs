using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The one game state every scene reads and changes; DataSave saves and loads it field by field.
/// A new instance is the first state of a new game. Times of drink and life support are minutes.
/// </summary>
public class GameData
{
	public enum ENUM_WALLPAPER_PLATFORM
	{
		EWP_ANDROID,
	}

	/// <summary>
	/// Nothing fills the caches, so every lookup misses and the caller loads the resource itself.
	/// </summary>
	public class Cache<T> where T : class
	{
		public T get(string path)
		{
			return null;
		}
	}

	// 食べ物ごとの生える間隔（秒）と珍しいなめこの率（%）、添字 = feedType
	static readonly int[] FEED_PACE = { 0, 30, 60, 180, 90, 60 };
	static readonly int[] FEED_RARE = { 0, 10, 5, 0, 0, 20 };
	const int FEED_HOURS = 8;			// 食べ物が続く時間
	const int LIFE_HOURS = 24;			// 収穫されないなめこが枯れるまで
	const int MOLD_MAX = 3;				// カビの段階の上限
	const int KEY_MAX = 35;				// 切り番なめこ 1-35 は設備 1-35 を解禁する

	static GameData instance;
	static System.Random random = new System.Random();

	public int season;						// シーズン 0-8
	public int money;						// ラムの保有数
	public int[] moneySeason_;				// 4つの通貨
	public int growStep;					// 成長度
	public int[] growStepSeason;			// シーズンごとの収穫数（32まで）
	public DateTime gameDate;				// 状態を進めた最後の日時
	public DateTime thisDate;				// 今回の日時
	public int feedType;					// エサタイプ 0 = なし
	public DateTime feedDate;				// 餌開始日時
	public DateTime goneDate;				// 餌の終わる日時
	public DateTime bornDate;				// 最後に生えた日時
	public double deadTime;
	public int woodType;
	public DateTime woodDate;
	public int lightType;					// 照明器 120-155
	public int heatType;					// 保温器 80-115
	public int humiType;					// 加湿器 40-75
	public int moldStep;					// カビの段階 0 = なし
	public DateTime moldDate;				// カビが進んだ最後の日時
	public int drugType;					// 160, 161
	public double drugTime;					// 残り分
	public int keepType;					// 162, 163
	public double keepTime;					// 残り分
	public ArrayList namekoItems;			// GameDataNameko 27枠
	public ArrayList moldItems;
	public int[] gameFlag;
	public int[] bornFlag;
	public int[] itemFlag;
	public int[] cropFlag;
	public int isBgsRestored;
	public DateTime lastServerBackUp;
	public long bgsDistgameDate;
	public long bgsDistfeedDate;
	public long bgsDistgoneDate;
	public long bgsDistbornDate;
	public long bgsDistmoldDate;

	public uint newSpeciesDiscoverIndex = uint.MaxValue;
	public bool isClickNewSpeciesDiscoverButton;
	public bool moldDialgFlg;
	public List<AssetBundle> assetBundleList = new List<AssetBundle>();
	public Cache<TextAsset> cacheXML = new Cache<TextAsset>();
	public Cache<Hashtable> cacheHashtable = new Cache<Hashtable>();
	public Cache<TextAsset> cacheTextAsset = new Cache<TextAsset>();

	int m_RareRate = -1;					// -1 = 食べ物の率

	public static GameData getInstance()
	{
		if(instance == null)
		{
			instance = new GameData();
		}
		return instance;
	}

	/// <summary>
	/// The first state: no food, the first device of each kind owned, empty slots, no money.
	/// </summary>
	GameData()
	{
		DateTime now = DateTime.Now;
		moneySeason_ = new int[4];
		growStepSeason = new int[9];
		gameDate = thisDate = feedDate = goneDate = bornDate = woodDate = moldDate = now;
		humiType = 40;
		heatType = 80;
		lightType = 120;
		namekoItems = new ArrayList();
		for(int i = 0; i < 27; i++)
		{
			namekoItems.Add(new GameDataNameko(i));
		}
		moldItems = new ArrayList();
		gameFlag = new int[15];
		bornFlag = new int[Const.INSECT_MAX + 3];
		cropFlag = new int[Const.INSECT_MAX + 3];
		itemFlag = new int[GameDataTable.itemTable_.Length];
		itemFlag[40] = itemFlag[80] = itemFlag[120] = 2;
		for(int i = 160; i < 164; i++)
		{
			itemFlag[i] = 1;
		}
	}

	// 縦長（640x1136）画面なら true
	public static bool checkAspect(float aspect)
	{
		return aspect <= 640f / 1136f + 0.01f;
	}

	public static string createWallpaperName(ENUM_WALLPAPER_PLATFORM platform, int key)
	{
		return string.Format("wallpaper_and_{0:00}.png", key);
	}

	// サーバーのアドレス（ただ一つの設定 settings/server）
	public static string stfGetServerUrl()
	{
		TextAsset server = (TextAsset)Resources.Load("settings/server");
		return server.text.Trim();
	}

	// 壁紙はサーバー設定のアドレスの wallpaper/ から
	public static string getLoadWallUrl()
	{
		return stfGetServerUrl() + "wallpaper/";
	}

	// アセットバンドルの保存先、i_bCreate ならフォルダを作る
	public static string stfGetAssetBundleLocalStoragePath(bool i_bCreate)
	{
		string path = Path.Combine(Application.persistentDataPath, "assetbundle") + Path.DirectorySeparatorChar;
		if(i_bCreate)
		{
			Directory.CreateDirectory(path);
		}
		return path;
	}

	public int gameFlagAtIndex(int index) { return gameFlag[index]; }
	public void setGameFlagAtIndex(int index, int value) { gameFlag[index] = value; }
	public int bornFlagAtIndex(int index) { return bornFlag[index]; }
	public void setBornFlagAtIndex(int index, int value) { bornFlag[index] = value; }
	public int cropFlagAtINdex(int index) { return cropFlag[index]; }
	public void setCropFlagAtIndex(int index, int value) { cropFlag[index] = value; }
	public void incCropFlagAtIndex(int index) { cropFlag[index]++; }
	public int getItemFlagAtIndex(int index) { return itemFlag[index]; }
	public void setItemFlagAtIndex(int index, int value) { itemFlag[index] = value; }

	public void addMoneySeason(int[] money)
	{
		for(int i = 0; i < 4; i++)
		{
			moneySeason_[i] += money[i];
		}
	}

	// 値段の4つがすべて足りるか
	public bool hasMoneySeason(int[] price)
	{
		for(int i = 0; i < 4; i++)
		{
			if(moneySeason_[i] < price[i])
			{
				return false;
			}
		}
		return true;
	}

	public void subMoneySeason(int[] price)
	{
		for(int i = 0; i < 4; i++)
		{
			moneySeason_[i] -= price[i];
		}
	}

	/// <summary>
	/// A harvest pays 10 per season step of the species (x10 with the special effect) into the
	/// counter of its season, of num counters.
	/// </summary>
	public void addMoneySeason_(int type, int num, int effect)
	{
		int sea = speciesSeason(type);
		int pay = 10 * (sea + 1);
		if(effect == 1)
		{
			pay *= 10;
		}
		moneySeason_[sea % num] += pay;
	}

	// 切り番なめこ n は設備 n のシーズン、珍しいなめこ 36- は2種ずつ各シーズン
	static int speciesSeason(int type)
	{
		if(type <= KEY_MAX)
		{
			return type / 4;
		}
		return (type - KEY_MAX - 1) / 2;
	}

	// ★グレード: シーズンの収穫8回ごとに1つ（0-4）
	public int grade()
	{
		return growStepSeason[season] / 8;
	}

	// 収穫を今のシーズンに数える
	public void grade_check(int type)
	{
		if(growStepSeason[season] < 32)
		{
			growStepSeason[season]++;
		}
	}

	public bool isKeyNameko(int type)
	{
		return 1 <= type && type <= KEY_MAX;
	}

	// 切り番なめこ n は設備 n（41 + grade, grade = n - 1）を解禁する
	public int getKeyNamekoGrade(int type)
	{
		return type - 1;
	}

	// シーズンとタイプ内の番号の設備を解禁するなめこ番号
	public int getKeyNamekoNo(int season, int indexInType)
	{
		return season * 4 + indexInType % 4;
	}

	// ゲームデータ保存
	public void timingSave()
	{
		new DataSave().save();
	}

	// エサを替えると FEED_HOURS 続き、なめこはそこから生える
	public void setFeedType(int type)
	{
		DateTime now = DateTime.Now;
		feedType = type;
		feedDate = now;
		goneDate = now.AddHours(FEED_HOURS);
		bornDate = now;
	}

	public void setDrugTime(int minutes)
	{
		drugTime = minutes;
	}

	public void setKeepTime(int minutes)
	{
		keepTime = minutes;
	}

	public void DebugRareRateUp()
	{
		m_RareRate = 100;
	}

	public void DebugRareRateNormal()
	{
		m_RareRate = -1;
	}

	/// <summary>
	/// Brings the state from gameDate up to now; effectList (or null) holds the special-effect
	/// particles of the slots, hidden when a slot empties.
	/// </summary>
	public void secUpDate(ArrayList effectList)
	{
		DateTime now = DateTime.Now;
		double minutes = (now - gameDate).TotalMinutes;
		thisDate = now;
		gameDate = now;

		// ドリンクと生命維持装置は分単位で減り、0で終わる
		drugTime = Math.Max(0, drugTime - minutes);
		if(drugTime == 0) drugType = 0;
		keepTime = Math.Max(0, keepTime - minutes);
		if(keepTime == 0) keepType = 0;

		// 餌がある間、FEED_PACE 秒ごとに空き枠（type 0）へなめこが1つ生える
		if(feedType != 0)
		{
			DateTime until = (goneDate < now) ? goneDate : now;
			while(bornDate.AddSeconds(FEED_PACE[feedType]) <= until)
			{
				bornDate = bornDate.AddSeconds(FEED_PACE[feedType]);
				GameDataNameko slot = prvEmptySlot();
				if(slot == null)
				{
					bornDate = until;
					break;
				}
				prvSprout(slot, bornDate);
			}
		}

		// 餌は goneDate で終わる
		if(feedType != 0 && goneDate <= now)
		{
			feedType = 0;
		}

		// 収穫されないなめこは LIFE_HOURS で枯れる（生命維持装置の間は枯れない）
		if(keepTime == 0)
		{
			foreach(GameDataNameko item in namekoItems)
			{
				if(item.type != 0 && item.mode < 2 && item.deadDate <= now)
				{
					item.dead(effectList);
				}
			}
		}

		// ドリンクがないとカビが1日に1段階進み（MOLD_MAX まで）、ドリンクで消える
		if(drugTime > 0)
		{
			moldStep = 0;
			moldDate = now;
		}
		else
		{
			while(moldStep < MOLD_MAX && moldDate.AddDays(1) <= now)
			{
				moldDate = moldDate.AddDays(1);
				moldStep++;
			}
		}
	}

	GameDataNameko prvEmptySlot()
	{
		foreach(GameDataNameko item in namekoItems)
		{
			if(item.type == 0)
			{
				return item;
			}
		}
		return null;
	}

	// 種類: 使用中の設備の1つ（番号 + 1）、珍しい率ならシーズンの珍しいなめこ（特別エフェクト付き）
	void prvSprout(GameDataNameko slot, DateTime date)
	{
		int rare = (m_RareRate < 0) ? FEED_RARE[feedType] : m_RareRate;
		if(random.Next(100) < rare)
		{
			slot.type = KEY_MAX + 1 + season * 2 + random.Next(2);
			slot.effect = 1;
		}
		else
		{
			int[] devices = { humiType - 40, heatType - 80, lightType - 120 };
			slot.type = devices[random.Next(3)] + 1;
			slot.effect = 0;
		}
		slot.image = (slot.type - 1) % 27;
		slot.mode = 0;
		slot.bornDate = date;
		slot.deadDate = date.AddHours(LIFE_HOURS);
	}
}
