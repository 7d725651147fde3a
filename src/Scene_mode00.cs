/*
 * Drives one game screen. Awake builds the layout from a cached or parsed layout asset, restores
 * each nameko slot from the shared GameData singleton, swaps the equipment, background and
 * seasonal textures and particles, and sets up the number and nameko mesh managers. Start replays
 * the grow or idle motion of each slot that Awake flagged restart. Each LateUpdate gates fades,
 * SNS, dialogs and the tutorial, then calls prvUpdateFrame, which advances every slot's grow, idle
 * and harvest state, rebuilds the nmENTRY draw list and hands it to prvDrawNameko to feed both
 * mesh sets. Pausing or quitting saves through DataSave, and OnDestroy frees the objects this
 * class instantiated.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using LitJson;

public class Scene_mode00 : MonoBehaviour
{
	/// <summary>
	/// Layout nodes built by SceneWorkUtil in Awake; each GameDataNameko receives this list, and
	/// the SNS, drink and life-support lookups search it by name.
	/// </summary>
	public ArrayList nodeObjectArray { get; set; }
	/// <summary>
	/// Motion models of the layout; Awake creates a motion control for each except those whose
	/// first joint binds to 本体 or ・原木.
	/// </summary>
	public ArrayList motionItems { get; set; }
	public GameData gameData { get; set; }

	/// <summary>
	/// Returns the per-slot effect objects built in Awake, or null once OnDestroy has released
	/// them.
	/// </summary>
	public ArrayList GetSpecialEffectList()
	{
		return m_SpecialEffectList;
	}

	private string keyOne = string.Empty;
	/// <summary>
	/// Half the horizontal gap between money digits; updateMoney doubles it, so digits sit 25 units
	/// apart.
	/// </summary>
	private float numberSpacing = 12.5f;
	/// <summary>
	/// Sprite models of the layout, filled by ReadProcessXml or taken from the cache; Awake passes
	/// it to createGameObjectAuto under the key held in keyOne.
	/// </summary>
	public Hashtable spriteHt;
	private ReadProcessXml mpx;
	private SceneWorkUtil sceneWork;
	private GameObject tutorialTexture;
	private List<MotionModel> moldMotionModel;

	/// <summary>
	/// Seasonal particle prefab per gameData.season value. Awake indexes this directly, so the
	/// season must lie from 0 to 8, and a null entry means that season gets no particle.
	/// </summary>
	private readonly string[] SEASON_PARTICLE_PREFABS_NAME = 
	{
		"particle_snow",
		"particle_petal",
		"particle_sakura",
		"particle_rain",
		null,
		"particle_snow",
		"particle_sakura",
		null,
		"particle_leaf"
	};

	/// <summary>
	/// Maps an equipment image number to an effect prefab name; prvCreateEquipmentEffect turns a
	/// name such as s_hi_eff00 into the path prefabs/eff_s_hi_eff00/s_hi_eff00.
	/// </summary>
	private static readonly Dictionary<int, string> EFF_HEATER_MAP =
		new Dictionary<int, string>()
	{
		{ 1, "s_hi_eff00" },
		{ 2, "s_hi_eff01" },
		{ 3, "s_hi_eff02" },
		{ 4, "s_hi_eff03" },
		{ 5, "s_hi_eff04" },
		{ 6, "s_hi_eff05" },
		{ 7, "s_hi_eff06" },
		{ 8, "s_hi_eff07" },
		{ 9, "s_hi_eff08" },
		{ 10, "s_hi_eff09" },
		{ 11, "s_hi_eff10" },
		{ 12, "s_hi_eff11" },
		{ 13, "s_hi_eff12" },
		{ 14, "s_hi_eff13" },
		{ 15, "s_hi_eff14" },
		{ 16, "s_hi_eff15" },
		{ 17, "s_hi_eff16" },
		{ 18, "s_hi_eff17" },
		{ 19, "s_hi_eff18" },
		{ 20, "s_hi_eff19" },
		{ 21, "s_hi_eff20" },
		{ 22, "s_hi_eff21" },
		{ 23, "s_hi_eff22" },
		{ 24, "s_hi_eff23" },
		{ 25, "s_hi_eff24" },
		{ 26, "s_hi_eff25" },
		{ 27, "s_hi_eff26" },
		{ 28, "s_hi_eff27" },
		{ 29, "s_hi_eff28" },
		{ 30, "s_hi_eff29" },
		{ 31, "s_hi_eff30" },
		{ 32, "s_hi_eff31" },
		{ 33, "s_hi_eff32" },
		{ 34, "s_hi_eff33" },
		{ 35, "s_hi_eff34" },
		{ 36, "s_hi_eff35" }
	};

	/// <summary>
	/// Keys are sparse: for an image number with no entry, such as 5 or 6, prvCreateEquipmentEffect
	/// returns without creating an effect.
	/// </summary>
	private static readonly Dictionary<int, string> EFF_HUMIDIFIER_MAP =
		new Dictionary<int, string>()
	{
		{ 1, "s_hu_eff00" },
		{ 2, "s_hu_eff01" },
		{ 3, "s_hu_eff02" },
		{ 4, "s_hu_eff03" },
		{ 7, "s_hu_eff04" },
		{ 8, "s_hu_eff05" },
		{ 9, "s_hu_eff06" },
		{ 10, "s_hu_eff07" },
		{ 12, "s_hu_eff08" },
		{ 15, "s_hu_eff09" },
		{ 16, "s_hu_eff10" },
		{ 17, "s_hu_eff11" },
		{ 18, "s_hu_eff12" },
		{ 19, "s_hu_eff13" },
		{ 20, "s_hu_eff14" },
		{ 23, "s_hu_eff15" },
		{ 24, "s_hu_eff16" },
		{ 25, "s_hu_eff17" },
		{ 26, "s_hu_eff18" },
		{ 27, "s_hu_eff19" },
		{ 28, "s_hu_eff20" },
		{ 31, "s_hu_eff21" },
		{ 32, "s_hu_eff22" },
		{ 33, "s_hu_eff23" },
		{ 34, "s_hu_eff24" },
		{ 35, "s_hu_eff25" },
		{ 36, "s_hu_eff26" }
	};

	/// <summary>
	/// Covers every image number from 1 to 36, the same range as the heater map.
	/// </summary>
	private static readonly Dictionary<int, string> EFF_LIGHT_MAP =
		new Dictionary<int, string>()
	{
		{ 1, "s_l_eff00" },
		{ 2, "s_l_eff01" },
		{ 3, "s_l_eff02" },
		{ 4, "s_l_eff03" },
		{ 5, "s_l_eff04" },
		{ 6, "s_l_eff05" },
		{ 7, "s_l_eff06" },
		{ 8, "s_l_eff07" },
		{ 9, "s_l_eff08" },
		{ 10, "s_l_eff09" },
		{ 11, "s_l_eff10" },
		{ 12, "s_l_eff11" },
		{ 13, "s_l_eff12" },
		{ 14, "s_l_eff13" },
		{ 15, "s_l_eff14" },
		{ 16, "s_l_eff15" },
		{ 17, "s_l_eff16" },
		{ 18, "s_l_eff17" },
		{ 19, "s_l_eff18" },
		{ 20, "s_l_eff19" },
		{ 21, "s_l_eff20" },
		{ 22, "s_l_eff21" },
		{ 23, "s_l_eff22" },
		{ 24, "s_l_eff23" },
		{ 25, "s_l_eff24" },
		{ 26, "s_l_eff25" },
		{ 27, "s_l_eff26" },
		{ 28, "s_l_eff27" },
		{ 29, "s_l_eff28" },
		{ 30, "s_l_eff29" },
		{ 31, "s_l_eff30" },
		{ 32, "s_l_eff31" },
		{ 33, "s_l_eff32" },
		{ 34, "s_l_eff33" },
		{ 35, "s_l_eff34" },
		{ 36, "s_l_eff35" }
	};

	/// <summary>
	/// Resets per-scene state before Awake reads the layout. newDictEndFlg starts true, so the SNS,
	/// new species and mold checks in LateUpdate are held back only when Awake finds the hint flag
	/// set.
	/// </summary>
	private void init()
	{
		sceneWork = new SceneWorkUtil();

		nodeObjectArray = new ArrayList();
		spriteHt = null;
		keyOne = string.Empty;
		startTutorialFlg = false;
		newDictFlg = false;
		newDictEndFlg = true;
		renderOnFlg = false;
		nowfeedType = 0;
		mpx = null;
		seqNewPointFlg = 0;

		// Cleared to uint.MaxValue; prvUpdateFrame overwrites it with the type of a slot harvested
		// for the first time.
		GameData.getInstance().newSpeciesDiscoverIndex = uint.MaxValue;
		GameData.getInstance().isClickNewSpeciesDiscoverButton = false;
	}

	/// <summary>
	/// Scene flags that LateUpdate reads and writes, and that other components can reach through
	/// these public properties. renderOnFlg is raised at the end of Awake and dropped while the app
	/// is paused.
	/// </summary>
	public bool startTutorialFlg { get; set; }
	public bool newDictFlg { get; set; }
	public bool newDictEndFlg { get; set; }
	public bool renderOnFlg { get; set; }
	/// <summary>
	/// Steps through 0, then 1 when Awake requests the new point display, then 2 after LateUpdate
	/// has started it; the tutorial in LateUpdate starts only while this is 0.
	/// </summary>
	public int seqNewPointFlg { get; set; }
	private int nowfeedType;

	/// <summary>
	/// Effect objects, one per slot whose bind object exists. Start and prvUpdateFrame look them up
	/// by GameDataNameko.index when a slot with effect 1 grows.
	/// </summary>
	private ArrayList m_SpecialEffectList;
	public ArrayList namekoItems { get; set; }
	private EffectNewSpeciesDiscoverController m_EffectNSD;
	/// <summary>
	/// Equipment effects created by prvCreateEquipmentEffect, kept so that OnDestroy can destroy
	/// them.
	/// </summary>
	private List<GameObject> m_AddEquipmentEffectGameObjectList;

	// なめこ用メッシュ
	//	1	カサカサ（0）
	//	2	カサ（1）
	//	3	プリプリー（2）
	//	4	プリプリ（3）
	//	5	プリプリ＋（4）
	//	6	ツルツルー（5）
	//	7	ツルツル（6）
	//	8	ツルツル＋（7）
	//	9	ベトベトー（8）
	//	10	ベト（9）
	//	11	ベト＋（10）
	//	12	すこにゅる（11）
	//	13	にゅる（12）
	//	14	にゅる＋（13）
	//	15	かるいねばり（14）
	//	16	すこねばり（15）
	//	17	ねばり（16）
	//	18	ねばり＋（17）
	//	19	強ねばり（18）
	//	20	ボテボテ（19）
	//	21	スッテンコロリン（20）
	//	22	かさかさグロス（21）
	//	23	かさグロス（22）
	//	24	つるつるグロス（23）
	//	25	ぷにぷにグロス（24）
	//	26	いくらプリプリ（25）
	//	27	いくらプリプリーンゴルド（26）
	private GameDataNameko namekoObject;
	/// <summary>
	/// Mesh handles per slot, filled in Awake from the two mesh manager instances. The arrays are
	/// static, so all instances share them, and they are sized 27 to match the fixed loop in
	/// prvDrawNameko.
	/// </summary>
	private static int[] NamekoGrowMeshID = new int[27];
	private static int[] NamekoHarvestMeshID = new int[27];
	/// <summary>
	/// Draw list rebuilt on every update. The low 8 bits hold the slot index and bit 256 marks a
	/// slot drawn in the free set, so an entry of 261 means slot 5 drawn free; nmentCTR counts the
	/// valid entries.
	/// </summary>
	private static int[] nmENTRY = new int[27];
	private static int nmentCTR = 0;
	private GameObject m_SeasonParticle;
	/// <summary>
	/// Last mold step seen; prvUpdateFrame keeps it in step with gameData.moldStep.
	/// </summary>
	private int moldStep;
	private SocialConnecterManager m_snsManage;

	/// <summary>
	/// Builds the screen in a fixed order. Later steps find objects by name, so the layout objects
	/// must exist before the nameko, texture, shader and SNS steps run.
	/// </summary>
	private void Awake()
	{
		Debug.Log("----------------------scene_mode00 init");

		GetComponent<MotionTimer>().init();

		// 画面適合
		RaCameraOrthoUtil.InitParam fitParam = new RaCameraOrthoUtil.InitParam();
		// Fits the orthographic camera to a 640 by 960 layout centred on screen, then corrects its
		// vertical offset.
		fitParam.appWidth = 640;
		fitParam.appHeight = 960;
		fitParam.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_MIDDLE;
		RaCameraOrthoUtil.fit(GetComponent<Camera>(), fitParam);
		MathUtil.calcCameraOffsetY(GetComponent<Camera>(), true);

		SoundUtil.createComponentAudioSource();

		// 数字マネージャ（所持金）
		List<PMNumberManager.InitParam> managerParamList = new List<PMNumberManager.InitParam>();
		PMNumberManager.InitParam body = new PMNumberManager.InitParam();
		body.name = "common_number";
		body.shader = (Shader)Resources.Load("Shader/RaTransVerCol", typeof(Shader));
		TextAsset numberJsonAsset = (TextAsset)Resources.Load("common_number", typeof(TextAsset));
		body.animData = new RaAnimData();
		body.animData.initializeFromJson(numberJsonAsset.text, 2f);
		body.texture = (Texture)Resources.Load(LocalizeUtil.localizeApp("common/common"), typeof(Texture));
		managerParamList.Add(body);
		// This number manager draws the money digits that updateMoney writes, at depth -50.
		PMNumberManager.initialize(-50f, managerParamList);

		List<NamekoMeshManager.InitParam> nmParamList = new List<NamekoMeshManager.InitParam>();
		NamekoMeshManager.InitParam nmBody = new NamekoMeshManager.InitParam();
		Texture nmTexture = CreateGameObject.GetCacheTexture("nameko/funghi");
		nmBody.texture = nmTexture;
		nmBody.name = "nameko";
		nmParamList.Add(nmBody);
		Shader nmShader = (Shader)Resources.Load("Shader/RaTransVerCol", typeof(Shader));
		// Later code drives this manager through getInstance(0) for the grow set and
		// getInstance(1) for the second set.
		NamekoMeshManager.initialize(nmShader, nmParamList, -50f, -150f);

		// Runs after the managers are set up but before the layout is read, and replaces
		// nodeObjectArray with an empty list.
		init();

		// ゲームデータのインスタンスを取得
		gameData = GameData.getInstance();
		Debug.Log("\tgameData:"+gameData);
		
		nowfeedType = gameData.feedType;

		sceneWork.createBlackMatSprite();
		GetComponent<Scene_mode_base>().seqFadeIn( true );

		// レイアウト
		string assetPath = "layout/layout_mode00";
		// A cached asset means the sprite table already exists, so only the motions are read from
		// the asset; otherwise the layout XML is parsed for both sprites and motions.
		TextAsset jsonAsset = gameData.cacheXML.get( assetPath );

		mpx = new ReadProcessXml();
		spriteHt = new Hashtable();
		
		if( null == jsonAsset ){
			XmlElement xelm = mpx.parseXml( assetPath );
			mpx.readSpriteModel( "mode00/" , spriteHt , xelm );
			mpx.readMotionModel( xelm );
			motionItems = mpx.motionItems;
		}
		else {
			spriteHt = gameData.cacheHashtable.get( assetPath );
			motionItems = mpx.readMotionModelTextAsset( jsonAsset );
			RaLogUtil.debugLog(" spriteHt :   " + spriteHt.Count );
			RaLogUtil.debugLog(" motionItem :   " + motionItems.Count );
			MotionModel motionModel = (MotionModel)motionItems[ 3 ];
			RaLogUtil.debugLog(" motionModel.modelName :   " + motionModel.modelName );
			motionModel = (MotionModel)motionItems[ 2 ];
			RaLogUtil.debugLog(" motionModel.modelName :   " + motionModel.modelName );
		}
		
		mpx = null;
		
		StringBuilder sb = new StringBuilder();
		// Dumps the whole sprite table to the debug log.
		sb = ObjectDumper.Parse_kai(spriteHt, sb, 0, string.Empty);
		RaLogUtil.debugLog(sb);
		
		keyOne = "レイアウト";
		RaLogUtil.debugLog(" ここでspriteHt :   " + spriteHt.Count);
		// Creates a GameObject for each sprite under the top key, then applies the parent
		// hierarchy from the layout.
		sceneWork.createGameObjectAuto(spriteHt, keyOne, true);
		nodeObjectArray = sceneWork.nodeObjectArray;
		sceneWork.appliesHierarchy(nodeObjectArray);
		RaLogUtil.debugLog(" nodeObjectArray  : " + nodeObjectArray.Count);

		// Each motion model needs at least one joint, since index 0 is read without a check.
		foreach (MotionModel mdl in motionItems)
		{
			MotionJoint joint = mdl.m_JointArray[0];
			if (joint.bindName != "本体" && joint.bindName != "・原木")
			{
				sceneWork.createMotionControl(mdl, nodeObjectArray);
			}
		}
		
		//なめこのアイテムごと処理
		namekoItems = gameData.namekoItems;

		Debug.Log("<<<<<<<<< nameko reset start >>>>>>>>>>>>>>");
		
		GameObject effectRootObject = new GameObject("Effect Root");

		m_SpecialEffectList = new ArrayList();
		String bindObjectName = null;
		GameObject bindObject = null;
		GameObject effectObject = null;
		// Restores every slot. A typed slot that is growing or idle is flagged restart for Start
		// to replay. A slot caught mid-harvest (mode 2) is settled at once: money, the first-born
		// flag and the crop count are credited. A typeless slot is hidden at zero scale.
		for ( int j = 0; j < namekoItems.Count; j++)
		{
			namekoObject = (GameDataNameko)namekoItems[j];
			namekoObject.nodeObjectArray = nodeObjectArray;
			namekoObject.setGameObjectIntoSelf();
			if ( namekoObject.type != 0 )
			{
				if( namekoObject.mode != 2 )
				{
					// 初期化時に生えてるなめこで0なめこは除く
					setNamekoItemIntoGameObject(j);
					//restartセット1なら再び生える
					namekoObject.restart = true;
				}
				else
				{
					//負担途中は無い！
					namekoObject.removeNamekoHarvest();
					// This is the same settlement as the end of a harvest in prvUpdateFrame,
					// except that no new species effect is shown and dead receives null instead of
					// the effect list.
					gameData.addMoneySeason_(namekoObject.type, 4, namekoObject.effect);
					if(gameData.bornFlagAtIndex(namekoObject.type) == 0)
					{
						gameData.setBornFlagAtIndex(namekoObject.type, 1);
					}

					gameData.incCropFlagAtIndex(namekoObject.type);
					namekoObject.dead(null);
					namekoObject.restart = false;
					namekoObject.cgid = 0;
					namekoObject.sort = 0;
					namekoObject.self.transform.localScale = new Vector3(0, 0, 1);
				}
			}
			else
			{
				namekoObject.restart = false;
				namekoObject.cgid = 0;
				namekoObject.sort = 0;
				namekoObject.self.transform.localScale = new Vector3(0, 0, 1);
			}
			// The slot's own renderer stays off; prvDrawNameko reads its transform position, scale
			// and material alpha to drive the shared meshes instead.
			namekoObject.self.GetComponent<Renderer>().enabled = false;

			// Each slot gets a hidden effect placed at its bind object's x and y, keeping the
			// prefab's own z, under a common Effect Root.
			bindObjectName = GameDataNameko.getBindGameObjectName(j);
			bindObject = GameObject.Find(bindObjectName);
			if (bindObject != null)
			{
				effectObject =
					UnityEngine.Object.Instantiate(Resources.Load("prefabs/eff_04/pf_eff_04")) as GameObject;
				effectObject.name = "effect_nameko_" + j.ToString();
				effectObject.transform.position =
					new Vector3(bindObject.transform.position.x, bindObject.transform.position.y, effectObject.transform.position.z);
				effectObject.transform.SetParent(effectRootObject.transform);
				effectObject.SetActive(false);

				m_SpecialEffectList.Add(effectObject);
			}
		}

		//メッシュ作成
		for (int j= 0; j < namekoItems.Count; j++)
		{
			NamekoGrowMeshID[j]		= NamekoMeshManager.getInstance(0).add("nameko");
			NamekoHarvestMeshID[j]	= NamekoMeshManager.getInstance(1).add("nameko");
		}
		
		moldStep = gameData.moldStep;
		
		m_AddEquipmentEffectGameObjectList = new List<GameObject>();

		//---ここから背景画像差し替え---//
		string path = "";
		GameObject go = null;
		// 保温効果用
		int imageHeater = gameData.heatType - 80 + 1;
		path = string.Concat("mode00/plant/p_heater_", imageHeater.ToString("d2"));
		go = GameObject.Find("・保温器");
		CreateGameObject.changeTextur(go, path, false);
		prvCreateEquipmentEffect(go, EFF_HEATER_MAP, imageHeater, 67.0f);
		// 加湿効果用
		int imageHumi = gameData.humiType - 40 + 1;
		path = string.Concat("mode00/plant/p_humidifier_", imageHumi.ToString("d2"));
		go = GameObject.Find("・加湿器");
		CreateGameObject.changeTextur(go, path, false);
		prvCreateEquipmentEffect(go, EFF_HUMIDIFIER_MAP, imageHumi, 0.0f);
		// 照明効果用
		int imageLight = gameData.lightType - 120 + 1;
		path = string.Concat("mode00/plant/p_light_", imageLight.ToString("d2"));
		go = GameObject.Find("・照明器");
		CreateGameObject.changeTextur(go, path, false);
		prvCreateEquipmentEffect(go,  EFF_LIGHT_MAP, imageLight, 0.0f);
		// 栄養ドリンク効果用
		if( gameData.drugType==161)
		{
			GameObject go_drug  = GameObject.Find("・ドリンク");
			CreateGameObject.changeSizeUV( go_drug, 
				                           0.625f ,
			                               0.671875f ,
			                               0.0625f,
				                           0.0625f );
		}
		
		// 現在の季節を取得（春がゼロだから＋１する）
		int season = gameData.season + 1;
		// Season 0 gives mode00_bg_01.
		path = string.Concat("mode00/bg/mode00_bg_", season.ToString("d2"));
		go = GameObject.Find("・背景画像");
		CreateGameObject.changeTextur(go, path, false);
		//---ここまで背景画像差し替え---//
		
		//---ここから季節ごとのパーティクル差し替え---//
		string seasonParticlePrefabName = SEASON_PARTICLE_PREFABS_NAME[gameData.season];
		if (seasonParticlePrefabName != null)
		{
			string seasonPrefabsName = "prefabs/particles/" + seasonParticlePrefabName;
			m_SeasonParticle = UnityEngine.Object.Instantiate(Resources.Load(seasonPrefabsName)) as GameObject;
			m_SeasonParticle.SetActive(true);
		}
		//---ここまで季節ごとのパーティクル差し替え---//
		
		//所持金カンスト前に表示
		GameObject numberManagerObj = GameObject.Find("_common_number");
		// Moves the number manager root to z -50, the same depth that was passed to
		// PMNumberManager.initialize.
		numberManagerObj.transform.position = new Vector3(0f,0f,-50f);
		
		AbMobManager.getInstance().showBannerView();
		
		// Game flags choose the opening sequences: flag 4 equal to 1 queues the new species hint
		// and holds back newDictEndFlg, flag 7 below 8 queues the new point display, and flag 1
		// equal to 0 queues the tutorial.
		if (gameData.gameFlagAtIndex(4) == 1)
		{
			GetComponent<Scene_mode00_MouseClick>().rayRange = 10;
			newDictFlg = true;
			newDictEndFlg = false;
		}
		
		if (gameData.gameFlagAtIndex(7) < 8)
		{
			seqNewPointFlg = 1;
		}
		
		if (gameData.gameFlagAtIndex(1) == 0)
		{
			startTutorialFlg = true;
		}
		
		// The background gets an opaque unlit shader; the gauge frame, images and equipment get a
		// transparent one.
		CreateGameObject.changeShader(Shader.Find("Unlit/Texture"), new string[] { "・背景" });
		CreateGameObject.changeShader(Shader.Find("UnlitTransparent/RGBA"), new string[] { "・ゲージ枠", "画像", "・保温器", "・加湿器", "・照明器" });

		// Unture差し後に調整しないと変なところにずれるので、ここ
		GetComponent<Scene_mode_base>().AdjustPositionSomeObject(GetComponent<Camera>(), nodeObjectArray, true);

		m_EffectNSD = new EffectNewSpeciesDiscoverController();
		// The new species effect is placed relative to the vertical position of ・モード.
		m_EffectNSD.Initialize(GameObject.Find("・モード").transform.position.y);
		
		// Draws the money once, before the first frame.
		updateMoney();

		// ※ＳＮＳの位置調整
		m_snsManage = new SocialConnecterManager();
		m_snsManage.init();

		// Places the SNS button below ・モード by the height, rectangle[3], of the ※お店 node; when no
		// SNS object exists the layout is left as it is.
		GameObject tmpGO = GameObject.Find("※ＳＮＳ");
		if ( null != tmpGO ) {
			NodeObject nObj = sceneWork.seatchNodeObject( nodeObjectArray , "※ＳＮＳ" );
			float h1 = nObj.rectangle[3];

			nObj = sceneWork.seatchNodeObject( nodeObjectArray , "※お店" );
			float h2 = nObj.rectangle[3];

			GameObject go_mo = GameObject.Find("・モード");
			Vector3 pos_mo = go_mo.transform.position;

			Vector3 pos_sns = tmpGO.transform.position;
			pos_sns.y = pos_mo.y - h2;
			tmpGO.transform.position = pos_sns;
		}

		renderOnFlg = true;
	}

	/// <summary>
	/// 効果用イメージを生成する.
	/// </summary>
	/// <param name="io_Parent">Parent</param>
	/// <param name="i_Map">Map</param>
	/// <param name="i_Index">Index</param>
	/// <param name="i_OffsetPosY">Offset position y</param>
	private void prvCreateEquipmentEffect(GameObject io_Parent, Dictionary<int, string> i_Map, int i_Index, float i_OffsetPosY)
	{
		// Each missing step (unknown index, null name, missing prefab or failed instantiate) ends
		// the method silently, so the screen still loads without that effect.
		if (!i_Map.ContainsKey(i_Index))
		{
			return;
		}
		
		string prefabName = i_Map[i_Index];
		if (prefabName == null)
		{
			return;
		}
		UnityEngine.Object originalPrefab = Resources.Load("prefabs/eff_" + prefabName + "/" + prefabName);
		if (null == originalPrefab)
		{
			return;
		}
		GameObject effectGameObject = UnityEngine.Object.Instantiate(originalPrefab) as GameObject;
		if (null == effectGameObject)
		{
			return;
		}
		effectGameObject.name = prefabName;
		effectGameObject.transform.SetParent(io_Parent.transform);
		// The effect sits on its equipment at local y 67 for the heater and 0 for the others, and
		// at z -3 relative to the parent.
		effectGameObject.transform.localPosition = new Vector3(0.0f, i_OffsetPosY, -3.0f);
		m_AddEquipmentEffectGameObjectList.Add(effectGameObject);
	}

	/// <summary>
	/// OnApplicationQuitのイベント.
	/// </summary>
	private void OnApplicationQuit()
	{
		// Stops the banner and saves the game data on quit.
		AbMobManager.getInstance().stopBannerView();
		DataSave dateSave = new DataSave();
		dateSave.save(); // 終了時にセーブ
	}

	/// <summary>
	/// OnApplicationPauseのイベント.
	/// </summary>
	/// <param name="pause">Pause</param>
	private void OnApplicationPause(bool pause)
	{
		// Pausing stops rendering and saves. Resuming runs one frame update at once so the state
		// is refreshed before the next LateUpdate, and shows the banner again only outside the
		// tutorial.
		if (pause)
		{
			// アプリ停止時のイベント
			renderOnFlg = false;
			
			AbMobManager.getInstance().stopBannerView();
			DataSave dateSave = new DataSave();
			dateSave.save(); // 終了時にセーブ
		}
		else
		{
			// アプリ再開時のイベント
			renderOnFlg = true;
			
			prvUpdateFrame();
			
			if (!GetComponent<seqToTutorial>().tutorial_active()) // チュートリアル中以外は停止しない
			{
				AbMobManager.getInstance().showBannerView();
			}
		}
	}

	/// <summary>
	/// アプリ終了時イベント.
	/// </summary>
	private void OnDestroy()
	{
		// 終了時に解放する
		int cnt = 0;
		int index = 0;
		GameObject target = null;

		// Destroys each object this class instantiated and nulls the lists, so a second call finds
		// them null and does nothing.
		if (null != m_AddEquipmentEffectGameObjectList)
		{
			cnt = m_AddEquipmentEffectGameObjectList.Count;
			index = 0;
			for (; index < cnt; index++)
			{
				target = m_AddEquipmentEffectGameObjectList[index];
				if (null != target)
				{
					UnityEngine.Object.Destroy(target);
				}
				m_AddEquipmentEffectGameObjectList[index] = null;
			}
			m_AddEquipmentEffectGameObjectList = null;
		}

		if (null != m_SpecialEffectList)
		{
			cnt = m_SpecialEffectList.Count;
			index = 0;
			for(; index < cnt; index++)
			{
				target = m_SpecialEffectList[index] as GameObject;
				if (null != target)
				{
					UnityEngine.Object.Destroy(target);
				}
				m_SpecialEffectList[index] = null;
			}
			m_SpecialEffectList = null;
		}
		
		if (null != m_EffectNSD)
		{
			m_EffectNSD.Destroy();
			m_EffectNSD = null;
		}

		if (null != m_SeasonParticle)
		{
			UnityEngine.Object.Destroy(m_SeasonParticle);
			m_SeasonParticle = null;
		}

		// ゲームシーン解放
		if (null != nodeObjectArray)
		{
			nodeObjectArray.Clear();
			nodeObjectArray = null;
		}

		// ゲームシーン解放
		if (null != motionItems)
		{
			motionItems.Clear();
			motionItems = null;
		}
		
		if (null != spriteHt)
		{
			spriteHt.Clear();
			spriteHt = null;
		}
	}
	
	/// <summary>
	/// Unity実行開始前
	/// </summary>
	private void Start()
	{
		// Runs after Awake and walks the slots from last to first, replaying each one flagged
		// restart. A growing slot (mode 0) whose grow motion has not moved is started again at
		// zero scale. An idle slot (mode 1) restarts its idle motion, becomes clickable and joins
		// the draw list.
		nmentCTR = 0;
		namekoItems = gameData.namekoItems;
		
		for (int i= (namekoItems.Count-1); i >-1; i--)
		{
			namekoObject = (GameDataNameko)namekoItems[i];
			
			if ( namekoObject.restart )
			{
				namekoObject.restart = false;
				
				if ( namekoObject.mode == 0 )
				{
					namekoObject.bindGameObject();
					MotionValue motionValue = namekoObject.getMotionValueWithName("生える");
					if( ! motionValue.movedFlg )
					{
						namekoObject.bindGameObject();
						namekoObject.namekoGrow();
						namekoObject.cgid = 0;
						namekoObject.self.transform.localScale = new Vector3(0, 0, 1);
						if(namekoObject.effect == 1)
						{
							// Shows the slot's special effect when its effect value is 1.
							GameObject effectObject = m_SpecialEffectList[namekoObject.index] as GameObject;
							if(effectObject.activeSelf == false)
							{
								effectObject.SetActive(true);
							}
						}
					}
				}
				else if ( namekoObject.mode == 1 )
				{
					if(namekoObject.effect == 1)
					{
						GameObject effectObject = m_SpecialEffectList[namekoObject.index] as GameObject;
						if (!effectObject.activeSelf)
						{
							effectObject.SetActive(true);
						}
					}
					namekoObject.bindGameObject();
					MotionValue motionValue = namekoObject.getMotionValueWithName("アイドル");
					namekoObject.namekoIdol();
					// A random start frame between the motion's limits spreads the idle slots
					// across their loop.
					motionValue.framePosition = MathUtil.generateRandumInt((int)motionValue.minPositon , (int)motionValue.maxPositon);
					GetComponent<Scene_mode00_MouseClick>().namekoClickOn(i);
					namekoObject.self.GetComponent<Renderer>().material.color = new Color(1f, 1f, 1f, 1f);
					nmENTRY[nmentCTR++] = i;
				}
			}
		}
		
		// Updates the new species effect once before the first LateUpdate.
		m_EffectNSD.Update();
	}	
	
	
	/// <summary>
	/// Unity実行開始後
	/// </summary>
	private void LateUpdate()
	{
		//フェードイン終了
		if (GetComponent<Scene_mode_base>().seqFadeIn(false) == Scene_mode_base.SEQ_FADE_STATE_END)
		{
			// Clicks open only once the fade-in reports its end state; the end of a fade-out
			// instead sets nextFlg for the click handler.
			GetComponent<Scene_mode00_MouseClick>().mouseClickOn = true;
		}
		
		//フェードアウト終了
		if (GetComponent<Scene_mode_base>().seqFadeOut(false) == Scene_mode_base.SEQ_FADE_STATE_END)
		{
			GetComponent<Scene_mode00_MouseClick>().nextFlg = true;
		}

		// While a fade-out runs, nothing else in this method happens.
		if (GetComponent<Scene_mode_base>().IsExecFadeOut())
		{
			return;
		}
		
		//「新種発見」のヒント表示
		if (newDictFlg)
		{
			// The new species hint opens once clicks are enabled, which means after the fade-in.
			if (GetComponent<Scene_mode00_MouseClick>().mouseClickOn)
			{
				GetComponent<Scene_mode00_MouseClick>().startNewDictDialog();
				newDictFlg = false;
			}
		}
		
		// Stays true unless the SNS is waiting, in which case the new species button below is
		// ignored for this frame.
		bool bCanClickAll = true;

		//--ＳＮＳ処理--//
		m_snsManage.update();
		
		// SNS input is handled only when the screen is fully faded in (alpha within 0.001 of 0)
		// and no tutorial, dialog, feed dialog or new species hint is open.
		if ( MathUtil.safeEquals(GetComponent<Scene_mode_base>().getFadeAlpha() , 0f , 0.001f ) ) {
			bool bCanUseSns = newDictEndFlg &&
			              ! startTutorialFlg &&
			              ! GetComponent<Scene_mode_base>().Dialog_active() &&
			              ! GetComponent<Scene_mode00_MouseClick>().feedDialogFlg &&
						  ! GetComponent<seqToTutorial>().tutorial_active();
			if ( bCanUseSns ) {
				// ＳＮＳ
				if ( m_snsManage.isHit() ) {
					// The message and URL keys end in And, giving mode00.SNS_And and
					// mode00.SNS_URL_And, and are resolved through TextUtil.
					string keyMsg = "mode00.SNS_";
					string keyUrl = "mode00.SNS_URL_";
					keyMsg += "And";
					keyUrl += "And";
					string msg = TextUtil.getTargetString( keyMsg );
					string url = TextUtil.getTargetString( keyUrl );

					m_snsManage.startShare( msg , url );
				}

				// WAITE turns all clicks off while a share is in progress, and END turns them back
				// on.
				switch( m_snsManage.getState() ) {
				case SocialConnecterManager.SNS_STATE.NONE: {
					} break;
					
				case SocialConnecterManager.SNS_STATE.WAITE: {
						GetComponent<Scene_mode00_MouseClick>().allClickOff();
						bCanClickAll = false;
					} break;
					
					// SNSから帰ってきた時の再開処理
				case SocialConnecterManager.SNS_STATE.END: {
						GetComponent<Scene_mode00_MouseClick>().allClickOn();
						bCanClickAll = true;
					} break;
				}
			}
		}
		
		m_EffectNSD.Update();
		
		//新種発見ボタンが押されたら切り替え
		if ( MathUtil.safeEquals(GetComponent<Scene_mode_base>().getFadeAlpha() , 0f , 0.001f ) &&
			 newDictEndFlg && !startTutorialFlg &&
		     ! GetComponent<Scene_mode_base>().dialogEventFlg &&
		     ! GetComponent<Scene_mode00_MouseClick>().feedDialogFlg &&
			 bCanClickAll && 
		     m_EffectNSD.IsHitButton())
		{
			// Pressing the new species button switches the mode and returns, so the rest of this
			// frame, including prvUpdateFrame, is skipped.
			m_EffectNSD.ShowSelectButton();
			gameData.isClickNewSpeciesDiscoverButton = true;
			GetComponent<Scene_mode00_MouseClick>().modeChange(2);
			return;
		}
		
		//新マークのタスクが表示されていなかったら
		//表示
		if (seqNewPointFlg == 1)
		{
			// Runs once: the flag moves from 1 to 2, and this method never sets it back to 0.
			GetComponent<Scene_mode00_MouseClick>().startNewPointFlg();
			seqNewPointFlg = 2;
		}
		
		//チュートリアル
		if (startTutorialFlg)
		{
			if (GetComponent<Scene_mode00_MouseClick>().mouseClickOn)
			{
				// The tutorial waits for clicks to be enabled, for the new species hint to end and
				// for seqNewPointFlg to be 0.
				if ( newDictEndFlg )
				{
					if ( seqNewPointFlg == 0 )
					{
						GetComponent<Scene_mode00_MouseClick>().startTutorial();
						startTutorialFlg = false;
					}
				}
			}
		}

		// Advances slots, money and gauges on every frame that is not fading out and has not
		// switched mode.
		prvUpdateFrame();
		
		//カビ
		if ( MathUtil.safeEquals(GetComponent<Scene_mode_base>().getFadeAlpha() , 0f , 0.001f ) &&
			 (gameData.moldStep != 0) &&
		     newDictEndFlg &&
		     ! GetComponent<Scene_mode_base>().dialogEventFlg &&
		     ! GetComponent<Scene_mode00_MouseClick>().feedDialogFlg &&
		     !gameData.moldDialgFlg &&
		     (gameData.gameFlagAtIndex(5) == 0))
		{
			// The mold dialog opens at most once, because game flag 5 is set to 1 here and the
			// check requires it to be 0.
			GetComponent<Scene_mode00_MouseClick>().startMoldDialog();
			gameData.moldDialgFlg = true;
			gameData.setGameFlagAtIndex(5, 1); // チュートリアルのフラグで管理
		}
	}

	/// <summary>
	/// Nameko用のデータの更新
	/// プロジェクトごとの開発に依存したコードが含まれています)
	/// </summary>
	private void prvDrawNameko()
	{
		// Builds one parameter for each of the 27 handles in both sets. A listed slot fills the
		// set chosen by bit 256 and the other set gets a hidden placeholder; every handle past
		// nmentCTR gets placeholders in both sets.
		List<NamekoMeshManager.UpdateParam> paramList = new List<NamekoMeshManager.UpdateParam>();
		List<NamekoMeshManager.UpdateParam> paramList2 = new List<NamekoMeshManager.UpdateParam>();
		NamekoMeshManager.UpdateParam param = null;
		NamekoMeshManager.UpdateParam param2 = null;
		for (int i= 0; i < 27; i++)
		{
			param = null;
			param2 = null;

			// 表示対象のなめこかどうかを調べる
			if (i < nmentCTR)
			{
				bool isPlant = true;
				// The low 8 bits give the slot index: an entry of 261 yields slot 5 and, with bit
				// 256 set, the free set.
				int n= (nmENTRY[i] & 255);
				namekoObject = (GameDataNameko)namekoItems[n];

				// 原木表示 or フリー表示どちらかのパラメータが作られる。
				NamekoMeshManager.MeshData item;
				if ( (nmENTRY[i] & 256) == 0 ) // タイプ指定しない、または原木育成(旧:始めたとき期なめこ)
				{
					// 育成なめこ
					item = namekoObject.type_plant(namekoObject.cgnum);
					isPlant = true;
				}
				else // タイプ指定、フリー育成(旧:プレゼント期なめこ)
				{
					// フリー育成
					item = namekoObject.type_free(namekoObject.cgnum);
					isPlant = false;
				}

				Vector3 pos = namekoObject.self.transform.position;
				Vector3 scl = namekoObject.self.transform.localScale;

				NamekoMeshManager.UpdateParam updateParam = new NamekoMeshManager.UpdateParam();
				updateParam.handle	= NamekoGrowMeshID[i];
				updateParam.beginU	= item.beginU;
				updateParam.endU	= item.endU;
				updateParam.beginV	= item.beginV;
				updateParam.endV	= item.endV;
				// The mesh centre and size come from the MeshData, doubled; position and scale
				// come from the slot's transform, and depth from its sort value.
				updateParam.centerX	= item.centerX * 2f;
				updateParam.centerY	= item.centerY * 2f;
				updateParam.posX	= pos.x;
				updateParam.posY	= pos.y;
				updateParam.posZ	= namekoObject.sort;
				updateParam.sclX	= scl.x;
				updateParam.sclY	= scl.y;
				updateParam.width	= item.width * 2f;
				updateParam.height	= item.height * 2f;
				// Alpha follows the slot's own material, which Start sets opaque for idle slots.
				updateParam.alpha	= namekoObject.self.GetComponent<Renderer>().material.color.a;
				
				// タイプで表示対象を分ける
				if ( isPlant ) 
				{
					// 原木表示
					param= updateParam;
				}
				else 
				{
					// フリー表示
					param2= updateParam;
				}
			}
			
			// 表示対象じゃなかったらパラメータ0にしてとばす
			if ( null == param ) {
				// Placeholder at zero scale and zero alpha, positioned at 300,300, so the handle
				// draws nothing visible.
				param = new NamekoMeshManager.UpdateParam();
				param.handle = NamekoGrowMeshID[ i ];
				param.beginU = 0;
				param.endU = 0.1f;
				param.beginV = 0;
				param.endV = 0.1f;
				param.centerX = 0.1f;
				param.centerY = 0.1f;
				param.posX = 300;
				param.posY = 300;
				param.posZ = 0;
				param.sclX = 0;
				param.sclY = 0;
				param.width = 1;
				param.height = 1;
				param.alpha = 0;
			}
			if ( null == param2 ) {
				param2 = new NamekoMeshManager.UpdateParam();
				param2.handle = NamekoGrowMeshID[ i ];
				param2.beginU = 0;
				param2.endU = 0.1f;
				param2.beginV = 0;
				param2.endV = 0.1f;
				param2.centerX = 0.1f;
				param2.centerY = 0.1f;
				param2.posX = 300;
				param2.posY = 300;
				param2.posZ = 0;
				param2.sclX = 0;
				param2.sclY = 0;
				param2.width = 1;
				param2.height = 1;
				param2.alpha = 0;
			}
			
			// 表示対象のパラメータをどちらかのセットに入れる
			paramList.Add(param);
			paramList2.Add(param2);
		}
		
		// Nameko更新
		NamekoMeshManager.getInstance(0).update(paramList);
		NamekoMeshManager.getInstance(1).update(paramList2);
	}
	
	/// <summary>
	///! ゲームデータを各なめこ子オブジェクトにセット
	/// i: ゲームデータのどっこにあるか
	/// </summary>
	private void setNamekoItemIntoGameObject(int index)
	{
		// Only gives the slot the layout list; binding to its GameObject is left to later calls.
		GameDataNameko gdn = (GameDataNameko)namekoItems[index];
		gdn.nodeObjectArray = nodeObjectArray;
	}

	/// <summary>
	/// Like setNamekoItemIntoGameObject, but also binds the slot's GameObject when the slot has a
	/// type.
	/// </summary>
	private void setNamekoItemIntoGameObjectWithGrow(int index)
	{
		GameDataNameko gdn = (GameDataNameko)namekoItems[index];
		gdn.nodeObjectArray = nodeObjectArray;
		if ( gdn.type != 0 )
		{
			gdn.bindGameObject();
		}
	}
	
	/// <summary>
	/// Sets a layout node's alpha to moldFloat when visible and to 0 otherwise, keeping its RGB.
	/// </summary>
	private void moldAlphaLink(NodeObject nodeObj, bool visibleFlg, float moldFloat)
	{
		float alpha = 0f;
		if (visibleFlg)
		{
			alpha = moldFloat;
		}
		
		Color col = new Color(nodeObj.self.GetComponent<Renderer>().material.color.r,
							  nodeObj.self.GetComponent<Renderer>().material.color.g,
							  nodeObj.self.GetComponent<Renderer>().material.color.b, alpha);
		
		nodeObj.self.GetComponent<Renderer>().material.color = col;
	}
	
	//1フレ毎に行う処理
	private void prvUpdateFrame()
	{
		// なめこいじり開始
		if ( MathUtil.safeEquals(GetComponent<Scene_mode_base>().getFadeAlpha() , 0f , 0.001f ) ) {
			// Slot updates run only while the screen is fully faded in; the draw, gauge and item
			// renderers below update on every call.
			gameData.secUpDate( m_SpecialEffectList );		//タスクの更新、addタスクはここ
			updateMoney();		//お金の更新
			
			// The last item is expected to carry index 26; a mismatch is only logged.
			GameDataNameko namekoObject26 = (GameDataNameko)gameData.namekoItems[ namekoItems.Count - 1];
			if ( 26 != namekoObject26.index ) {
				Debug.Log( "入れ替えに失敗した" );
			}
			//なめこのアイテムごと処理
			namekoItems = gameData.namekoItems;
			// The draw list is rebuilt from scratch. This pass walks the slots from last to first,
			// advances each one's state and adds the cgid 0 slots; the next pass adds the cgid 1
			// slots in ascending order with 256 added.
			nmentCTR= 0;
			for (int i= (namekoItems.Count-1); i >-1; i--)
			{
				namekoObject = (GameDataNameko)namekoItems[i];
				if( i == 26 )
				{
					if( namekoObject.index != 26 )
					{
						Debug.Log( "入れ替えに失敗した" );
					}
				}
				// Typeless slots and slots in mode 3 or above are not drawn.
				if ( namekoObject.type == 0 || namekoObject.mode >= 3 )
				{
					namekoObject.draw = false;
				}
				else
				{
					namekoObject.draw = true;
					
					switch( namekoObject.mode )
					{
					case 0:
						MotionValue motionValue = namekoObject.getMotionValueWithName("生える");
						if( ! motionValue.movedFlg )
						{
							namekoObject.bindGameObject();
							namekoObject.namekoGrow();
							namekoObject.cgid = 0;
							if(namekoObject.effect == 1)
							{
								GameObject effectObject = m_SpecialEffectList[namekoObject.index] as GameObject;
								if(effectObject.activeSelf == false)
								{
									effectObject.SetActive(true);
								}
							}
						}
						// When the grow motion reaches its last frame, the slot switches to idle
						// (mode 1) and becomes clickable.
						if ( motionValue.framePosition >= motionValue.maxPositon )
						{
							namekoObject.removeGrowMotion();
							motionValue = namekoObject.getMotionValueWithName("アイドル");
							namekoObject.namekoIdol();
							namekoObject.mode = 1;//アイドルモード
							GetComponent<Scene_mode00_MouseClick>().namekoClickOn(i);
						}
						break;
						
					case 1:
						break;
						
					case 2:
						//taskで
						MotionValue harvestMotionValue = namekoObject.getMotionValueWithName("収穫");
						if( 25f < harvestMotionValue.framePosition )
						{
							namekoObject.cgid = 1;
						}
						if(70f <= harvestMotionValue.framePosition)
						{
							if(namekoObject.soundFlg)
							{
								SoundUtil.soundPlayOnShotNamekoSE( 5 );
								namekoObject.soundFlg = false;
							}
						}
						
						if ( harvestMotionValue.framePosition >= harvestMotionValue.maxPositon )
						{
							namekoObject.removeNamekoHarvest();
							int beforeType = namekoObject.type;
							gameData.addMoneySeason_(namekoObject.type, 4, namekoObject.effect);
							// A type harvested for the first time sets its born flag, shows the
							// new species effect and records the type for the new species button.
							if(gameData.bornFlagAtIndex(beforeType) == 0)
							{
								gameData.setBornFlagAtIndex(beforeType, 1);
								m_EffectNSD.Show();
								gameData.newSpeciesDiscoverIndex = (uint)beforeType;
							}
							gameData.incCropFlagAtIndex(beforeType);
							namekoObject.dead(m_SpecialEffectList);
						}
						break;
					}
				}
				
				//原木
				if ( namekoObject.draw )
				{
					if ( namekoObject.cgid == 0)
					{
						// Each slot enters the list at most once across both passes, because cgid
						// cannot be both 0 and 1, so nmentCTR stays within the slot count.
						nmENTRY[nmentCTR++]= i;
					}
				}
			}
			
			//育成空間
			for (int i= 0; i < namekoItems.Count; i++)
			{
				namekoObject = (GameDataNameko)namekoItems[i];
				if ( namekoObject.draw )
				{
					if ( namekoObject.cgid == 1)
					{
						nmENTRY[nmentCTR++]= i +256;
					}
				}
			}
			
			if (gameData.moldStep != moldStep)
			{
				moldStep = gameData.moldStep;
			}
		}
		
		prvDrawNameko();

		// The feed gauge scales the seconds left until goneDate by 156 over the whole span from
		// feedDate to goneDate. With a span of 3600 s and 900 s left, goho is 900 × 156 / 3600 =
		// 39; at 0 or below, the feed button is reset.
		double totalBar;		
		TimeSpan timeSpan = gameData.goneDate - gameData.feedDate;
		totalBar= timeSpan.TotalSeconds;
		timeSpan = gameData.goneDate - gameData.thisDate;
		double allVal = timeSpan.TotalSeconds;

		int goho = (int)( ( allVal * 156d ) / totalBar );

		GoGauge cgp = GetComponent< GoGauge >();
		cgp.nowValue = goho;

		if( goho <= 0 ) {
			GetComponent<Scene_mode00_MouseClick>().resetFeedButton();
		}

		// The ・ドリンク and ・生命維持装置 sprites show only while drugTime and keepTime are positive.
		NodeObject node_drug = ArrayUtil.getNodeObject(nodeObjectArray, "・ドリンク");
		if( gameData.drugTime > 0 ) {
			node_drug.self.GetComponent<Renderer>().enabled = true;
		}
		else{
			node_drug.self.GetComponent<Renderer>().enabled = false;
		}
		NodeObject node_keep = ArrayUtil.getNodeObject(nodeObjectArray, "・生命維持装置");
		if( gameData.keepTime > 0 ) {
			node_keep.self.GetComponent<Renderer>().enabled = true;
		}
		else{
			node_keep.self.GetComponent<Renderer>().enabled = false;
		}
	}
	
	/// <summary>
	/// Rebuilds all money digits on each call. It removes every number, then writes moneySeason_[i]
	/// right to left from the position of ※NP_ for each of the four ・NP枠 frames. For 305, the
	/// reversed digits 5, 0 and 3 go to x, x−25 and x−50, which reads 305 from left to right.
	/// </summary>
	private void updateMoney()
	{
		// お金の置き換え
		PMNumberManager.getInstance().removeAll();


		for (int i= 0; i < 4; i++)
		{
			string meshName= "・NP枠_"+(i+1);
			GameObject nodeObj = GameObject.Find(meshName);
			if ( i <= 8 ) {
				nodeObj.GetComponent<Renderer>().enabled = true;
				meshName= "※NP_"+(i+1);
				nodeObj = GameObject.Find(meshName);
				Vector3 vec = nodeObj.transform.position;
				char[] digits = gameData.moneySeason_[i].ToString().ToCharArray();
				// 右から生成
				Array.Reverse(digits);
				for (int j= 0; j < digits.Length; j++)
				{
					float x = -(j * numberSpacing) * 2 + vec.x;
					PMNumberManager.getInstance().add("F_"+digits[j], new Vector2(x, vec.y), 0f, 0.8f);
				}
			} else {
				nodeObj.GetComponent<Renderer>().enabled = false;
			}
		}
		// Advances the number animation by 0.6 of the frame time.
		PMNumberManager.getInstance().update(Time.deltaTime * 0.6f);
	}

	// iOSのＳＮＳ処理のコールバック
	public void iosCallbackSnsEnd( string tmp ) {
		// The string argument is ignored; this only forwards the end of an SNS share to the
		// manager.
		m_snsManage.iosCallbackSnsEnd();
	}
}
