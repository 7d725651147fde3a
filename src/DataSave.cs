/*
 * Mirrors the GameData singleton's fields, packs them into a flat list of 32-bit words, and writes
 * that list to two save slots or to a byte array for the background service; loading reverses the
 * process. The constructor and init() take a snapshot of GameData. createSave() turns every field
 * into words in one fixed order, and setLoad() must consume them in exactly that order before
 * intoGameData() copies the results back. saveDataArray is the shared working buffer: createSave
 * fills it, load or setBgsLoadData fill it from storage, and setLoad empties it from the front.
 * The format stores no lengths or tags, so the item lists and flag arrays must have the same sizes
 * at load as at save. A second group of helpers stores arrays, times and item lists directly in
 * PlayerPrefs under indexed keys.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The m_ fields are a staging area between GameData and the word list. init() or readGameData()
/// refresh them before a save, and intoGameData() writes them back after a load.
/// </summary>
public class DataSave
{

	// ゲームデータ
	GameData gameData;

	// データセットセーブ用
	List<uint> saveDataArray;

	/* 各種ステータスデータ */
	long dateLong;		//　日時Long型変換用
	/// <summary>
	/// Written as the first word of every record, as a float's four bytes. setLoad reads it back
	/// into this field, but intoGameData does not pass it on.
	/// </summary>
	float m_version;				// バージョン
	int m_season;						// シーズン
	int m_money;						// ラムの保有数
	int[] m_moneySeason;				// シーズン累計
	int m_growStep;						// 成長度
	int[] m_growStepSeason;				// シーズン成長度
	DateTime m_gameDate;				// ゲーム開始日時
	int m_feedType;						// エサタイプ
	DateTime m_feedDate;				// 餌開始日時
	DateTime m_goneDate;				// 死ぬまでの時間
	DateTime m_bornDate;				// 生まれてからの時間
	/// <summary>
	/// The doubles m_deadTime, m_drugTime and m_keeyTime take two words each, as do the DateTime
	/// fields, which are saved as their Ticks.
	/// </summary>
	double m_deadTime;					// 死んだ日時
	int m_woodType;						// 床材タイプ
	DateTime m_woodDate;				// 床材の使用日時
	int m_lightType;						// ディスプレイタイプ
	int m_heatType;						// ヒートマット
	int m_humiType;						// 加湿設定
	int m_moldStep;						// カビ掃除
	DateTime m_moldDate;				// カビ掃除日時
	int m_drugType;							// 薬品種類
	double m_drugTime;							// 薬品使用日時
	int m_keepType;						// 水槽保育中
	double m_keeyTime;							// 水槽保育日時
	/// <summary>
	/// namekoItems elements are cast to GameDataNameko and moldItems elements are unboxed as float,
	/// so the lists must hold exactly those types.
	/// </summary>
	ArrayList m_namekoItems;			// ナメコ保有状態
	ArrayList m_moldItems;				// カビの危険度
	// シナリオ 　フィルム
	// 0		: ステータスポーンフラグ
	// 1 ~ 2	： タッチフラグ
	// 3		: やらし
	// 4		: 虹
	int[] m_gameFlg;// ゲーム内での各種フィルムフラグ
	//ベビーますターフィルム
	// 0		: ヒーターシーク終了時フラグ
	// 1		: ベビー切り替わりフラグ
	// 2		: ヒートマットシーク終了時フラグ
	// 3		: ヒートマット認知後シーク終了時フラグ
	// 4		: ヒートマット削除時シーク終了時フラグ
	// 5		: 2つ目のLEDプロテクター取得したフラグ
	// 6		：ベビーナメコ孵化時フラグ
	// 7		: 幼体になったフラグ
	int[] m_bornFlg;// ベビーアクションで適用される各種フィルムフラグ
	//アイテム出現フラグ
	// 0		: 大人出現
	// 1		: かわいい出現
	// 5		: シナリオのフラグ？　・・・初回再生時
	// 6		: かわいい場合
	// 　		: 口枠、目枠　変更時
	// 7		: 子供になった時の全身と目枠表示用のシナリオフラグ
	// 0 - 8	 : 幼体になってから子どもになる時までの各アイテムのフラグ
	int[] m_itemFlg;// アイテム出現残数フラグ
	/// <summary>
	/// The four flag arrays are saved in the order game, born, item, crop, one word per element.
	/// Their lengths come from the arrays themselves and are not stored in the file.
	/// </summary>
	int[] m_cropFlg;				// 作物の収穫・出現フラグ

	// BackgroundService

	int m_isBgsRestored;					// バックグラウンドサービスが書き込んだ値を復元したかどうか
	/// <summary>
	/// Saved as its Ticks in two words, after the isBgsRestored word that follows the flag arrays.
	/// </summary>
	DateTime m_LastServerBackUp;
	/// <summary>
	/// The five bgsDist values are plain longs, saved and restored as raw 8-byte numbers and never
	/// turned into DateTime here. Together they make up the last ten words of the record.
	/// </summary>
	long m_bgsDistgameDate;
	long m_bgsDistfeedDate;
	long m_bgsDistgoneDate;
	long m_bgsDistbornDate;
	long m_bgsDistmoldDate;
	
	/* ステータスのロードとセーブ */
	public DataSave ()
	{
		// getInstance may return null. In that case init() is skipped and every snapshot field
		// keeps its default value, so the arrays and lists stay null.
		gameData = GameData.getInstance();
		if(gameData != null) 
		{
			init();
		}
	}

	/// <summary>
	/// Copies every value that createSave writes out of GameData. A save therefore reflects
	/// GameData as of the last init() or readGameData(), not any later changes.
	/// </summary>
	private void init()
	{
		// セーブ用配列の初期化
		if(saveDataArray != null) saveDataArray = null;

		dateLong = 0;
		m_version = 10108f;			// バージョン
		m_season = gameData.season;						// シーズン
		m_money = gameData.money;						// ラムの保有数
		m_moneySeason = gameData.moneySeason_;			// シーズン累計
		m_growStep = gameData.growStep;					// 成長度
		m_growStepSeason = gameData.growStepSeason;		// シーズン成長度
		m_gameDate = gameData.gameDate;					// ゲーム開始日時
		m_feedType = gameData.feedType;					// エサタイプ
		m_feedDate = gameData.feedDate;					// 餌開始日時
		m_goneDate = gameData.goneDate;					// 死ぬまでの時間
		m_bornDate = gameData.bornDate;					// 生まれてからの時間
		m_deadTime = gameData.deadTime;					// 死んだ日時
		m_woodType = gameData.woodType;					// 床材タイプ
		m_woodDate = gameData.woodDate;					// 床材の使用日時
		m_lightType = gameData.lightType;					// ディスプレイタイプ
		m_heatType = gameData.heatType;					// ヒートマット
		m_humiType = gameData.humiType;					// 加湿設定
		m_moldStep = gameData.moldStep;					// カビ掃除
		m_moldDate = gameData.moldDate;					// カビ掃除日時
		m_drugType = gameData.drugType;					// 薬品種類
		m_drugTime = gameData.drugTime;					// 薬品使用日時
		m_keepType = gameData.keepType;					// 水槽保育中
		m_keeyTime = gameData.keepTime;					// 水槽保育日時
		m_namekoItems = gameData.namekoItems;			// ナメコ保有状態
		m_moldItems = gameData.moldItems;				// カビの危険度
		m_gameFlg = gameData.gameFlag;					// ゲーム内での各種フィルムフラグ
		m_bornFlg = gameData.bornFlag;					// ゲーム内での各種フィルムフラグ
		m_itemFlg = gameData.itemFlag;					// ゲーム内での各種フィルムフラグ
		m_cropFlg = gameData.cropFlag;					// ゲーム内での各種フィルムフラグ

		m_isBgsRestored		= gameData.isBgsRestored;			// BS用のセーブデータを復元済みか
		m_LastServerBackUp 	= gameData.lastServerBackUp;
		m_bgsDistgameDate	= gameData.bgsDistgameDate;
		m_bgsDistfeedDate	= gameData.bgsDistfeedDate;
		m_bgsDistgoneDate	= gameData.bgsDistgoneDate;
		m_bgsDistbornDate	= gameData.bgsDistbornDate;
		m_bgsDistmoldDate	= gameData.bgsDistmoldDate;
	}

	/* save */
	public void save()
	{
		// createSave rebuilds saveDataArray from the snapshot fields, and the same list goes to
		// both slots. This makes SaveData2 an identical backup that load() falls back to.
		createSave();

		// 【追加】保存処理	
		FileIo.ext_save("SaveData1", saveDataArray);
		
		// ディレクトリ２に保存１のデータを保存
		FileIo.ext_save("SaveData2", saveDataArray);


		// Flushes PlayerPrefs. The list is then dropped, because the next save or load builds a
		// new one.
		PlayerPrefs.Save();
		saveDataArray = null;
	}

	public byte[] getBgsByte()
	{
		// Builds the same word list as save(), but hands it to FileIo.getBgsSaveData to become
		// bytes instead of writing it; saveDataArray stays filled afterwards.
		createSave();

		return FileIo.getBgsSaveData(this.saveDataArray);
	}

	void createSave()
	{
		// セーブ用配列の初期化
		saveDataArray = new List<uint>();

		// Only growStepSeason[0..4] have their own words. Entries 5..8 travel in gameFlag slots
		// 11..14, and slot 10 gets a marker constant that setLoad checks. This must run before
		// m_gameFlg is serialized further down.
		m_gameFlg[10] = 303174162;
		m_gameFlg[11] = m_growStepSeason[5];
		m_gameFlg[12] = m_growStepSeason[6];
		m_gameFlg[13] = m_growStepSeason[7];
		m_gameFlg[14] = m_growStepSeason[8];

		// From here each value becomes one word (int, float) or two (long, double), appended in
		// the order setLoad reads them, so any field moved or added here needs the same change
		// there. Word 0 is the version, words 1 and 2 are season and money, and words 3–6 are the
		// season totals.
		byte[] versionData = BitConverter.GetBytes(m_version);
		convertSaveDataIntoUint(versionData);
		versionData = null;

		byte[] seasonData = BitConverter.GetBytes(m_season);
		convertSaveDataIntoUint(seasonData);
		seasonData = null;

		byte[] moneyData = BitConverter.GetBytes(m_money);
		convertSaveDataIntoUint(moneyData);
		moneyData = null;

		// Exactly four season totals are written, so m_moneySeason needs at least four entries.
		for(int i = 0; i < 4; i++)
		{
			moneyData = BitConverter.GetBytes(m_moneySeason[i]);
			convertSaveDataIntoUint(moneyData);
			moneyData = null;
		}

		byte[] growStepData = BitConverter.GetBytes(m_growStep);
		convertSaveDataIntoUint(growStepData);
		growStepData = null;

		// Five entries, indices 0–4; entries 5–8 go through gameFlag as set above.
		for(int i = 0; i < 5; i++)
		{
			growStepData = BitConverter.GetBytes(m_growStepSeason[i]);
			convertSaveDataIntoUint(growStepData);
			growStepData = null;
		}

		// A DateTime is stored as its Ticks, a long, so it takes two words. The Kind is not kept,
		// and new DateTime(ticks) in setLoad gives Unspecified.
		dateLong = m_gameDate.Ticks;
		byte[] gameDateData = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(gameDateData);
		gameDateData = null;

		byte[] feedTypeData = BitConverter.GetBytes(m_feedType);
		convertSaveDataIntoUint(feedTypeData);
		feedTypeData = null;

		dateLong = m_feedDate.Ticks;
		byte[] feedDateData = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(feedDateData);
		feedDateData = null;

		dateLong = m_goneDate.Ticks;
		byte[] goneDateData = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(goneDateData);
		goneDateData = null;

		dateLong = m_bornDate.Ticks;
		byte[] bornDateData = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(bornDateData);
		bornDateData = null;

		// m_deadTime is a double, written directly as eight bytes (two words) with no Ticks step.
		byte[] deadTimeData = BitConverter.GetBytes(m_deadTime);
		convertSaveDataIntoUint(deadTimeData);
		deadTimeData = null;

		byte[] woodTypeData = BitConverter.GetBytes(m_woodType);
		convertSaveDataIntoUint(woodTypeData);
		woodTypeData = null;

		dateLong = m_woodDate.Ticks;
		byte[] woodDateData = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(woodDateData);
		woodDateData = null;

		byte[] lightData = BitConverter.GetBytes(m_lightType);
		convertSaveDataIntoUint(lightData);
		lightData = null;

		byte[] heatData = BitConverter.GetBytes(m_heatType);
		convertSaveDataIntoUint(heatData);
		heatData = null;

		byte[] humiData = BitConverter.GetBytes(m_humiType);
		convertSaveDataIntoUint(humiData);
		humiData = null;

		byte[] moldStepData = BitConverter.GetBytes(m_moldStep);
		convertSaveDataIntoUint(moldStepData);
		moldStepData = null;

		dateLong = m_moldDate.Ticks;
		byte[] moldDateData = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(moldDateData);
		moldDateData = null;

		byte[] drugTypeData = BitConverter.GetBytes(m_drugType);
		convertSaveDataIntoUint(drugTypeData);
		drugTypeData = null;

		byte[] drugTimeData = BitConverter.GetBytes(m_drugTime);
		convertSaveDataIntoUint(drugTimeData);
		drugTimeData = null;

		byte[] keepTypeData = BitConverter.GetBytes(m_keepType);
		convertSaveDataIntoUint(keepTypeData);
		keepTypeData = null;

		byte[] keepTimeData = BitConverter.GetBytes(m_keeyTime);
		convertSaveDataIntoUint(keepTimeData);
		keepTimeData = null;	

		// The variable-length parts follow: setLoad reads nine words per nameko item and one per
		// mold value, then one word per element of each flag array. No counts are written.
		convertNamekoItemsIntoUint(m_namekoItems);
		convertMoldImtesIntoUint(m_moldItems);
		convertIntArrayIntoUint(m_gameFlg);
		convertIntArrayIntoUint(m_bornFlg);
		convertIntArrayIntoUint(m_itemFlg);
		convertIntArrayIntoUint(m_cropFlg);

		// The trailer is 13 words: isBgsRestored, the last-backup ticks, then the five bgsDist
		// longs.
		byte[] isBgsRestoredData = BitConverter.GetBytes(m_isBgsRestored);
		convertSaveDataIntoUint(isBgsRestoredData);

		dateLong = m_LastServerBackUp.Ticks;
		byte[] lastServerBackUp = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(lastServerBackUp);
		lastServerBackUp = null;

		// These longs are written as they are, not as DateTime ticks.
		dateLong = m_bgsDistgameDate;
		byte[] bgsDistgameDateDatta = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(bgsDistgameDateDatta);
		bgsDistgameDateDatta = null;

		dateLong = m_bgsDistfeedDate;
		byte[] bgsDistfeedDateDatta = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(bgsDistfeedDateDatta);
		bgsDistfeedDateDatta = null;

		dateLong = m_bgsDistgoneDate;
		byte[] bgsDistgoneDateDatta = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(bgsDistgoneDateDatta);
		bgsDistgoneDateDatta = null;

		dateLong = m_bgsDistbornDate;
		byte[] bgsDistbornDateDatta = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(bgsDistbornDateDatta);
		bgsDistbornDateDatta = null;

		dateLong = m_bgsDistmoldDate;
		byte[] bgsDistmoldDateDatta = BitConverter.GetBytes(dateLong);
		convertSaveDataIntoUint(bgsDistmoldDateDatta);
		bgsDistmoldDateDatta = null;

	}

	/// <summary>
	/// Tries SaveData1 first, then SaveData2. If both fail, it writes the current snapshot to both
	/// slots and returns without touching GameData.
	/// </summary>
	public void load()
	{
		saveDataArray = new List<uint>();

		// 1番目のセーブデータから読み込めるかの確認
		if(FileIo.ext_load("SaveData1", saveDataArray) == true)
		{
			RaLogUtil.debugLog("SaveData1 load ok");
		}
		else
		{
			RaLogUtil.debugLog("SaveData1 load err & try SaveData2 load");
			// Emptying the list makes SaveData2's words start at index 0, whatever the failed read
			// left behind.
			saveDataArray.Clear();

			if(FileIo.ext_load("SaveData2", saveDataArray) == true)
			{
				RaLogUtil.debugLog("SaveData2 load ok");
			}
			else
			{
				RaLogUtil.debugLog("SaveData2 load err");
				// With neither slot readable, the values init() took from GameData become the
				// saved state in both slots.
				save();
				saveDataArray = null;
				return;
			}
		}


		// setLoad consumes the list and then pushes the results into GameData.
		setLoad();
	}


	/// <summary>
	/// Parses the background-service bytes into a separate list first. On failure it returns false
	/// and leaves saveDataArray and GameData as they were.
	/// </summary>
	public bool setBgsLoadData(byte[] bytes)
	{
		List<uint> bgsLoadDataArray = new List<uint>();

		if(FileIo.setBgsLoadData(bytes, bgsLoadDataArray))
		{
			this.saveDataArray = bgsLoadDataArray;
			setLoad();

			return true;
		}
		else
			return false;

	}

	/// <summary>
	/// Reads fields back in exactly createSave's order, always from index 0, removing the consumed
	/// words so the list shrinks as it goes. A list shorter than the layout throws
	/// ArgumentOutOfRangeException partway through, after some fields have already changed and
	/// before intoGameData runs.
	/// </summary>
	void setLoad()
	{
		// バージョンの1から4byte目を読み込む
		byte[] versionData = BitConverter.GetBytes(saveDataArray[0]);
		// The word's four bytes are reinterpreted as a float, undoing BitConverter.GetBytes(float)
		// in createSave.
		m_version = BitConverter.ToSingle(versionData, 0);
		saveDataArray.RemoveAt(0);
		versionData = null;

		byte[] seasonData = BitConverter.GetBytes(saveDataArray[0]);
		m_season = BitConverter.ToInt32(seasonData, 0);
		saveDataArray.RemoveAt(0);
		seasonData = null;

		byte[] moneyData = BitConverter.GetBytes(saveDataArray[0]);
		m_money = BitConverter.ToInt32(moneyData, 0);
		saveDataArray.RemoveAt(0);
		moneyData = null;

		for(int i = 0; i < 4; i++)
		{
			moneyData = BitConverter.GetBytes(saveDataArray[0]);
			m_moneySeason[i] = BitConverter.ToInt32(moneyData, 0);
			saveDataArray.RemoveAt(0);
			moneyData = null;
		}

		byte[] growStepData = BitConverter.GetBytes(saveDataArray[0]);
		m_growStep = BitConverter.ToInt32(growStepData, 0);
		saveDataArray.RemoveAt(0);
		growStepData = null;

		for(int i = 0; i < 5; i++)
		{
			growStepData = BitConverter.GetBytes(saveDataArray[0]);
			m_growStepSeason[i] = BitConverter.ToInt32(growStepData, 0);
			saveDataArray.RemoveAt(0);
			growStepData = null;
		}

		// For two-word values, words 0 and 1 are turned back into bytes and joined in that order
		// to rebuild the long's eight bytes. Ticks split into low word then high word on a
		// little-endian machine come back as the same long, because BitConverter uses the host
		// byte order both ways.
		byte[] gameDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] gameDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] gameDate = mergeByteArray(gameDate1,gameDate2);
		dateLong = BitConverter.ToInt64(gameDate, 0);
		m_gameDate = new DateTime(dateLong);
		saveDataArray.RemoveRange(0,2);
		gameDate1 = null;
		gameDate2 = null;

		byte[] feedType = BitConverter.GetBytes(saveDataArray[0]);
		m_feedType = BitConverter.ToInt32(feedType, 0);
		saveDataArray.RemoveAt(0);
		feedType = null;

		byte[] feedDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] feedDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] feedDate = mergeByteArray(feedDate1,feedDate2);
		dateLong = BitConverter.ToInt64(feedDate, 0);
		m_feedDate = new DateTime(dateLong);
		saveDataArray.RemoveRange(0,2);
		feedDate1 = null;
		feedDate2 = null;

		byte[] goneDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] goneDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] goneDate = mergeByteArray(goneDate1,goneDate2);
		dateLong = BitConverter.ToInt64(goneDate, 0);
		m_goneDate = new DateTime(dateLong);
		saveDataArray.RemoveRange(0,2);
		goneDate1 = null;
		goneDate2 = null;

		byte[] bornDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] bornDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] bornDate = mergeByteArray(bornDate1,bornDate2);
		dateLong = BitConverter.ToInt64(bornDate, 0);
		DebugUtil.debugLog("............ dataLange ; " + dateLong);
		m_bornDate = new DateTime(dateLong);
		saveDataArray.RemoveRange(0,2);
		bornDate1 = null;
		bornDate2 = null;

		byte[] deadTime1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] deadTime2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] deadTime = mergeByteArray(deadTime1,deadTime2);
		m_deadTime = BitConverter.ToDouble(deadTime, 0);
		saveDataArray.RemoveRange(0,2);
		deadTime1 = null;
		deadTime2 = null;
		
		byte[] woodType = BitConverter.GetBytes(saveDataArray[0]);
		m_woodType = BitConverter.ToInt32(woodType, 0);
		saveDataArray.RemoveAt(0);
		woodType = null;

		byte[] woodDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] woodDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] woodDate = mergeByteArray(woodDate1,woodDate2);
		dateLong = BitConverter.ToInt64(woodDate, 0);
		m_woodDate = new DateTime(dateLong);
		saveDataArray.RemoveRange(0,2);
		woodDate1 = null;
		woodDate2 = null;

		byte[] lightType = BitConverter.GetBytes(saveDataArray[0]);
		m_lightType = BitConverter.ToInt32(lightType, 0);
		saveDataArray.RemoveAt(0);
		lightType = null;

		byte[] heatType = BitConverter.GetBytes(saveDataArray[0]);
		m_heatType = BitConverter.ToInt32(heatType, 0);
		saveDataArray.RemoveAt(0);
		heatType = null;

		byte[] humiType = BitConverter.GetBytes(saveDataArray[0]);
		m_humiType = BitConverter.ToInt32(humiType, 0);
		humiType = null;
		saveDataArray.RemoveAt(0);
		
		byte[] moldStep = BitConverter.GetBytes(saveDataArray[0]);
		m_moldStep = BitConverter.ToInt32(moldStep, 0);
		moldStep = null;
		saveDataArray.RemoveAt(0);

		byte[] moldDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] moldDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] moldDate = mergeByteArray(moldDate1,moldDate2);
		dateLong = BitConverter.ToInt64(moldDate, 0);
		m_moldDate = new DateTime(dateLong);
		moldDate1 = null;
		moldDate2 = null;
		saveDataArray.RemoveRange(0,2);

		byte[] drugType = BitConverter.GetBytes(saveDataArray[0]);
		m_drugType = BitConverter.ToInt32(drugType, 0);
		saveDataArray.RemoveAt(0);
		drugType = null;

		byte[] drugTime1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] drugTime2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] drugTime = mergeByteArray(drugTime1,drugTime2);
		m_drugTime = BitConverter.ToDouble(drugTime, 0);
		saveDataArray.RemoveRange(0,2);
		drugTime1 = null;
		drugTime2 = null;

		byte[] keepType = BitConverter.GetBytes(saveDataArray[0]);
		m_keepType = BitConverter.ToInt32(keepType, 0);
		saveDataArray.RemoveAt(0);
		keepType = null;

		byte[] keepTime1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] keepTime2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] keepTime = mergeByteArray(keepTime1,keepTime2);
		m_keeyTime = BitConverter.ToDouble(keepTime, 0);
		saveDataArray.RemoveRange(0,2);
		keepTime1 = null;
		keepTime2 = null;

		// The counts here come from the lists and arrays already in memory, not from the file.
		// They must match the sizes used when the file was written, or every later field shifts.
		convertUintIntoNamekoItems();
		convertUintIntoMoldItems();
		convertUintIntoIntArray(m_gameFlg);
		convertUintIntoIntArray(m_bornFlg);
		convertUintIntoIntArray(m_itemFlg);
		convertUintIntoIntArray(m_cropFlg);

		// The 13-word trailer, read in createSave's order.
		byte[] isRestored = BitConverter.GetBytes(saveDataArray[0]);
		m_isBgsRestored = BitConverter.ToInt32(isRestored, 0);
		saveDataArray.RemoveAt(0);

		byte[] lastServerBackTime1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] lastServerBackTime2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] lastServerBackTime = mergeByteArray(lastServerBackTime1,lastServerBackTime2);
		dateLong = BitConverter.ToInt64(lastServerBackTime, 0);
		m_LastServerBackUp = new DateTime(dateLong);
		lastServerBackTime1 = null;
		lastServerBackTime2 = null;
		saveDataArray.RemoveRange(0,2);

		byte[] bgsDistgameDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] bgsDistgameDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] bgsDistgameDate = mergeByteArray(bgsDistgameDate1,bgsDistgameDate2);
		// Kept as a raw long, mirroring createSave.
		m_bgsDistgameDate = BitConverter.ToInt64(bgsDistgameDate, 0);
		bgsDistgameDate1 = null;
		bgsDistgameDate2 = null;
		saveDataArray.RemoveRange(0,2);

		byte[] bgsDistfeedDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] bgsDistfeedDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] bgsDistfeedDate = mergeByteArray(bgsDistfeedDate1,bgsDistfeedDate2);
		m_bgsDistfeedDate = BitConverter.ToInt64(bgsDistfeedDate, 0);
		bgsDistfeedDate1 = null;
		bgsDistfeedDate2 = null;
		saveDataArray.RemoveRange(0,2);

		byte[] bgsDistgoneDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] bgsDistgoneDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] bgsDistgoneDate = mergeByteArray(bgsDistgoneDate1,bgsDistgoneDate2);
		m_bgsDistgoneDate = BitConverter.ToInt64(bgsDistgoneDate, 0);
		bgsDistgoneDate1 = null;
		bgsDistgoneDate2 = null;
		saveDataArray.RemoveRange(0,2);

		byte[] bgsDistbornDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] bgsDistbornDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] bgsDistbornDate = mergeByteArray(bgsDistbornDate1,bgsDistbornDate2);
		m_bgsDistbornDate = BitConverter.ToInt64(bgsDistbornDate, 0);
		bgsDistbornDate1 = null;
		bgsDistbornDate2 = null;
		saveDataArray.RemoveRange(0,2);

		byte[] bgsDistmoldDate1 = BitConverter.GetBytes(saveDataArray[0]);
		byte[] bgsDistmoldDate2 = BitConverter.GetBytes(saveDataArray[1]);
		byte[] bgsDistmoldDate = mergeByteArray(bgsDistmoldDate1,bgsDistmoldDate2);
		m_bgsDistmoldDate = BitConverter.ToInt64(bgsDistmoldDate, 0);
		bgsDistmoldDate1 = null;
		bgsDistmoldDate2 = null;
		saveDataArray.RemoveRange(0,2);

		// Every word has been consumed, so the list is dropped.
		saveDataArray = null;

		// Restores season growth entries 5–8 from the gameFlag slots. For a record without the
		// marker these values are overwritten just below.
		m_growStepSeason[5] = m_gameFlg[11];
		m_growStepSeason[6] = m_gameFlg[12];
		m_growStepSeason[7] = m_gameFlg[13];
		m_growStepSeason[8] = m_gameFlg[14];
		// 前回版チェック
		if(m_gameFlg[10] != 303174162)
		{
			// Records without the marker in gameFlag[10] get 32 for entries 5–8, and some itemFlag
			// entries are set to 2. For i = 5 the indices are 60, 140 and 100; for i = 8 they are
			// 72, 152 and 112, so itemFlag needs more than 152 elements.
			m_growStepSeason[5] = 32;
			m_growStepSeason[6] = 32;
			m_growStepSeason[7] = 32;
			m_growStepSeason[8] = 32;
			for(int i = 5; i <= 8; i++)
			{
				m_itemFlg[40 + i * 4] = 2;
				m_itemFlg[120 + i * 4] = 2;
				m_itemFlg[80 + i * 4] = 2;
			}
		}


		// Runs only after the whole record has been read and adjusted.
		intoGameData();
	}

	/// <summary>
	/// Writes the staged values back to GameData. m_version is not among them.
	/// </summary>
	private void intoGameData()
	{
		gameData.season =  m_season;
		gameData.money = m_money; 
		gameData.moneySeason_ = m_moneySeason;
		gameData.growStep = m_growStep;
		gameData.growStepSeason = m_growStepSeason;		
		gameData.feedType = m_feedType;	
		gameData.gameDate = m_gameDate;	
		gameData.feedDate = m_feedDate;
		gameData.goneDate =m_goneDate;
		gameData.bornDate = m_bornDate;	
		gameData.deadTime = m_deadTime;
		gameData.woodType = m_woodType;
		gameData.woodDate = m_woodDate;
		gameData.lightType = m_lightType;
		gameData.heatType	= m_heatType;
		gameData.humiType	= m_humiType;
		gameData.moldStep = m_moldStep;
		gameData.moldDate = m_moldDate;
		gameData.drugType	= m_drugType;
		gameData.drugTime	= m_drugTime;
		gameData.keepType	= m_keepType;
		gameData.keepTime	= m_keeyTime;
		gameData.namekoItems	= m_namekoItems;
		gameData.moldItems	= m_moldItems;
		gameData.gameFlag	= m_gameFlg;
		gameData.bornFlag = m_bornFlg;
		gameData.itemFlag = m_itemFlg;
		gameData.cropFlag = m_cropFlg;
		gameData.isBgsRestored 		= m_isBgsRestored;
		gameData.lastServerBackUp 	= m_LastServerBackUp;
		gameData.bgsDistbornDate	= m_bgsDistbornDate;
		DebugUtil.debugLog("!!!!!!!! m_bgsDistbornDate" + m_bgsDistbornDate);
		gameData.bgsDistfeedDate	= m_bgsDistfeedDate;
		DebugUtil.debugLog("!!!!!!!! m_bgsDistfeedDate" + m_bgsDistfeedDate);
		gameData.bgsDistgameDate	= m_bgsDistgameDate;
		DebugUtil.debugLog("!!!!!!!! m_bgsDistgameDate" + m_bgsDistgameDate);
		gameData.bgsDistgoneDate	= m_bgsDistgoneDate;
		DebugUtil.debugLog("!!!!!!!! m_bgsDistgoneDate" + m_bgsDistgoneDate);
		gameData.bgsDistmoldDate	= m_bgsDistmoldDate;
		DebugUtil.debugLog("!!!!!!!! m_bgsDistmoldDate" + m_bgsDistmoldDate);
	}

	private byte[] mergeByteArray(byte[] byteArray, byte[] subByteArray)
	{
		// 新しいサイズの配列を作る
		byte[] newArray = new byte[byteArray.Length+subByteArray.Length];
		// コピー
		byteArray.CopyTo(newArray,0);
		subByteArray.CopyTo(newArray,byteArray.Length);
		return newArray;
	}


	/* バイナリー配列に変換 */
	private void convertSaveDataIntoUint(byte[] byteArray)
	{
		// 8byteで確保されてしまうので、unit(4byte)に変換
		for(int i=0; i < byteArray.Length/sizeof(uint); i++)
		{
			// Splits the bytes into 4-byte words from the start: 4 bytes give one word, and 8
			// bytes give two (bytes 0–3, then 4–7). Bytes past the last full word are dropped, so
			// a 2-byte input adds nothing.
			uint setData = BitConverter.ToUInt32(byteArray,sizeof(uint)*i);
			saveDataArray.Add(setData);
		}
	}

	/// <summary>
	/// Writes each item's index, image, type, mode and effect, then its born and dead dates as
	/// ticks. Every element must be a GameDataNameko, or the cast throws.
	/// </summary>
	private void convertNamekoItemsIntoUint(ArrayList namekoItems)
	{
		for(int i = 0, num = namekoItems.Count; i < num; i++)
		{
			GameDataNameko data = (GameDataNameko)namekoItems[i];

			byte[] setData = BitConverter.GetBytes(data.index);
			convertSaveDataIntoUint(setData);
			setData = null;
			setData = BitConverter.GetBytes(data.image);
			convertSaveDataIntoUint(setData);
			setData = null;
			setData = BitConverter.GetBytes(data.type);
			convertSaveDataIntoUint(setData);
			setData = null;
			setData = BitConverter.GetBytes(data.mode);
			convertSaveDataIntoUint(setData);
			setData = null;
			setData = BitConverter.GetBytes(data.effect);
			convertSaveDataIntoUint(setData);
			setData = null;


			dateLong = data.bornDate.Ticks;
			setData = BitConverter.GetBytes(dateLong);
			convertSaveDataIntoUint(setData);
			setData = null;

			dateLong = data.deadDate.Ticks;
			setData = BitConverter.GetBytes(dateLong);
			convertSaveDataIntoUint(setData);
			setData = null;
		}
	}

	/// <summary>
	/// Reads nine words per item into the list's elements, in the order convertNamekoItemsIntoUint
	/// wrote them. The number of items is the list's current Count.
	/// </summary>
	private void convertUintIntoNamekoItems()
	{
		for(int i = 0, num = m_namekoItems.Count; i < num; i++)
		{
			
			GameDataNameko data = (GameDataNameko)m_namekoItems[i];

			byte[] indexData = BitConverter.GetBytes(saveDataArray[0]);
			data.index = BitConverter.ToInt32(indexData,0);
			saveDataArray.RemoveAt(0);
			indexData = null;

			byte[] imageData = BitConverter.GetBytes(saveDataArray[0]);
			data.image = BitConverter.ToInt32(imageData,0);
			saveDataArray.RemoveAt(0);
			imageData = null;

			byte[] typeData = BitConverter.GetBytes(saveDataArray[0]);
			data.type = BitConverter.ToInt32(typeData,0);
			saveDataArray.RemoveAt(0);
			typeData = null;

			byte[] modeData = BitConverter.GetBytes(saveDataArray[0]);
			data.mode = BitConverter.ToInt32(modeData,0);
			saveDataArray.RemoveAt(0);
			modeData = null;

			byte[] effectData = BitConverter.GetBytes(saveDataArray[0]);
			data.effect = BitConverter.ToInt32(effectData,0);
			saveDataArray.RemoveAt(0);
			effectData = null;


			byte[] dateData1 = BitConverter.GetBytes(saveDataArray[0]);
			byte[] dateData2 = BitConverter.GetBytes(saveDataArray[1]);
			byte[] dateData = mergeByteArray(dateData1,dateData2);
			dateLong = BitConverter.ToInt64(dateData, 0);
			data.bornDate = new DateTime(dateLong);
			dateData1 = null;
			dateData2 = null;
			saveDataArray.RemoveRange(0,2);

			dateData1 = BitConverter.GetBytes(saveDataArray[0]);
			dateData2 = BitConverter.GetBytes(saveDataArray[1]);
			dateData = mergeByteArray(dateData1,dateData2);
			dateLong = BitConverter.ToInt64(dateData, 0);
			data.deadDate = new DateTime(dateLong);
			dateData1 = null;
			dateData2 = null;
			saveDataArray.RemoveRange(0,2);
		}
	}

	/// <summary>
	/// Overwrites each element with a float rebuilt from one word. The list's Count decides how
	/// many words are read.
	/// </summary>
	private void convertUintIntoMoldItems()
	{
		for(int i = 0, num = m_moldItems.Count; i < num; i++)
		{
			byte[] moldData = BitConverter.GetBytes(saveDataArray[0]);
			m_moldItems[i] = BitConverter.ToSingle(moldData,0);
			saveDataArray.RemoveAt(0);
			moldData = null;
		}
	}

	private void convertMoldImtesIntoUint(ArrayList moldItems)
	{
		for(int i = 0, num = moldItems.Count; i < num; i++)
		{
			// The unboxing cast needs each element to be a boxed float exactly; a boxed double or
			// int throws InvalidCastException.
			float data = (float)moldItems[i];
			byte[] setData = BitConverter.GetBytes(data);
			convertSaveDataIntoUint(setData);
			setData = null;
		}
	}

	/// <summary>
	/// Fills the given array in place, one word per element, so the array's length decides how many
	/// words are read.
	/// </summary>
	private void convertUintIntoIntArray(int[] arrayData)
	{
		for(int i = 0; i < arrayData.Length;i++)
		{
			byte[] array  = BitConverter.GetBytes(saveDataArray[0]);
			arrayData[i] = BitConverter.ToInt32(array,0);
			saveDataArray.RemoveAt(0);
			array =  null;
		}
	}

	private void convertIntArrayIntoUint(int[] arrayData)
	{
		for(int i = 0; i < arrayData.Length;i++)
		{
			byte[] setData = BitConverter.GetBytes(arrayData[i]);
			convertSaveDataIntoUint(setData);
			setData = null;
		}
	}



	/* 配列の保存 */
	private void saveIntArray(string tagName, int[] arrayData)
	{
		// セーブしてあるべ今と比較、ちゃっかりデータを削除しておく
		if (PlayerPrefs.HasKey(tagName))
		{		
			// Removes the previous element keys using the stored count, so a shorter new array
			// leaves no stale keys. For example, an old count of 5 and a new length of 3 deletes
			// tag[0]..tag[4] before writing tag[0]..tag[2].
			int kyeNum = PlayerPrefs.GetInt(tagName);
			for (int i = 0; i < kyeNum ; i++)
				PlayerPrefs.DeleteKey(tagName + "[" + i + "]");
			
			// タグをデリート
			PlayerPrefs.DeleteKey(tagName);
		}

		// 保存
		if (PlayerPrefs.HasKey(tagName) == false)
		{
			// The count goes under the bare tag and element i under tag[i]. The HasKey check above
			// is always false at this point, because the key was just deleted or never existed.
			PlayerPrefs.SetInt(tagName,arrayData.Length);
			for (int i = 0; i < arrayData.Length; ++i)
			{
				PlayerPrefs.SetInt(tagName+"["+i+"]",arrayData[i]);
			}
		}
	}

	/* 配列の読み込み */
	private int[] loadIntArray(string mapName )
	{
		// Returns null when the count key is missing. A missing element key reads as 0 through
		// GetInt's default.
		if (PlayerPrefs.HasKey(mapName))
		{
			RaLogUtil.debugLog("getArray");
			int kyeNum = PlayerPrefs.GetInt(mapName);
			RaLogUtil.debugLog(" kyeNum  :  " + kyeNum);
			int[] map = new int[kyeNum];
			for(int i = 0; i < kyeNum; i++)
			{
				map[i] = PlayerPrefs.GetInt(mapName+"["+i +"]");
			}
			
			return map ;
		}
		else
		{
			return null;
		}
	}




	/*　時間の管理　*/
	private void saveTime(string tagName, DateTime dataTime)
	{
		// The tag is stored as its own value, and loadTime reads it back as the prefix for the six
		// parts. Only whole seconds are kept, so any ticks below a second are lost.
		PlayerPrefs.SetString(tagName, tagName);
		PlayerPrefs.SetInt(tagName  + "Year",dataTime.Year);
		PlayerPrefs.SetInt(tagName  + "Month",dataTime.Month);
		PlayerPrefs.SetInt(tagName  + "Day",dataTime.Day);
		PlayerPrefs.SetInt(tagName  + "Hour",dataTime.Hour);
		PlayerPrefs.SetInt(tagName  + "Minute",dataTime.Minute);
		PlayerPrefs.SetInt(tagName  + "Second",dataTime.Second);
	}

	private DateTime loadTime(string tagName)
	{
		if (PlayerPrefs.HasKey(tagName))
		{
			// Rebuilds the date from its stored parts. When the tag key is missing, it returns the
			// current local time instead.
			string extagName = PlayerPrefs.GetString(tagName);
			int Year = PlayerPrefs.GetInt(extagName  + "Year");
			int Month = PlayerPrefs.GetInt(extagName  + "Month");
			int Day = PlayerPrefs.GetInt(extagName  + "Day");
			int Hour = PlayerPrefs.GetInt(extagName  + "Hour");
			int Minute = PlayerPrefs.GetInt(extagName  + "Minute");
			int Second = PlayerPrefs.GetInt(extagName  + "Second");
			// new DateTime throws ArgumentOutOfRangeException if the parts do not form a valid
			// date, for example when the part keys are missing and read as 0.
			return new DateTime(Year,Month,Day,Hour,Minute,Second);
		}
		else
		{
			return DateTime.Now;

		}

	}



	/* カビ危険度の保存　*/
	private void saveMoldItems(string tagName, ArrayList moldItems)
	{
		// セーブしてあるべ今と比較、ちゃっかりデータを削除しておく
		if (PlayerPrefs.HasKey(tagName))
		{		
			// Same cleanup as saveIntArray: old element keys are removed by the stored count
			// before the new ones are written.
			int kyeNum = PlayerPrefs.GetInt(tagName);
			for (int i = 0; i < kyeNum ; i++)
				PlayerPrefs.DeleteKey(tagName + "[" + i + "]");
			
			// タグをデリート
			PlayerPrefs.DeleteKey(tagName);
		}

		// 保存
		PlayerPrefs.SetInt(tagName,moldItems.Count);
		// Each element must be a boxed float for the cast.
		for (int i = 0; i < moldItems.Count; ++i)
		{
			float data = (float)moldItems[i];
			PlayerPrefs.SetFloat(tagName+"["+i+"]",data);
		}
	}

	private ArrayList loadMoldItems(string tagName)
	{
		// Returns an empty list, not null, when nothing is stored.
		ArrayList moldItems = new ArrayList();

		if (PlayerPrefs.HasKey(tagName))
		{
			int kyeNum = PlayerPrefs.GetInt(tagName);
			for(int i = 0; i < kyeNum; i++)
			{
				float data = PlayerPrefs.GetFloat(tagName+"["+i +"]");
				moldItems.Add(data);		
			}
		}
		return moldItems ;

	}

	// ナメコ管理
	private void saveNamekoItems(string tagName, ArrayList namekoItems)
	{
		// The count goes under tagName, but element keys always use the fixed prefix nameko[i]
		// whatever tagName is. The effect field is not written here.
		PlayerPrefs.SetInt(tagName,namekoItems.Count);
		for (int i = 0, num = namekoItems.Count; i < num; ++i)
		{
			GameDataNameko data = (GameDataNameko)namekoItems[i];
			PlayerPrefs.SetInt ("nameko[" + i +"]:index", data.index);
			PlayerPrefs.SetInt ("nameko[" + i +"]:image", data.image);
			PlayerPrefs.SetInt ("nameko[" + i +"]:type", data.type);
			PlayerPrefs.SetInt ("nameko[" + i +"]:mode", data.mode);
			saveTime("nameko[" + i + "]bornDate", data.bornDate);
			saveTime("nameko[" + i + "]deadDate", data.deadDate);
		}
	}

	private ArrayList loadNamekoItems(string tagName, ArrayList namekoItems)
	{
		// Updates the passed list's elements in place and returns the same list. The list needs at
		// least as many elements as the stored count, or the indexer throws.
		if (PlayerPrefs.HasKey(tagName))
		{
			int kyeNum = PlayerPrefs.GetInt(tagName);
			for(int i = 0; i < kyeNum; i++)
			{
				GameDataNameko data = (GameDataNameko)namekoItems[i];
				data.index = PlayerPrefs.GetInt("nameko[" + i +"]:index");
				data.image = PlayerPrefs.GetInt("nameko[" + i +"]:image");
				data.type = PlayerPrefs.GetInt("nameko[" + i +"]:type");
				data.mode = PlayerPrefs.GetInt("nameko[" + i +"]:mode");
				data.bornDate = loadTime("nameko[" + i + "]bornDate");
				data.deadDate = loadTime("nameko[" + i + "]deadDate");
			}
		}

		return namekoItems ;
	}
		

	/// <summary>
	/// Refreshes the saved fields from GameData.
	/// </summary>
	public void readGameData()
	{
		// PlayerPrefsに渡す用の変数に返還
		m_version = 10108f;			// バージョン		
		m_money = gameData.money;						// ラムの保有数
		m_growStep = gameData.growStep;					// 成長度
		m_gameDate = gameData.gameDate;					// ゲーム開始日時
		m_feedType = gameData.feedType;					// エサタイプ
		m_feedDate = gameData.feedDate;					// 餌開始日時
		m_goneDate = gameData.goneDate;					// 死ぬまでの時間
		m_bornDate = gameData.bornDate;					// 生まれてからの時間
		m_deadTime = gameData.deadTime;					// 死んだ日時
		m_woodType = gameData.woodType;					// 床材タイプ
		m_woodDate = gameData.woodDate;					// 床材の使用日時
		m_lightType = gameData.lightType;					// ディスプレイタイプ
		m_heatType = gameData.heatType;					// ヒートマット
		m_humiType = gameData.humiType;					// 加湿設定
		m_moldStep = gameData.moldStep;					// カビ掃除
		m_moldDate = gameData.moldDate;					// カビ掃除日時
		m_drugType = gameData.drugType;					// 薬品種類
		m_drugTime = gameData.drugTime;					// 薬品使用日時
		m_namekoItems = gameData.namekoItems;			// ナメコ保有状態
		m_moldItems = gameData.moldItems;				// カビの危険度
		m_gameFlg = gameData.gameFlag;					// ゲーム内での各種フィルムフラグ
		m_bornFlg = gameData.bornFlag;					// ゲーム内での各種フィルムフラグ
		m_itemFlg = gameData.itemFlag;					// ゲーム内での各種フィルムフラグ
		m_cropFlg = gameData.cropFlag;					// ゲーム内での各種フィルムフラグ
		// init() reloads every field createSave writes, those above too, so a later save also keeps
		// season, keep and backup.
		init();
	}

	/// <summary>
	/// The answer rests only on the PlayerPrefs key "version", not on the SaveData1 or SaveData2
	/// files.
	/// </summary>
	public bool isSeved()
	{
		if(PlayerPrefs.HasKey("version") == true)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/* ナメコダンプ用関数 */
	private void namekoDumperLoad(string tagName, ArrayList namekoItems)
	{
		// There is no HasKey check: a missing count key reads as 0 and the loop does nothing.
		// Otherwise it loads items like loadNamekoItems and logs each value.
		int kyeNum = PlayerPrefs.GetInt(tagName);
		RaLogUtil.debugLog(" 【DataSeve】 namekoItems.Count : " + kyeNum);
		for(int i = 0; i < kyeNum; i++)
		{
			GameDataNameko data = (GameDataNameko)namekoItems[i];
			data.index = PlayerPrefs.GetInt("nameko[" + i +"]:index");
			RaLogUtil.debugLog(" 【DataSeve】 nameko.index : " + data.index);
			data.image = PlayerPrefs.GetInt("nameko[" + i +"]:image");
			RaLogUtil.debugLog(" 【DataSeve】 nameko.image : " + data.image);
			data.type = PlayerPrefs.GetInt("nameko[" + i +"]:type");
			RaLogUtil.debugLog(" 【DataSeve】 nameko.type : " + data.type);
			data.mode = PlayerPrefs.GetInt("nameko[" + i +"]:mode");
			RaLogUtil.debugLog(" 【DataSeve】 nameko.mode : " + data.mode);
			data.bornDate = loadTime("nameko[" + i + "]bornDate");
			RaLogUtil.debugLog(string.Concat(" 【DataSeve】 nameko.bornDate : ",data.bornDate));
			data.deadDate = loadTime("nameko[" + i + "]deadDate");
			RaLogUtil.debugLog(string.Concat(" 【DataSeve】 nameko.bornDate : ",data.bornDate));
		}
	}


	private void namekoDumperSave(ArrayList namekoItems)
	{


		// Only logs each item's fields; nothing is stored.
		RaLogUtil.debugLog(" 【Seve】 namekoItems.Count : " + namekoItems.Count);
		for(int i = 0, num = namekoItems.Count; i < num; i++)
		{
			GameDataNameko data = (GameDataNameko)namekoItems[i];
			RaLogUtil.debugLog(" 【Seve】 nameko.index : " + data.index);
			RaLogUtil.debugLog(" 【Seve】 nameko.image : " + data.image);
			RaLogUtil.debugLog(" 【Seve】 nameko.type : " + data.type);
			RaLogUtil.debugLog(" 【Seve】 nameko.mode : " + data.mode);
			RaLogUtil.debugLog(string.Concat(" 【Seve】 nameko.bornDate : ",data.bornDate));
			RaLogUtil.debugLog(string.Concat(" 【Seve】 nameko.bornDate : ",data.bornDate));
		}
	}
}
