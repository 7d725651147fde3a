/*
 * Builds a world-space debug overlay and a set of debug buttons. Awake creates a canvas prefab
 * under this object, sized to the screen, with a red text area. It then adds one inactive button
 * per BUTTON_NAME_TABLE entry, and each click is routed by reflection to the private method named
 * "prvOnClick" plus that entry. Update toggles the buttons when the device tilts, and OnGUI
 * rewrites the text each GUI event with heap and garbage-collection figures while memory display
 * is on. The static debugLog forwards messages in debug builds, optionally throttled per log type
 * through a shared static table of last-output times.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DebugUtil : MonoBehaviour
{
	/// <summary>
	/// Holds memory readings carried from one OnGUI call to the next; lastAllocSet starts at -9999
	/// so the first OnGUI call passes the 0.3 s sampling check at once.
	/// </summary>
	private class MemoryViewParam
	{
		public MemoryViewParam() {
			lastCollect = 0f;
			lastCollectNum = 0f;
			delta = 0f;
			lastDeltaTime = 0f;
			allocRate = 0;
			lastAllocMemory = 0;
			lastAllocSet = -9999f;
			allocMem = 0; 
			collectAlloc = 0;
			peakAlloc = 0; 

		}

		public float lastCollect { get; set; }
		public float lastCollectNum { get; set; }
		public float delta { get; set; }
		public float lastDeltaTime { get; set; }
		public int allocRate { get; set; }
		public int lastAllocMemory { get; set; }
		public float lastAllocSet { get; set; }
		public int allocMem { get; set; }
		public int collectAlloc { get; set; }
		public int peakAlloc { get; set; }
	}

	/// <summary>
	/// prvOnClickDebug finds these suffixes with IndexOf &gt; 0 to tell which state the first
	/// button is in; a label with neither suffix leaves everything unchanged.
	/// </summary>
	private const string DEBUG_BUTTON_SHOW = " : close";
	private const string DEBUG_BUTTON_HIDE = " : open ";

	private const float PARTS_POS_Z = -780.0f;
	private const float BUTTON_BASE_Y = -300.0f;

	/// <summary>
	/// A throttled debugLog message is let through only when strictly more than this many seconds
	/// of Time.time have passed since the last output of the same type.
	/// </summary>
	private const float LOG_UPDATE_SPAN = 5.0f;

	public enum ENUM_UPDATE_LOG_TYPE
	{
		ULT_MODE_BASE = 0,
		ULT_MODE,
		ULT_MODE_CLICK,

		ULT_MODE_MAX
	}

	/// <summary>
	/// One entry per ENUM_UPDATE_LOG_TYPE value below ULT_MODE_MAX, holding the Time.time of that
	/// type's last output; it is static, so all instances and the static debugLog share it.
	/// </summary>
	private static float[] mst_SaveTimeList;

	private GameObject m_goCanvas;
	private Text m_ref_txtText;
	private bool m_bDispMemory = true;

	/// <summary>
	/// Latch that lets one tilt toggle the buttons only once, until the device is tilted back the
	/// other way.
	/// </summary>
	private bool m_isButtonViewChange;

	private MemoryViewParam m_MemoryViewParam;

	// ボタンの名前情報
	private static readonly string[] BUTTON_NAME_TABLE =
	{
		"Before_Comp",
		"Before_Comp_Money",
		"Add_NP",
		"Rare_Up",
		"Rare_normal",
		"Dialog_Test",
		"Check_Local",
		"Disp_Memory",
		"SNS",
		"Orientation",

	};

	public DebugUtil()
	{
		m_MemoryViewParam = new MemoryViewParam();
	}

	/// <summary>
	/// Sizes the table to ULT_MODE_MAX (3) entries, all 0, so a throttled type's first message only
	/// passes once Time.time exceeds 5 s.
	/// </summary>
	static DebugUtil()
	{
		int nNum = (int)ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX;
		int nCntLp;

		mst_SaveTimeList = new float[nNum];

		// すべて、０初期化！
		for(nCntLp=0; nCntLp<nNum; nCntLp++)
		{
			mst_SaveTimeList[nCntLp] = 0.0f;
		}

	}

	/// <summary>
	/// The canvas must exist before prvCreateButtons runs, because every button is parented to
	/// m_goCanvas.
	/// </summary>
	private void Awake()
	{
		Camera camMain;
		camMain = FindObjectOfType<Camera>();
		// 管理キャンバスの生成
		m_goCanvas = prvCreateTextCanvas(camMain);
		// ボタンの生成
		prvCreateButtons();
	}

	// キャンパスの生成
	private GameObject prvCreateTextCanvas(Camera i_Camera)
	{
		GameObject goCanvas =
			Instantiate(Resources.Load("Prefabs/canvas/canvas"),
						new Vector3(0, 0, PARTS_POS_Z),
						Quaternion.identity) as GameObject;
		goCanvas.name = "degubCanvas";
		goCanvas.transform.SetParent(transform);

		Canvas comp_Canvas = goCanvas.GetComponent<Canvas>();
		comp_Canvas.renderMode = RenderMode.WorldSpace;
		comp_Canvas.worldCamera = i_Camera;

		RectTransform rt_Canvas = comp_Canvas.GetComponent<RectTransform>();
		// The canvas's size in world units equals the screen size in pixels, and the text area
		// below is stretched to the same size.
		rt_Canvas.sizeDelta = new Vector2(Screen.width, Screen.height);

		GameObject goText = goCanvas.transform.FindChild("canvasText").gameObject;
		RectTransform rt_Text = goText.GetComponent<RectTransform>();
		rt_Text.sizeDelta = new Vector2(rt_Canvas.sizeDelta.x, rt_Canvas.sizeDelta.y);

		Text comp_Text = goText.GetComponent<Text>();
		comp_Text.fontSize = 14;
		comp_Text.text = string.Empty;
		comp_Text.color = Color.red;
		comp_Text.alignment = TextAnchor.UpperLeft;

		// Cached for OnGUI, which does nothing until this reference is set.
		m_ref_txtText = comp_Text;

		return goCanvas;
	}

	// ボタンの生成
	private void prvCreateButtons()
	{
		UnityEngine.Object prefabButton = Resources.Load("Prefabs/button/button");
		GameObject goButton = null;

		RectTransform rtCanvas = m_goCanvas.GetComponent<RectTransform>();

		float posX = 0;
		float posY = BUTTON_BASE_Y;

		// Each button is named by getButtonName, so lookups elsewhere use "bt_" plus the table
		// entry; only Check_Local gets a different label, the system language.
		for (int i = 0; i < BUTTON_NAME_TABLE.Length; ++i)
		{
			goButton = Instantiate(prefabButton, default(Vector3), Quaternion.identity) as GameObject;
			// キャンバスに親子付け
			goButton.transform.SetParent(m_goCanvas.transform, false);
			goButton.name = getButtonName(i);

			// テキストを変えています
			if("Check_Local" == BUTTON_NAME_TABLE[i])
			{
				goButton.GetComponentInChildren<Text>().text = Application.systemLanguage.ToString();
			}
			else
			{
				goButton.GetComponentInChildren<Text>().text = BUTTON_NAME_TABLE[i];
			}
			Button oIns = goButton.GetComponent<Button>();

			// キー入力に応じたメソッドの呼び出し
			System.Type objType = this.GetType();
			// The method variable is declared inside the loop, so each listener captures its own
			// lookup, for example "prvOnClickAdd_NP" for the third button.
			System.Reflection.MethodInfo method =
				objType.GetMethod("prvOnClick" + BUTTON_NAME_TABLE[i],
								  System.Reflection.BindingFlags.NonPublic |
								  System.Reflection.BindingFlags.Instance);
			// UI イベント処理
			oIns.onClick.AddListener(() =>
			{
				//メソッドの呼び出し. 引数を設定したい場合は引数を渡す.
				method.Invoke(this, null);
			});

			RectTransform rtButton = goButton.GetComponent<RectTransform>();

			// 位置合わせ
			goButton.transform.localPosition = new Vector3(posX, posY + rtButton.sizeDelta.y * i, 0);

			// Box Collider コンポーネント生成・サイズ変更
			BoxCollider boxc = goButton.AddComponent<BoxCollider>();
			// 指定したサイズをColliderのsizeに反映させる
			boxc.size = new Vector3(rtButton.sizeDelta.x, rtButton.sizeDelta.y, 0);

			// Every button starts hidden; Update or prvOnClickDebug makes them visible.
			goButton.SetActive(false);
		}
	}

	// DEBUG表示ボタン押下
	private void prvOnClickDebug()
	{
		// Shows or hides buttons 1 onward and swaps the suffix on button 0, which itself always
		// stays as it is.
		GameObject goCanvas = GameObject.Find(getButtonName(0));
		if (goCanvas == null)
		{
			return;
		}

		string btnText = goCanvas.GetComponentInChildren<Text>().text;
		if (btnText.IndexOf(DEBUG_BUTTON_HIDE) > 0)
		{
			for (int i=1; i < BUTTON_NAME_TABLE.Length; ++i)
			{
				Transform tsCanvas = m_goCanvas.transform.Find(getButtonName(i));
				tsCanvas.gameObject.SetActive(true);
			}
			goCanvas.GetComponentInChildren<Text>().text = BUTTON_NAME_TABLE[0] + DEBUG_BUTTON_SHOW;
		}
		else if (btnText.IndexOf(DEBUG_BUTTON_SHOW) > 0)
		{
			for (int i=1; i < BUTTON_NAME_TABLE.Length; ++i)
			{
				Transform tsCanvas = m_goCanvas.transform.Find(getButtonName(i));
				tsCanvas.gameObject.SetActive(false);
			}
			goCanvas.GetComponentInChildren<Text>().text = BUTTON_NAME_TABLE[0] + DEBUG_BUTTON_HIDE;
		}
	}

	// ここから下は本番では見えないボタン
	private void prvOnClickBefore_Comp()
	{
		// Clears born flags 0 to INSECT_MAX+2, sets born flags 1 to INSECT_MAX, and gives each of
		// those a fixed crop value from the switch (indices above 20 get 1). It then clears born
		// flag 1 and game flag 4 and sets item flags 0 to 159; nothing is saved here.
		GameData gdata = GameData.getInstance();

		for ( int i = 0; i < Const.INSECT_MAX + 3; i++ ) {
			gdata.setBornFlagAtIndex(i, 0);
		}
		for ( int i = 1; i <= Const.INSECT_MAX; i++ ) {
			gdata.setBornFlagAtIndex(i, 1);
			switch ( i ) {
			case 1:
				gdata.setCropFlagAtIndex(i, 0);
				break;
			case 2:
				gdata.setCropFlagAtIndex(i, 111);
				break;
			case 3:
				gdata.setCropFlagAtIndex(i, 222);
				break;
			case 4:
				gdata.setCropFlagAtIndex(i, 333);
				break;
			case 5:
				gdata.setCropFlagAtIndex(i, 444);
				break;
			case 6:
				gdata.setCropFlagAtIndex(i, 555);
				break;
			case 7:
				gdata.setCropFlagAtIndex(i, 666);
				break;
			case 8:
				gdata.setCropFlagAtIndex(i, 777);
				break;
			case 9:
				gdata.setCropFlagAtIndex(i, 888);
				break;
			case 10:
				gdata.setCropFlagAtIndex(i, 999);
				break;
			case 11:
				gdata.setCropFlagAtIndex(i, 100);
				break;
			case 12:
				gdata.setCropFlagAtIndex(i, 111);
				break;
			case 13:
				gdata.setCropFlagAtIndex(i, 122);
				break;
			case 14:
				gdata.setCropFlagAtIndex(i, 133);
				break;
			case 15:
				gdata.setCropFlagAtIndex(i, 144);
				break;
			case 16:
				gdata.setCropFlagAtIndex(i, 155);
				break;
			case 17:
				gdata.setCropFlagAtIndex(i, 166);
				break;
			case 18:
				gdata.setCropFlagAtIndex(i, 177);
				break;
			case 19:
				gdata.setCropFlagAtIndex(i, 188);
				break;
			case 20:
				gdata.setCropFlagAtIndex(i, 199);
				break;
			default:
				gdata.setCropFlagAtIndex(i, 1);
				break;
			}
		}
		gdata.setBornFlagAtIndex(1, 0);		// 解説メニュー開放
		gdata.setGameFlagAtIndex(4, 0);		// 図鑑開放
		for ( int i = 0; i < 160; i++ ) {
			gdata.setItemFlagAtIndex(i, 1);
		}
	}

	/// <summary>
	/// Like Before_Comp, but it keeps any nonzero crop value and raises only zero values to 1. It
	/// also sets game flag 4 to 1 and growStep to 18, adds 50000 to each of four money entries, and
	/// then saves through DataSave.
	/// </summary>
	private void prvOnClickBefore_Comp_Money()
	{
		GameData gdata = GameData.getInstance();
		
		for ( int i = 0; i < Const.INSECT_MAX; i++ ) {
			gdata.setBornFlagAtIndex(i, 0);
		}
		for ( int i = 1; i <= Const.INSECT_MAX; i++ ) {
			gdata.setBornFlagAtIndex(i, 1);
			if( 0 == gdata.cropFlagAtINdex( i ) )
			{
				gdata.setCropFlagAtIndex(i, 1);
			}
		}
		gdata.setBornFlagAtIndex(1, 0);		// 解説メニュー開放
		gdata.setGameFlagAtIndex(4, 1);		// 図鑑開放
		for ( int i = 0; i < 160; i++ ) {
			gdata.setItemFlagAtIndex(i, 1);
		}
		gdata.growStep = 18;
		GameData.getInstance().addMoneySeason(new int[] {50000,50000,50000,50000});
		
		DataSave save = new DataSave();
		// 進行
		save.save();
	}

	private void prvOnClickAdd_NP()
	{
		// Adds 50000 to each of the four entries and then saves at once.
		GameData.getInstance().addMoneySeason(new int[] {50000,50000,50000,50000});
		
		DataSave save = new DataSave();
		// 進行
		save.save();
	}

	private void prvOnClickRare_Up()
	{
		GameData.getInstance().DebugRareRateUp();
	}

	private void prvOnClickRare_normal()
	{
		GameData.getInstance().DebugRareRateNormal();
	}

	private void prvOnClickDialog_Test()
	{
		// Sets the flag only when the object named "Main Camera" carries a Scene_title component.
		Scene_title scene_titie = GameObject.Find("Main Camera").GetComponent<Scene_title>();
		if(null != scene_titie)
		{
			scene_titie.isDebugDialogStart = true;
		}
	}

	/// <summary>
	/// Clicking does nothing; this button's information is its label, set to the system language
	/// when the buttons are created.
	/// </summary>
	private void prvOnClickCheck_Local()
	{
	}

	private void prvOnClickDisp_Memory()
	{
		m_bDispMemory = !m_bDispMemory;
	}

	private void prvOnClickSNS()
	{
		SocialConnector.Share(string.Empty);
	}

	private void prvOnClickOrientation()
	{
		// The last table entry is Orientation, so this finds this button itself and writes the
		// current Screen.orientation name into its label.
		string name = getButtonName(BUTTON_NAME_TABLE.Length - 1);
		GameObject obj = GameObject.Find(name);


		Text txtObj = obj.GetComponentInChildren<Text>();

		string nowOrientation = Screen.orientation.ToString();

		txtObj.text = nowOrientation;
	}

	// 管理ボタンの名前を取得
	private string getButtonName(int index)
	{
		// An index past the table yields an empty name; for example, index 2 yields "bt_Add_NP".
		if (index >= BUTTON_NAME_TABLE.Length)
		{
			return string.Empty;
		}

		return "bt_" + BUTTON_NAME_TABLE[index];
	}

	// ボタンの表示制御
	private void visbleButtons(bool visble)
	{
		// Unlike prvOnClickDebug, this includes button 0.
		for (int i = 0; i < BUTTON_NAME_TABLE.Length; ++i)
		{
			Transform tsCanvas = m_goCanvas.transform.FindChild(getButtonName(i));
			tsCanvas.gameObject.SetActive(visble);
		}
	}

	/// <summary>
	/// When acceleration z rises above 0.8, every button is set to the opposite of button 0's
	/// current state, and the latch blocks further toggles. The latch re-arms only when z falls to
	/// -0.8 or below, so the device must be turned the other way before the next toggle.
	/// </summary>
	private void Update()
	{
		Vector3 v3 = Input.acceleration;
		if (!m_isButtonViewChange)
		{
			if (v3.z > 0.8f)
			{
				visbleButtons(!m_goCanvas.transform.FindChild(getButtonName(0)).gameObject.activeSelf);
				m_isButtonViewChange = true;
			}
		}

		if (v3.z <= -0.8f)
		{
			m_isButtonViewChange = false;
		}
	}

	private void OnGUI()
	{
		if (null == m_ref_txtText)
		{
			return;
		}

		string _Text = string.Empty;

		if (m_bDispMemory)
		{
			MemoryViewParam param = m_MemoryViewParam;

			// A change in the generation-0 collection count means a collection happened since the
			// last call. The code then records the seconds since the previous collection, the
			// frame time, and the allocation reading taken before it.
			int collectTime = GC.CollectionCount(0);
			if ( param.lastCollectNum != collectTime )
			{
				param.lastCollectNum = collectTime;
				param.delta = Time.realtimeSinceStartup - param.lastCollect;
				param.lastCollect = Time.realtimeSinceStartup;
				param.lastDeltaTime = Time.deltaTime;
				param.collectAlloc = param.allocMem;
			}

			// Read without forcing a collection and narrowed to int; the peak only ever grows.
			param.allocMem = (int)GC.GetTotalMemory(false);
			param.peakAlloc = (param.allocMem > param.peakAlloc) ? param.allocMem : param.peakAlloc;
			// Samples growth every 0.3 s. For example, 12,000,000 then 12,500,000 bytes gives a
			// rate of 0.5 mb, while a negative difference after a collection keeps the old rate.
			if(0.3F < Time.realtimeSinceStartup - param.lastAllocSet)
			{
				int diffrenceMem = param.allocMem - param.lastAllocMemory;
				param.lastAllocMemory = param.allocMem;
				param.lastAllocSet = Time.realtimeSinceStartup;
				if(0<=diffrenceMem) param.allocRate = diffrenceMem;
			}
			_Text += "\n\n\n\n\n\n";
			_Text += "Use / Total\t\t\t\t\t\t";
			// usedHeapSize is divided by 1048576 (MiB), while the lines below divide by 1,000,000,
			// so their mb figures are not in the same unit.
			_Text += (Profiler.usedHeapSize / 1048576U).ToString() + " / " + SystemInfo.systemMemorySize.ToString();
			_Text += "mb\n";
			_Text += "Currently allocated\t\t";
			_Text += (param.allocMem / 1000000.0F).ToString("0");
			_Text += "mb\n";
			_Text += "Peak allocated\t\t\t\t";
			_Text += (param.peakAlloc / 1000000.0F).ToString("0");
			_Text += "mb (last\tcollect ";
			_Text += (param.collectAlloc/1000000.0F).ToString("0");
			_Text += " mb)\n";
			_Text += "Allocation rate\t\t\t\t";
			_Text += (param.allocRate / 1000000.0F).ToString("0.0");
			_Text += "mb\n";
			_Text += "Collection frequency\t\t";
			_Text += param.delta.ToString("0.00");
			_Text += "s\n";
			_Text += "Last collect delta\t\t\t";
			_Text += param.lastDeltaTime.ToString("0.000");
			_Text += "s (";
			// Frames per second at the last collection; a delta of 0.016 s shows 62.5.
			_Text += (1.0F / param.lastDeltaTime).ToString("0.0");
			_Text += " fps)";

			_Text += "\n" + (1.0F / Time.deltaTime).ToString("0.0") + " fps";
		}

		// With memory display off, _Text stays empty and this clears the overlay.
		m_ref_txtText.text = _Text;
	}

	/// <summary>
	/// Outside debug builds nothing is logged; the default ULT_MODE_MAX means no throttling.
	/// </summary>
	public static void debugLog(string i_Msg,
								 ENUM_UPDATE_LOG_TYPE i_enumLogType = ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX)
	{
		if (!Debug.isDebugBuild) {
			return;
		}

		bool isUpdate = true;

		// 呼び出し時間に指定が入っている場合.
		if (i_enumLogType != ENUM_UPDATE_LOG_TYPE.ULT_MODE_MAX)
		{
			int nTime_Index = (int)i_enumLogType;

			// 任意で時間を取得する
			float fNowTime = Time.time;
			// With the last output at 10.0 and the current time at 14.0, the gap is 4, so the
			// message is dropped and the stamp stays. At 15.5 the gap is 5.5, so the message is
			// logged and the stamp moves to 15.5.
			float fTimeDef = fNowTime - mst_SaveTimeList[nTime_Index];

			// 出力を抑制する時間以上の間隔があいているかチェック.
			if(LOG_UPDATE_SPAN < fTimeDef)
			{
				// 時間の記録を更新
				mst_SaveTimeList[nTime_Index] = fNowTime;
			}
			else
			{
				// 時間が満たていないなら、出力していない！
				isUpdate = false;
			}
		}

		if(isUpdate)
		{
			RaLogUtil.debugLog("[nameko]" + i_Msg);
		}
	}
}
