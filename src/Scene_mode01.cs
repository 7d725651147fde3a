/*
 * Runs a Unity shop screen whose product list and wallpaper preview are both driven from per-frame
 * state counters. Awake loads two layouts, from the GameData cache or by parsing XML, builds their
 * game objects and motions, wires page-number and money displays, and picks which tutorial or
 * guidance to start. Each frame, Update first advances the wallpaper preview machine held in
 * wpPrev. It then steps the fade-in counter and the shopEventMode machine (hide top menu, show
 * products, turn pages, go back), and finally redraws the four product slots and the numbers. The
 * sibling components Scene_mode_base and Scene_mode01_MouseClick carry fades, dialogs and
 * colliders. Public members such as hitId, wpPrev and setSubMenuParam let other components steer
 * these machines; pageNum, pageMax, itemTop and itemNum are the state the drawing reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using LitJson;

public class Scene_mode01 : MonoBehaviour
{
    /// <summary>
    /// Tag values for the wallpaper dialog buttons; 500 and 501 sit well apart from the scene tag
    /// values 0 to 3 declared below.
    /// </summary>
    public enum kGamesceneWallpaperTagId
    {
        kGameSceneWallpaperTagIdNone = 0,       // 無効
        kGameSceneWallpaperIdOk = 500,          // 購入
        kGameSceneWallpaperTagIdBack = 501,     // 戻る
    };

    /// <summary>
    /// Sale takes 0 and Save follows implicitly with 1.
    /// </summary>
    public enum kGameSceneWallpaperStyle
    {
        kGameSceneWallpaperStyleSale = 0,
        kGameSceneWallpaperStyleSave,
    };

    // このシーンのタグID
    public const int kTagId_None = 0;

    /// <summary>
    /// 左矢印
    /// </summary>
    public const int kTagId_LArrow = 1;

    /// <summary>
    /// 右矢印
    /// </summary>
    public const int kTagId_RArrow = 2;

    /// <summary>
    /// 戻る
    /// </summary>
    public const int kTagId_Back = 3;

    /// <summary>
    /// 背景等の画像情報を格納する連想配列
    /// </summary>
    public Hashtable spriteHt;
    /// <summary>
    /// Filled from layout/layout_wallpaper in Awake, while spriteHt holds the models from
    /// layout/layout_mode01.
    /// </summary>
    public Hashtable spriteHt2;

    /// <summary>
    /// シーン毎のワークのインスタンス
    /// </summary>
    private SceneWorkUtil sceneWork;

    /// <summary>
    /// オブジェクト配列
    /// </summary>
    public ArrayList nodeObjectArray { get; set; }

    /// <summary>
    /// この画面に表示するアイテムの数
    /// </summary>
    private int itemNum;

    /// <summary>
    /// この画面に表示するページの最大数
    /// </summary>
    private int pageMax;

    /// <summary>
    /// モーションのデータが入っているリスト
    /// </summary>
    public ArrayList motionItems { get; set; }

    /// <summary>
    /// Motion models read from the wallpaper layout; Awake feeds only motionItems, not this list,
    /// to the motion controls and to m_MotionPlayer.
    /// </summary>
    public ArrayList motionItems2 { get; set; }

    /// <summary>
    /// 移動した時のモーションのデータが入っているリスト
    /// </summary>
    public ArrayList moveMotions { get; set; }

    /// <summary>
    /// 購入値段の設定用
    /// </summary>
    private int[] workMoney = new int[4];
    private int[] wallpaperPrice = new int[4];
    /// <summary>
    /// Per-slot prices, zeroed by init.
    /// </summary>
    private int itemOnePrice;
    private int itemTwoPrice;
    private int itemThrPrice;
    private int itemFourPrice;

    /// <summary>
    /// Fade-in step counter: -1 until Scene_mode_base reports the fade-in ended, then Update walks
    /// it 0 to 1 to 2 while the top menu enters and clicks are enabled.
    /// </summary>
    private int fadeInMode;

	private int counter;

    // ゲームデータクラスのインスタンス
    public GameData gameData { get; set; }

    /// <summary>
    /// ショップモードのイベントのコントロール用
    /// </summary>
    public int shopEventMode { get; set; }

    /// <summary>
    /// Layout group key handed to sceneWork.createGameObjectAuto; Awake reuses it for each group it
    /// builds.
    /// </summary>
    private string keyOne = string.Empty;
    /// <summary>
    /// Shared wait timer: pushWaitWithSecond sets a delay and checkWaitWithSecond reports when it
    /// has passed, gating both shopEventMode steps and wallpaper preview state 5.
    /// </summary>
    private EffectUtil effect;

    /// <summary>
    /// Plays motions by slot: 0 shows and 1 hides the top menu, 2 shows and 3 hides the products,
    /// as registered in Awake.
    /// </summary>
    private MotionPlayer m_MotionPlayer;
    public bool fadeOutFlg { get; set; }
    public bool shopModeFlg { get; set; }
    public bool leftPageEventFlg { get; set; }
    public bool rightPageEventFlg { get; set; }
    public bool npDispFlg { get; set; }
    public bool itemOneFLg { get; set; }
    public bool itemTwoFlg { get; set; }
    public bool itemThrFlg { get; set; }
    public bool itemFourFlg { get; set; }
    public bool gradeDispFlg { get; set; }
    public bool pageNumFlg { get; set; }
    public bool pageMaxFlag { get; set; }
    public bool startTutorialFlg { get; set; }
    public bool tutorialInFlg { get; set; }
    public bool tutorialOutFlg { get; set; }
    public bool newSeasonFlag { get; set; }
    public bool startCompFlag { get; set; }

    /// <summary>
    /// ひとつ前に押されたスプライトのId
    /// </summary>
    public int hitId { get; set; }

    /// <summary>
    /// 新設備のチュートリアル等を制御するための変数
    /// </summary>
    public int NewEquipmentFlg { get; set; }

    /// <summary>
    /// True from seqWallpaperPreviewStart until the preview closes in wallpaper state 5.
    /// </summary>
    public bool wallFlg { get; set; }
    private int wallpaperIndex;
    private int wallpaperStyle;
    private bool saveWallpaeprFlag = false;
    /// <summary>
    /// Half of the horizontal step between money digits; numericDisplayUpdata doubles it, so digits
    /// sit 25 units apart.
    /// </summary>
    private float numberSpacing = 12.5f;
    /// <summary>
    /// Fetched at the end of Awake and used for the wallpaper save and its progress polling in
    /// states 100 to 116.
    /// </summary>
    private WallImageToDevice m_wallpaperManage;
    /// <summary>
    /// Zero-based wallpaper file number; seqWallpaperPreview adds 1 to build the texture path.
    /// </summary>
    private int wallIndex;
    /// <summary>
    /// State of the wallpaper preview machine run by seqWallpaperPreview; -1 means idle.
    /// </summary>
    public int wpPrev { get; set; }
    /// <summary>
    /// Name of the button shown when the preview opens, either the buy or the save button.
    /// </summary>
    private string btname;
    /// <summary>
    /// Item flag of the chosen wallpaper; 1 leads to the buy path and any other value leads to the
    /// save path.
    /// </summary>
    private int wallItemFlag;

    /// <summary>
    /// 現在表示されているアイテムの種類（壁、床等）
    /// </summary>
    public int itemType { get; private set; }

    /// <summary>
    /// 選択アイテムの頭～表示されているアイテムの頭を求めるための変数
    /// </summary>
    public int itemTop { get; private set; }

    /// <summary>
    /// 現在表示されているページ数
    /// </summary>
    public int pageNum { get; private set; }

    /// <summary>
    /// 現在ページ表示
    /// </summary>
    Sprite[]         _page_num_spr = new Sprite[10];
    /// <summary>
    /// Two digit renderers for the current page: [0] is the tens digit and [1] the ones digit.
    /// </summary>
    SpriteRenderer[] _page_now_spr = new SpriteRenderer[2];
    /// <summary>
    /// Two digit renderers for the page count; _setPageMax puts a single digit in [0] rather than
    /// [1].
    /// </summary>
    SpriteRenderer[] _page_max_spr = new SpriteRenderer[2];
    string[] pageName = {
        "0",
        "1",
        "2",
        "3",
        "4",
        "5",
        "6",
        "7",
        "8",
        "9",
        "A",
        "B",
        "C",
        "D",
        "E",
        "F",
        "10",
        "11",
        "12",
        "13",
        "14",
        "15",
        "16"
    };

    /// <summary>
    /// 初期化
    /// </summary>
    private void init()
    {
        // itemTop 0 is the value setItemTexture maps to the wallpaper icon set, so the scene
        // starts on the wallpaper list.
        itemType = 0;                           // タイトルページからきたので壁紙の場合
        itemTop = 0;                            // タイトルページからきたので壁紙の場合
        itemNum = 0;
        pageNum = 0;
        pageMax = 0;
        // -1 leaves the shop event machine idle until something outside Update sets a starting
        // step.
        shopEventMode = -1;
        // Awake calls init before anything that uses sceneWork, effect or nodeObjectArray, so
        // these must be created here.
        sceneWork = new SceneWorkUtil();
        nodeObjectArray = new ArrayList();
        effect = new EffectUtil();
        moveMotions = new ArrayList();
        moveMotions = new ArrayList();
        spriteHt = null;
        spriteHt2 = null;
        keyOne = string.Empty;
        fadeOutFlg = false;
        gameData = null;
        shopModeFlg = false;
        leftPageEventFlg = false;
        rightPageEventFlg = false;
        // These display flags start true so numericDisplayUpdata draws the grade image and both
        // page numbers from the first call.
        npDispFlg = true;
        itemOneFLg = true;
        itemTwoFlg = true;
        itemThrFlg = true;
        itemFourFlg = true;
        gradeDispFlg = true;
        pageNumFlg = true;
        pageMaxFlag = true;
        itemOnePrice = 0;
        itemTwoPrice = 0;
        itemThrPrice = 0;
        itemFourPrice = 0;
        startTutorialFlg = false;
        tutorialInFlg = false;
        tutorialOutFlg = false;
        newSeasonFlag = false;
        startCompFlag = false;
        // Keeps the fade-in steps in Update idle until the first fade-in end is seen.
        fadeInMode = -1;
        hitId = 0;
        NewEquipmentFlg = 0;
        wallFlg = false;
        // -1 keeps seqWallpaperPreview idle until seqWallpaperPreviewStart sets it to 0.
        wpPrev = -1;
    }

    /// <summary>
    /// Awake
    /// </summary>
    private void Awake()
    {
        // モーションタイマーの初期化
        gameObject.GetComponent<MotionTimer>().init();

        // 壁紙などのカメラを調節
        RaCameraOrthoUtil.InitParam cameraParam = new RaCameraOrthoUtil.InitParam();
        // Fits the camera to a 640 by 960 design size, centered, so layout coordinates match
        // across screens.
        cameraParam.appWidth = 640;
        cameraParam.appHeight = 960;
        cameraParam.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_MIDDLE;
        RaCameraOrthoUtil.fit(gameObject.GetComponent<Camera>(), cameraParam);

        //　オフセット情報をカメラから取得
        MathUtil.calcCameraOffsetY(gameObject.GetComponent<Camera>(), false);

        // 初期化
        init();

        // SEの鳴るコンポーネントを対象オブジェクトに追加
        SoundUtil.createComponentAudioSource();

		// 経過ナンバー初期化
		PMNumberManager.InitParam oInitParam = new PMNumberManager.InitParam();
		// Sets up the single number set that PMNumberManager draws; numericDisplayUpdata later
		// adds glyphs to it every frame.
		oInitParam.name    = "REP_01";
		oInitParam.shader  = ( Shader )Resources.Load( "Shader/RaTransVerCol",  typeof( Shader ) );
		TextAsset tex_now = ( TextAsset )Resources.Load( "common_number",  typeof( TextAsset ) );
		oInitParam.animData    = new RaAnimData();
		oInitParam.animData.initializeFromJson( tex_now.text, 2.0f );
		oInitParam.texture = ( Texture )Resources.Load( LocalizeUtil.localizeApp( "common/common" ),  typeof( Texture ) );
		List<PMNumberManager.InitParam> oInitParamList = new List<PMNumberManager.InitParam>();
		oInitParamList.Add( oInitParam );
		PMNumberManager.initialize( -200.0f, oInitParamList );

		// ページ数ナンバー初期化
		Sprite[] _page_num_sprAll = Resources.LoadAll<Sprite>(LocalizeUtil.localizeApp("common/common"));
		// Collects every sprite whose name contains "common_num_b_" into _page_num_spr in the
		// order LoadAll returns them; the array has ten slots, one per digit.
		int page_num_spr_num = 0;
		for (int n = 0; n < _page_num_sprAll.Length; n++)
		{
			if (_page_num_sprAll[n].name.IndexOf("common_num_b_") >= 0)
			{
				_page_num_spr[page_num_spr_num] = _page_num_sprAll[n];
				page_num_spr_num++;
			}
		}

        // GameData must be fetched after init, because init sets gameData to null, and before the
        // cache lookups below.
        gameData = GameData.getInstance();

        // Created before the layout objects so the scene gets its black sprite first.
        sceneWork.createBlackMatSprite();

        // シーン独自の画像を登録
        string xml_path = "layout/layout_mode01";
        // A cached TextAsset means the layout was parsed before: its sprite table comes from
        // cacheHashtable and only motions are reread. With no cache entry, the XML is parsed into
        // a fresh Hashtable.
        TextAsset xml_textAsset = gameData.cacheXML.get( xml_path );
        ReadProcessXml processXml = new ReadProcessXml();
        if ( null == xml_textAsset )
        {
            spriteHt = new Hashtable();
            System.Xml.XmlElement elem = processXml.parseXml( xml_path );
            processXml.readSpriteModel("mode01/", spriteHt, elem);
            processXml.readMotionModel(elem);
            motionItems = processXml.motionItems;
        }
        else
        {
            spriteHt    = gameData.cacheHashtable.get( xml_path );
            motionItems = processXml.readMotionModelTextAsset( xml_textAsset );
        }
        // Dropped here so the second layout below gets a fresh reader.
        processXml = null;

        // ゲームオブジェクトをまとめて生成(spriteを指定するだけでゲームオブジェクトを作成し、表示出来る。)
        keyOne = "レイアウト";
        // Builds the game objects for the "レイアウト" group of the first layout.
        sceneWork.createGameObjectAuto(spriteHt, keyOne, true);

        // シーン固有のオブジェクトをワークオブジェクトに上乗せ
        nodeObjectArray = sceneWork.nodeObjectArray;
        // Applies parent links to everything sceneWork has created so far.
        sceneWork.appliesHierarchy(nodeObjectArray);

        // シーン独自の画像を登録
        xml_path = "layout/layout_wallpaper";
        xml_textAsset = gameData.cacheXML.get( xml_path );
        processXml = new ReadProcessXml();
        if ( null == xml_textAsset )
        {
            spriteHt2 = new Hashtable();
            System.Xml.XmlElement elem = processXml.parseXml( xml_path );
            processXml.readSpriteModel("mode01/", spriteHt2, elem);
            processXml.readMotionModel(elem);
            motionItems2 = processXml.motionItems;
        }
        else
        {
            spriteHt2   = gameData.cacheHashtable.get( xml_path );
            motionItems2 = processXml.readMotionModelTextAsset( xml_textAsset );
        }
        processXml = null;

        // ゲームオブジェクトをまとめて生成(spriteを指定するだけでゲームオブジェクトを作成し、表示出来る。)
        keyOne = "・購入";
        // Builds the buy, save, back and wallpaper window groups from the wallpaper layout, which
        // the preview states later show and hide by name.
        sceneWork.createGameObjectAuto(spriteHt2, keyOne, true);

        keyOne = "・保存";
        sceneWork.createGameObjectAuto(spriteHt2, keyOne, true);

        keyOne = "・戻る_";
        sceneWork.createGameObjectAuto(spriteHt2, keyOne, true);

        keyOne = "壁紙ウィンドウ";
        sceneWork.createGameObjectAuto(spriteHt2, keyOne, true);

        // シーン固有のオブジェクトをワークオブジェクトに上乗せ
        nodeObjectArray = sceneWork.nodeObjectArray;
        // Reread after the wallpaper groups are added, so the array and hierarchy cover both
        // layouts.
        sceneWork.appliesHierarchy( nodeObjectArray );

        {
            // Hangs two digit renderers under "・現在ページ", 21 units apart at x -33 and -12. The z of
            // -50 places them in front of their parent.
            GameObject now_base0 = GameObject.Find( "・現在ページ" );
            GameObject now0      = new GameObject( "common_num_now_page0" );
            GameObject now1      = new GameObject( "common_num_now_page1" );
            now0.transform.parent          = now_base0.transform;
            now0.transform.localPosition   = new Vector3( -33.0f, -31.0f, -50.0f );
            now1.transform.parent          = now_base0.transform;
            now1.transform.localPosition   = new Vector3(  -12.0f, -31.0f, -50.0f );
            _page_now_spr[0]               = now0.AddComponent<SpriteRenderer>();
            _page_now_spr[1]               = now1.AddComponent<SpriteRenderer>();
            
            // The page count digits sit under "・最大ページ" at x 10 and 31.
            GameObject max_base0 = GameObject.Find( "・最大ページ" );
            GameObject max0      = new GameObject( "common_num_max_page0" );
            GameObject max1      = new GameObject( "common_num_max_page1" );
            max0.transform.parent          = max_base0.transform;
            max0.transform.localPosition   = new Vector3( 10.0f, -7.0f, -50.0f );
            max1.transform.parent          = max_base0.transform;
            max1.transform.localPosition   = new Vector3(  31.0f, -7.0f, -50.0f );
            _page_max_spr[0]               = max0.AddComponent<SpriteRenderer>();
            _page_max_spr[1]               = max1.AddComponent<SpriteRenderer>();
            
            // With 0, _setPageNow blanks the tens renderer and shows digit sprite 0 in the ones
            // renderer; _setPageMax shows sprite 0 in its left renderer and clears the right one.
            _setPageNow( 0 );
            _setPageMax( 0 );
        }

        // モーションのリストをもとに、MotionControlを生成して登録。
        foreach (MotionModel motionModel in motionItems)
        {
            // Each motion model from the first layout gets a MotionControl bound to the matching
            // objects in nodeObjectArray.
            sceneWork.createMotionControlWithSetMotion(motionModel, nodeObjectArray);
        }

        // shaderにおける不正画゜理防止。
        CreateGameObject.changeShader(Shader.Find("Unlit/Texture"), new string[] { "・背景" });

        // Must be initialized before Update, which calls m_MotionPlayer.Update every frame.
        m_MotionPlayer = new MotionPlayer();
        m_MotionPlayer.Initialize( sceneWork, motionItems );
        m_MotionPlayer.Add( 0, "トップメニュー登場" );					// Show
        m_MotionPlayer.Add( 1, "トップメニュー退場" );					// Hide
        m_MotionPlayer.Add( 2, "商品登場" );			// Show
        m_MotionPlayer.Add( 3, "商品退場" );			// Hide

        // 購入していた消耗品を確認して対応を表示非表示
        if(gameData.drugType != 0)
        {
            // Item flag 0 makes upDateItem show the lock mask on a slot with that item index.
            // Items 160 and 161 are locked while drugType is nonzero and purchasable (1)
            // otherwise.
            gameData.setItemFlagAtIndex(160,0);
            gameData.setItemFlagAtIndex(161,0);
        } else {
            gameData.setItemFlagAtIndex(160,1);
            gameData.setItemFlagAtIndex(161,1);
        }

        // Items 162 and 163 follow the same rule with keepType.
        if (gameData.keepType != 0)
        {
            gameData.setItemFlagAtIndex(162, 0);
            gameData.setItemFlagAtIndex(163, 0);
        }
        else
        {
            gameData.setItemFlagAtIndex(162, 1);
            gameData.setItemFlagAtIndex(163, 1);
        }

        // Item 164 works the other way round: purchasable when moldStep is nonzero and locked when
        // it is 0.
        if (gameData.moldStep != 0)
        {
            gameData.setItemFlagAtIndex(164, 1);
        }
        else
        {
            gameData.setItemFlagAtIndex(164, 0);
        }

        //ナンバー v2の時だけオブジェクトの位置を変更変更
        GameObject num = GameObject.Find("_REP_01");
        // Moves the number layer to z -150.
        num.transform.position = new Vector3(0.0f, 0.0f, -150.0f);

        // サブメニューのシーンを移動。
        GameObject subMenu = GameObject.Find("※サブメニュー");
        // Places the sub menu at x 448.
        Vector3 subMenuPos = new Vector3(448.0f, 0.0f, -70.0f);
        subMenu.transform.position = subMenuPos;
        
        // AdMobのバナー表示開始
        AbMobManager.getInstance().showBannerView();

        // 新設備確認。チュートリアルを開始するかどうかを決める。
		if (gameData.gameFlagAtIndex(8) < 8)	// 8:新設備
		{
			// NewEquipmentFlg 1 makes Update run the new equipment guidance once; otherwise
			// newSeasonFlag lets the new season guidance be considered.
			NewEquipmentFlg = 1;
		} else
		{
			newSeasonFlag = true;
		}

		// 一番最初
        if (gameData.gameFlagAtIndex(2) == 0 )
        {
            // Game flag 2 at 0 makes Update start the first tutorial; any other value sets
            // tutorialInFlg, which the new season check requires.
            startTutorialFlg = true;

        } else
        {
            tutorialInFlg = true;
        }
        // Repositions the layout objects against the camera after every object exists.
        gameObject.GetComponent<Scene_mode_base>().AdjustPositionSomeObject(gameObject.GetComponent<Camera>(), nodeObjectArray, false);

        // リリカ等がオーバーしてるので少し下げる
        GameObject topmenu = GameObject.Find( "※トップメニュー" );
        // Only this lookup is null-checked; when the object exists it is moved 24 units down.
        if ( null != topmenu )
        {
            Vector3 pos = topmenu.transform.position;
            pos.y += -24.0f;
            topmenu.transform.position = pos;
        }
        
        // Draws the numbers once before the first frame; it needs gameData and the page digit
        // renderers created above.
        numericDisplayUpdata();
        // Fetched last; only the wallpaper states from 100 on use it.
        m_wallpaperManage = gameObject.GetComponent<WallImageToDevice>();
    }

    /// <summary>
    /// m_MotionPlayer is null only if Awake stopped before creating it, hence the check.
    /// </summary>
    public void OnDestroy()
    {
        if ( null != m_MotionPlayer )
        {
            m_MotionPlayer.Destroy();
        }
    }

    /// <summary>
    /// Stops the banner and writes the save data on quit.
    /// </summary>
    private void OnApplicationQuit()
    {
        AbMobManager.getInstance().stopBannerView();
        DataSave ds = new DataSave();
        ds.save();
    }

    private void OnApplicationPause(bool pause)
    {
        // Saves whenever the app is paused. On resume the banner comes back only when no tutorial
        // is active, so it does not cover the tutorial.
        if (pause == true)
        {
            AbMobManager.getInstance().stopBannerView();
            DataSave ds = new DataSave();
            ds.save();
        }
        else
        {
            if (!gameObject.GetComponent<seqToTutorial>().tutorial_active())
            {
                AbMobManager.getInstance().showBannerView();
            }
        }
    }

    // use this for initialation
    private void Start()
    {
        // Starts the fade-in; Update then polls the same call with false to see when it ends.
        gameObject.GetComponent<Scene_mode_base>().seqFadeIn(true);
    }

    /// <summary>
    /// Updata
    /// </summary>
    private void Update()
    {
        // Advances the game's per-second data every frame, even during fades.
        gameData.secUpDate(null);

        m_MotionPlayer.Update();
        // Runs the wallpaper preview before the fade-out check, so it keeps stepping while a
        // fade-out blocks the rest of Update.
        seqWallpaperPreview();

        // Each frame the fade-in reports its end, fadeInMode moves one step; the first step takes
        // it from -1 to 0.
        if (gameObject.GetComponent<Scene_mode_base>().seqFadeIn(false) == Scene_mode_base.SEQ_FADE_STATE_END)
        {
            fadeInMode++;
        }

        // When the fade-out ends, the click component's nextFlg is raised.
        if (gameObject.GetComponent<Scene_mode_base>().seqFadeOut(false) == Scene_mode_base.SEQ_FADE_STATE_END)
        {
            gameObject.GetComponent<Scene_mode01_MouseClick>().nextFlg = true;
        }

        // While a fade-out runs, the fade-in steps, guidance, shop event machine and redraw are
        // all skipped.
        if (gameObject.GetComponent<Scene_mode_base>().IsExecFadeOut())
        {
            return;
        }

        switch (fadeInMode)
        {
            case -1:
                break;

            // Step 0 plays the top menu entrance. Step 1 waits for it to finish, then turns on
            // clicks. After step 2 no case matches and the switch does nothing.
            case 0:
                m_MotionPlayer.Play( 0 );
                fadeInMode++;
                break;

            case 1:
                if( !m_MotionPlayer.IsPlaying( 0 ) )
                {
                    gameObject.GetComponent<Scene_mode01_MouseClick>().mouseClickOn = true;
                    fadeInMode++;
                }
                break;
        }

        // 新設備が増えた時の時の案内
        if(NewEquipmentFlg == 1)
        {
            // Setting 2 makes this run once. Because the first tutorial needs NewEquipmentFlg 0,
            // that tutorial is skipped whenever new equipment guidance was due.
            gameObject.GetComponent<Scene_mode01_MouseClick>().NewEquipment();
            NewEquipmentFlg = 2;

            // 新設備が増えた時の案内をした時通常のチュートリアル処理をすっ飛ばす
        } else if (startTutorialFlg && NewEquipmentFlg == 0) {
            gameObject.GetComponent<Scene_mode01_MouseClick>().startTutorial();
            startTutorialFlg = false;
        }

        // 新シーズンの時の案内
        if(tutorialInFlg && newSeasonFlag && !startCompFlag && gameData.gameFlagAtIndex(4) == 2 && gameData.gameFlagAtIndex(2) == 1)
        {
            // Requires tutorialInFlg, newSeasonFlag, no earlier start this scene, game flag 4 at 2
            // and game flag 2 at 1. Writing flag 2 to 2 stops this from firing again once the data
            // is saved.
            gameObject.GetComponent<Scene_mode01_MouseClick>().startComp();
                startCompFlag = true;
            gameData.setGameFlagAtIndex(2, 2);
        }

        // Steps advance only once the wait pushed by the previous step has passed;
        // pushWaitWithSecond(0.1f) spaces steps by a tenth of a second.
        if (effect.checkWaitWithSecond())
        {
            switch (shopEventMode)
            {
                case -1:
                    // none.
                    break;

                // Step 0 checks game flag 9. On a first visit with shopSelect 0 it sets the flag,
                // shows the wallpaper explanation dialog and returns to idle. Every other case
                // moves on to step 17 with the back button on hold.
                case 0:
                    if (gameData.gameFlagAtIndex(9) == 0)
                    {
                        if (gameObject.GetComponent<Scene_mode01_MouseClick>().shopSelect == 0)
                        {
                            gameData.setGameFlagAtIndex(9, 1);
                            string messageBuf = TextUtil.getTargetString("mode01.壁紙解説1");
                            gameObject.GetComponent<Scene_mode_base>().seqDialogProcess(2, 2, 8, 1, messageBuf, 1);
                            shopEventMode = -1;
                        }
                        else
                        {
                            shopEventMode = 17;
                            gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonWaitFlg = true;
                        }
                    }
                    else
                    {
                        shopEventMode = 17;
                        gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonWaitFlg = true;
                    }
                    break;

                // 上メニューが登場
                case 17:
                    {
                        // Step 17 hides the top menu and moves to step 1.
                        m_MotionPlayer.Play( 1 );
						effect.pushWaitWithSecond( 0.0f );
                        shopEventMode = 1;
						break;
                    }

                // Once the top menu has left, the main menu buttons are reset to their idle look
                // and the products are brought in.
                case 1:
					if( !m_MotionPlayer.IsPlaying( 1 ) )
					{
						{
							initMainMenuVisible();

							m_MotionPlayer.Play( 2 );
							effect.pushWaitWithSecond( 0.0f );
							shopEventMode++;
						}
					}
                    break;

				// After the products finish entering, the sub menu colliders and the back button
				// are enabled, and the machine waits in step 16 for a press.
				case 2:
					if( !m_MotionPlayer.IsPlaying( 2 ) )
					{
						gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderSubMenu();
						gameObject.GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
						gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonWaitFlg = true;
						shopEventMode = 16;
					}
					break;

                case 16:
                    // hitId matches the scene tags: 1 is kTagId_LArrow (step 20), 2 is
                    // kTagId_RArrow (step 24), and 3 is kTagId_Back (step 240, with the sub menu
                    // colliders removed).
                    if (hitId != 0)
                    {
                        switch (hitId)
                        {
                            case 1:
                                shopEventMode = 20;
                                break;

                            case 2:
                                shopEventMode = 24;
                                break;

                            case 3:
                                {
                                    effect.pushWaitWithSecond(0.1f);
                                    shopEventMode = 240;
                                    gameObject.GetComponent<Scene_mode01_MouseClick>().removeColliderSubMenu();
                                    gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonWaitFlg = false;
                                }
                                break;
                        }

                        // Cleared after reading so each press is handled once; unknown nonzero ids
                        // are simply dropped.
                        hitId = 0;
                    }
                    break;

                // Shows the left arrow's pressed look. leftPageEventFlg keeps upDateItem from
                // resetting the arrows during the 0.1 second wait.
                case 20:
                    SoundUtil.soundPlayOnShotNamekoSE(2);
                    GameObject.Find("・←:有効").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・←:選択").GetComponent<Renderer>().enabled = true;
                    leftPageEventFlg = true;
                    effect.pushWaitWithSecond(0.1f);
                    shopEventMode++;
                    break;

                // After the wait the page turns, the arrows return to idle, and the machine goes
                // back to step 16. Steps 24 and 25 do the same for the right arrow.
                case 21:
                    leftPageNum();
                    initArrowVisible();
                    leftPageEventFlg = false;
                    gameObject.GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    effect.pushWaitWithSecond(0.1f);
                    shopEventMode = 16;
                    break;

                case 24:
                    SoundUtil.soundPlayOnShotNamekoSE(2);
                    GameObject.Find("・→:有効").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・→:選択").GetComponent<Renderer>().enabled = true;
                    rightPageEventFlg = true;
                    effect.pushWaitWithSecond(0.1f);
                    shopEventMode++;
                    break;

                case 25:
                    rightPageNum();
                    initArrowVisible();
                    rightPageEventFlg = false;
                    gameObject.GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    effect.pushWaitWithSecond(0.1f);
                    shopEventMode = 16;
                    break;

                // トップメニュー表示
                case 240:
                    {
                        // 決定SE
                        SoundUtil.soundPlayOnShotNamekoSE(1);

                        // Steps 240 to 243 leave the product list: 240 shows the back button
                        // pressed, 241 hides the products, 242 resets the back button and shows
                        // the top menu. Step 243 enables the main menu colliders and idles, each
                        // step 0.1 seconds apart.
                        gameObject.GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                        gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonFlg = false;
                        GameObject.Find("・戻る:有効").GetComponent<Renderer>().enabled = false;
                        GameObject.Find("・戻る:選択").GetComponent<Renderer>().enabled = true;
						effect.pushWaitWithSecond( 0.1f );
						shopEventMode++;
                    }
                    break;

				// Motion 3 starts without a completion check; the next step follows after the 0.1
				// second wait.
				case 241:
					m_MotionPlayer.Play( 3 );
					effect.pushWaitWithSecond( 0.1f );
					shopEventMode++;
					break;

				case 242:
					{
						initBackButtonVisible();

						m_MotionPlayer.Play( 0 );
						effect.pushWaitWithSecond( 0.1f );
						shopEventMode++;
						break;
					}

				// Last step of going back; shopEventMode returns to -1.
				case 243:
					gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderMainMenu();
					gameObject.GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
					gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonFlg = false;
					shopEventMode = -1;
					break;

            }
        }

        // Once fadeOutFlg is set, the product slots and numbers stop being redrawn.
        if (!fadeOutFlg)
        {
            upDateItem();
            numericDisplayUpdata();
        }
    }

    /// <summary>
    /// 商品一覧のスプライトを更新
    /// </summary>
    private void upDateItem()
    {
        // Index of the first entry on the current page; page 2 gives 8, so the slots show entries
        // 8 to 11.
        int nowPageBuy = pageNum * 4;       // 一ページをのぞいたトータルの表示数を取得

        // 料理ボタンテクスチャ夕腹過
        for (int i = 0; i < 4; i++)
        {
            // 変更対象のオブジェクトを格納する変数
            GameObject itemFrame    = null;
            GameObject food         = null;
            GameObject mask         = null;
            GameObject use          = null;
            GameObject buyEnd       = null;

            // 対象オブジェクトを上書き
            GameObject itemArrowLeftOn = GameObject.Find("・←:有効");
            GameObject itemArrowLeftOff = GameObject.Find("・←:選択");

            GameObject itemArrowRightOn = GameObject.Find("・→:有効");
            GameObject itemArrowRightOff = GameObject.Find("・→:選択");
            // Picks the frame, icon, lock, in-use and bought objects for "・商品_1" to "・商品_4" by
            // slot number.
            switch (i)
            {
                case 0:
                    itemFrame   = GameObject.Find( "・商品_1:・商品枠" );
                    food        = GameObject.Find("・商品_1:・商品");
                    mask        = GameObject.Find("・商品_1:・ロック");
                    use         = GameObject.Find("・商品_1:・使用中");
                    buyEnd      = GameObject.Find("・商品_1:・購入済み");
                    break;

                case 1:
                    itemFrame   = GameObject.Find( "・商品_2:・商品枠" );
                    food        = GameObject.Find("・商品_2:・商品");
                    mask        = GameObject.Find("・商品_2:・ロック");
                    use         = GameObject.Find("・商品_2:・使用中");
                    buyEnd      = GameObject.Find("・商品_2:・購入済み");
                    break;

                case 2:
                    itemFrame   = GameObject.Find( "・商品_3:・商品枠" );
                    food        = GameObject.Find("・商品_3:・商品");
                    mask        = GameObject.Find("・商品_3:・ロック");
                    use         = GameObject.Find("・商品_3:・使用中");
                    buyEnd      = GameObject.Find("・商品_3:・購入済み");
                    break;

                case 3:
                    itemFrame   = GameObject.Find( "・商品_4:・商品枠" );
                    food        = GameObject.Find("・商品_4:・商品");
                    mask        = GameObject.Find("・商品_4:・ロック");
                    use         = GameObject.Find("・商品_4:・使用中");
                    buyEnd      = GameObject.Find("・商品_4:・購入済み");
                    break;
            }

            // 料理ボタンを作成例外処理(UnIt4版には要らないかも。。ゲームオブジェクト作ってないから)
            if (nowPageBuy + i >= itemNum)
            {
                // A slot past the end of the list is hidden and its slot flag cleared. With
                // itemNum 10 on page 2, slots 2 and 3 (entries 10 and 11) are hidden.
                itemFrame.GetComponent<UnityEngine.Renderer>().enabled     = false;
                food.GetComponent<UnityEngine.Renderer>().enabled   = false;
                mask.GetComponent<UnityEngine.Renderer>().enabled   = false;
                use.GetComponent<UnityEngine.Renderer>().enabled    = false;
                buyEnd.GetComponent<UnityEngine.Renderer>().enabled = false;

                switch (i)
                {
                    case 0:
                        itemOneFLg = false;
                        break;
                    case 1:
                        itemTwoFlg = false;
                        break;
                    case 2:
                        itemThrFlg = false;
                        break;
                    case 3:
                        itemFourFlg = false;
                        break;
                }
            }
            else
            {
                switch (i)
                {
                    case 0:
                        itemOneFLg = true;
                        break;
                    case 1:
                        itemTwoFlg = true;
                        break;
                    case 2:
                        itemThrFlg = true;
                        break;
                    case 3:
                        itemFourFlg = true;
                        break;
                }

                GameDataTable.tagItemData_ itemData;
                
                // For a nonzero itemTop the table index is itemTop plus the entry. For wallpapers
                // (itemTop 0), the first 40 entries map straight through and later pages jump to
                // table 170: nowPageBuy 40 gives 170 and 44 gives 174, before adding the slot.
                if ( 0 != itemTop )
                {
                    itemData = GameDataTable.itemTable_[itemTop + nowPageBuy + i];
                }
                else
                {
                    int itemCount = nowPageBuy;
                    if (itemCount >= 40)
                    {
                        itemCount = itemCount - 40 + 170;
                    }
                    itemData = GameDataTable.itemTable_[itemCount + i];
                }

                itemFrame.GetComponent<Renderer>().enabled = true;

                // Flag values as read below: 0 locked with mask, 1 purchasable, 2 bought with the
                // bought marker.
                int buyed = gameData.getItemFlagAtIndex( itemData.itemIndex );
                if ( 0 == itemTop )
                {
                    // On the wallpaper list a locked item is written back as 1, so wallpapers are
                    // free to take. The exception is page 18 while game flag 4 is below 2: there
                    // the flag is written back to 0 and the item stays locked.
                    if ( 0 == buyed )
                    {
                        gameData.setItemFlagAtIndex( itemData.itemIndex, 1 );	// 値段なしで購入フラグを消して購入可にしておく。１は	Free
                        buyed = 1;
                        
                        if ( gameData.gameFlagAtIndex( 4 ) < 2 )
                        {
                            if ( 18 == pageNum )
                            {
                                gameData.setItemFlagAtIndex( itemData.itemIndex, 0 );
                                buyed = 0;
                            }
                        }
                    }
                }
                
                if ( buyed == 0 )
                {
                    mask.GetComponent<Renderer>().enabled   = true;
                }
                else
                {
                    mask.GetComponent<Renderer>().enabled   = false;
                }
                
                if ( buyed == 2 )
                {
                    buyEnd.GetComponent<Renderer>().enabled = true;
                }
                else
                {
                    buyEnd.GetComponent<Renderer>().enabled = false;
                }
                
                // The in-use mark is cleared first and shown again only for bought items.
                use.GetComponent<UnityEngine.Renderer>().enabled = false;
                if ( buyed == 2 )
                {
                    // An item counts as in use when its index equals the current light, humidifier
                    // or heater type.
                    if ( itemData.itemIndex == gameData.lightType || itemData.itemIndex == gameData.humiType || itemData.itemIndex == gameData.heatType )
                    {
                        use.GetComponent<UnityEngine.Renderer>().enabled = true;
                    }
                    else
                    {
                        use.GetComponent<UnityEngine.Renderer>().enabled = false;
                    }
                }

                // テクスチャを更新
                setItemTexture(itemFrame, itemTop, nowPageBuy + i);

                // Arrows are left alone while a page turn plays. Both arrows show only when there
                // is more than one page, and arrowBusyFlag is cleared either way. This runs only
                // inside the loop for visible slots, so a page with no visible slot leaves the
                // arrows as they were.
                if (!leftPageEventFlg && !rightPageEventFlg)
                {
                    // 左矢印
                    if (1 < pageMax)
                    {
                        itemArrowLeftOn.GetComponent<Renderer>().enabled = true;
                        itemArrowLeftOff.GetComponent<Renderer>().enabled = false;
                        gameObject.GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                    else
                    {
                        itemArrowLeftOn.GetComponent<Renderer>().enabled = false;
                        itemArrowLeftOff.GetComponent<Renderer>().enabled = false;
                        gameObject.GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }

                    // 右矢印
                    if (1 < pageMax)
                    {
                        itemArrowRightOn.GetComponent<Renderer>().enabled = true;
                        itemArrowRightOff.GetComponent<Renderer>().enabled = false;
                        gameObject.GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                    else
                    {
                        itemArrowRightOn.GetComponent<Renderer>().enabled = false;
                        itemArrowRightOff.GetComponent<Renderer>().enabled = false;
                        gameObject.GetComponent<Scene_mode01_MouseClick>().arrowBusyFlag = false;
                    }
                }

                
            }
        }
    }

    /// <summary>
    /// テクスチャの変更
    /// </summary>
    /// <param name="targetName">変更対象の名前</param>
    /// <param name="texturePath">テクスチャのパス</param>
    private void changeGameObjectTexture(string targetName, string texturePath)
    {
        // Looks the object up by name, then swaps its texture with changeTextur's flag set to
        // false.
        GameObject targetObject = GameObject.Find(targetName);
        CreateGameObject.changeTextur(targetObject, texturePath, false);
    }

    /// <summary>
    /// 私もここは何してるのかあんまりわかってない。けどテクスチャを切り替えている。rectValueが切り替わるテクスチャのインデックス番号
    /// </summary>
    /// <param name="targetObject">変更対象のオブジェクト</param>
    /// <param name="rectValue">UV情報</param>
    private void setItemRectSize(GameObject targetObject, int rectValue)
    {
        // Texture cells are 1/16 of the texture on each side. The grid starts at 0.5,0.5 and wraps
        // every 8 cells, which fills exactly the remaining half width.
        float initX     = 0.5f;
        float initY     = 0.5f;
        float width     = 0.0625f;
        float height    = 0.0625f;
        float x         = 0.0f;
        float y         = 0.0f;

        // 最終的に必要な行が8列を超えた時に対応する為の処理
        if (7 < rectValue)
        {
            // rectValue 10 gives column 2 and row 1. Values 0 to 7 take the else branch, which
            // gives the same result as this modulo.
            x = rectValue % 8;
            y = rectValue / 8;
        }
        else
        {
            x = rectValue;
            y = 0;
        }

        // 切り替えるテクスチャを算出
        initX = 0.5f + 0.0625f * x;
        // For rectValue 10: initX = 0.5 + 0.0625 × 2 = 0.625 and initY = 0.5 + 0.0625 × 1 =
        // 0.5625.
        initY = 0.5f + 0.0625f * y;

        CreateGameObject.changeSizeUV(targetObject, initX, initY, width, height);
    }

    /// <summary>
    /// 厳密には看板の上のテクスチャの事・・
    /// </summary>
    /// <param name="targetObject"></param>
    /// <param name="rectValue"></param>
    private void setBoardRectSize(GameObject targetObject, int rectValue)
    {
        // Board cells are 0.125 wide and 0.0625 tall in a single column at x 0.71875.
        float initX     = 0.71875f;
        float initY     = 0.28125f;
        float width     = 0.125f;
        float height    = 0.0625f;

        // rectValue counts from 1: value 1 gives 0.28125 and value 3 gives 0.28125 + 0.0625 × 2 =
        // 0.40625.
        initY = initY + (height * (rectValue - 1));

        CreateGameObject.changeSizeUV(targetObject, initX, initY, width, height);
    }

    /// <summary>
    /// 看板のテクスチャを切り替え
    /// </summary>
    /// <param name="rectValue"></param>
    public void changeBoardTextur(int rectValue)
    {
        // 変更したいオブジェクトを取得
        GameObject targetObject = GameObject.Find("・看板");

        // 取得した変数の名前からテクスチャを切り替えるメソッドを実行
        setBoardRectSize(targetObject, rectValue);
    }

    /// <summary>
    /// アイテムのテクスチャを設定
    /// </summary>
    /// <param name="itemFrame">商品の表示枠</param>
    /// <param name="itemTop">アイテム全体のインデックスでの先頭の値を設定</param>
    /// <param name="itemIndex">現在表示しようとしてるアイテムのインデックス</param>
    public void setItemTexture(GameObject itemFrame, int itemTop, int itemIndex)
    {
        // itemTop chooses the icon name prefix: 0 wallpaper, 40 humidifier, 80 heater, 120 light,
        // 160 item. Any other value leaves the prefix empty.
        string wordPart = string.Empty;

        // 一つ表示をするファイル名を生成
        switch (itemTop)
        {
            case 0:
                wordPart = "s_wallpaper_";
                break;

            case 80:
                wordPart = "s_heater_";
                break;

            case 40:
                wordPart = "s_humidifier_";
                break;

            case 120:
                wordPart = "s_light_";
                break;

            case 160:
                wordPart = "s_item_";
                break;
        }

        // The file number is one-based and counts within the category, because upDateItem passes
        // nowPageBuy plus the slot without itemTop. On the heater list (80), page 1 slot 1 loads
        // "mode01/icons/s_heater_06".
        int index = itemIndex + 1;
        // The "d2" format pads the number to two digits, so itemIndex 9 becomes "10" and itemIndex
        // 0 becomes "01".
        CreateGameObject.changeTextur( itemFrame, "mode01/icons/" + wordPart + index.ToString( "d2" ),  true );
        // Resets the frame's UV to the 0.75 by 0.875 region at the origin, so the new icon is not
        // shown with an old sub-rectangle.
        CreateGameObject.changeSizeUV( itemFrame, 0.0f, 0.0f, 0.75f, 0.875f );
    }

    /// <summary>
    /// ★グレード
    /// </summary>
    public void changeGradeTextur()
    {
        // 変更したいオブジェクトを取得
        GameObject targetObject = GameObject.Find("・新設備グレード画像");

        // Grade cells are about 0.0703 wide and 0.0625 tall; the column is the grade and the row
        // is the season, starting at y 0.5625.
        float addX      = 0.0f;
        float fixY      = 0.5625f;
        float width     = 0.070313f;
        float height    = 0.0625f;
        float gradeRectX = 0.0f;
        float gradeRectY = 0.0f;
        int seasonOffset = 0;
        // Seasons above 4 use a second block shifted to x 0.53125 and one row up, counted from
        // season 5.
        if(gameData.season > 4)
        {
            gradeRectX = 0.53125f;
            gradeRectY = 0.0625f;
            seasonOffset = 5;
        }
        // グレード分移動量を加える
        addX = gradeRectX + addX + (width * gameData.grade());
        // Grade 2 in season 3 gives x = 0.140626 and y = 0.5625 + 0.1875 = 0.75. Grade 1 in season
        // 6 gives x = 0.601563 and y = 0.5625 + 0.0625 + 0.0625 = 0.6875.
        fixY = fixY + gradeRectY + (height * (gameData.season - seasonOffset));
        
        CreateGameObject.changeSizeUV(targetObject, addX, fixY, width, height);
    }

    /// <summary>
    /// モード切替のシーンに設定
    /// </summary>
    /// <param name="itemTypeValue"></param>
    /// <param name="itemTopValue"></param>
    /// <param name="itemNumValue"></param>
    /// <param name="pageNumValue"></param>
    /// <param name="pageMaxValue"></param>
    public void setSubMenuParam(int itemTypeValue, int itemTopValue, int itemNumValue, int pageNumValue, int pageMaxValue)
    {
        // Stores the list category and paging for upDateItem and numericDisplayUpdata; nothing
        // redraws until their next run.
        itemType = itemTypeValue;
        itemTop = itemTopValue;
        itemNum = itemNumValue;
        pageNum = pageNumValue;
        pageMax = pageMaxValue;
    }

    /// <summary>
    /// トップメインメニューのボタン等を非表示に設定
    /// </summary>
    public void initMainMenuVisible()
    {

        // Puts each of the five main menu buttons back to its idle look: the "有効" sprite shown and
        // the "選択" sprite hidden.
        GameObject wood = GameObject.Find("・原木:有効");
        GameObject woodOn = GameObject.Find("・原木:選択");
        wood.GetComponent<Renderer>().enabled = true;
        woodOn.GetComponent<Renderer>().enabled = false;

        GameObject humidifire = GameObject.Find("・加湿器:有効");
        GameObject humidifireOn = GameObject.Find("・加湿器:選択");
        humidifire.GetComponent<Renderer>().enabled = true;
        humidifireOn.GetComponent<Renderer>().enabled = false;

        GameObject heater = GameObject.Find("・保温器:有効");
        GameObject heaterOn = GameObject.Find("・保温器:選択");
        heater.GetComponent<Renderer>().enabled = true;
        heaterOn.GetComponent<Renderer>().enabled = false;

        GameObject light = GameObject.Find("・照明器:有効");
        GameObject lightOn = GameObject.Find("・照明器:選択");
        light.GetComponent<Renderer>().enabled = true;
        lightOn.GetComponent<Renderer>().enabled = false;

        GameObject drug = GameObject.Find("・消耗品:有効");
        GameObject drugOn = GameObject.Find("・消耗品:選択");
        drug.GetComponent<Renderer>().enabled = true;
        drugOn.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// 戻るボタンを非表示に設定
    /// </summary>
    public void initBackButtonVisible()
    {
        // Restores the back button's idle look the same way.
        GameObject backColliderOn = GameObject.Find("・戻る:有効");
        GameObject backColliderOff = GameObject.Find("・戻る:選択");
        backColliderOn.GetComponent<Renderer>().enabled = true;
        backColliderOff.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// 矢印を非表示に設定
    /// </summary>
    public void initArrowVisible()
    {
        // Restores both arrows to their idle look regardless of pageMax; upDateItem hides them
        // again on its next pass when there is only one page.
        GameObject colliderOnLeft = GameObject.Find("・←:有効");
        GameObject colliderOnRight = GameObject.Find("・→:有効");
        GameObject colliderOffLeft = GameObject.Find("・←:選択");
        GameObject colliderOffRight = GameObject.Find("・→:選択");
        colliderOnLeft.GetComponent<Renderer>().enabled = true;
        colliderOnRight.GetComponent<Renderer>().enabled = true;
        colliderOffLeft.GetComponent<Renderer>().enabled = false;
        colliderOffRight.GetComponent<Renderer>().enabled = false;
    }

    /// <summary>
    /// ページ番号をひとつデクリメントする
    /// </summary>
    public void leftPageNum()
    {
        // Wraps from the first page to the last: with pageMax 5, page 0 becomes 4.
        if (0 < pageNum)
        {
            pageNum--;
        }
        else
        {
            pageNum = pageMax - 1;
        }
    }

    /// <summary>
    /// ページ番号をひとつインクリメントする
    /// </summary>
    public void rightPageNum()
    {
        // Wraps from the last page to the first: with pageMax 5, page 4 becomes 0.
        if (pageNum < pageMax - 1)
        {
            pageNum++;
        }
        else
        {
            pageNum = 0;
        }
    }

    private void numericDisplayUpdata()
    {
        // サブメニューの位置をもとに表示位置を設定
        Vector3 pos = GameObject.Find("※サブメニュー").transform.position;
        // Reads the sub menu position.
        float posX = pos.x;
 
        // All number glyphs are cleared and added again on every call, so numbers never pile up
        // across frames.
        PMNumberManager.getInstance().removeAll();
        for( int i = 0; i < 4; i++ )
        {
            // Field i uses the frame object "・NP枠_" and the anchor "※NP_" numbered i+1, showing
            // moneySeason_[i].
            string NP_base    = "・NP枠_" + ( i + 1 );
            GameObject NP = GameObject.Find( NP_base );
			
            if( i <= 8 )
            {
                NP.GetComponent<Renderer>().enabled = true;
                NP_base = "※NP_" + ( i + 1 );
                NP = GameObject.Find( NP_base );
                Vector3 pos2 = NP.transform.position;
				// Digits are reversed so index 0 is the ones digit and is drawn at the anchor,
				// with each higher digit further left.
				char[] chars = gameData.moneySeason_[i].ToString().ToCharArray();
                System.Array.Reverse( chars );
				for( int j = 0; j < chars.Length; j++ )
				{
					// Each digit is 25 units left of the previous one: 305 puts '5' at the anchor
					// x, '0' at x-25 and '3' at x-50, each keyed "F_" plus the digit.
					float fX = -( j * numberSpacing * 2.0f ) + pos2.x;
					PMNumberManager.getInstance().add( "F_" + chars[j], new Vector2( fX, pos2.y ), 0.0f, 0.8f );
				}
            }
			else
			{
                NP.GetComponent<Renderer>().enabled = false;
			}
        }
        
        // ★をリサイズ変更
        if (gradeDispFlg)
        {
            changeGradeTextur();
        }

        // ページ番号を変更
        if (pageNumFlg)
        {
            // pageNum counts from 0, so page 0 is shown as 1.
            _setPageNow( pageNum + 1 );
        }

        // ページ番号を変更
        if (pageMaxFlag)
        {
            _setPageMax( pageMax );
        }

		// Runs the manager's per-frame update after all glyphs for this frame are added.
		PMNumberManager.getInstance().update( Time.deltaTime );
    }   // end of numericDsplayUpdata.

    /// <summary>
    /// 壁紙プレビュー
    /// </summary>
    public void seqWallpaperPreviewStart(int itemIndex)
    {
        // 選択した項目
        wallIndex = itemIndex;
        // Table indexes above 40 map back onto file numbers counted from 40: index 170 gives
        // wallIndex 40, which loads "wallpaper_41s".
        if(itemIndex > 40)
        {
            wallIndex = itemIndex - 170 + 40;
        }
        // The table lookup uses the raw index, not wallIndex.
        GameDataTable.tagItemData_ data = GameDataTable.itemTable_[itemIndex];
        // The flag decides the button: 1 shows buy, anything else shows save.
        wallItemFlag = gameData.getItemFlagAtIndex(data.itemIndex);
        // 購入か保存系かの分け
        if (wallItemFlag == 1)
        {
            btname = "・購入:有効";
        } else {
            btname = "・保存:有効";
        }
        // State 0 opens the preview on the next seqWallpaperPreview run.
        wallFlg = true;
        wpPrev = 0;
    }
    
    public void seqWallpaperPreviewModeSet(int mode)
    {
        // States 2, 3, 4 and 35 are never set inside seqWallpaperPreview, so they are entered from
        // outside through this setter or the public wpPrev.
        wpPrev = mode;
    }
    
    public int seqWallpaperPreviewModeGet()
    {
        return wpPrev;
    }
    /// <summary>
    /// Runs every frame from Update. States 0 to 5 with 21, 31 and 35 handle the preview and its
    /// button presses; 100 to 106 handle buying and 110 to 116 saving. Dialog states wait until
    /// Dialog_active turns false before moving on.
    /// </summary>
    private void seqWallpaperPreview()
    {
        // 壁紙購入確認画面
        switch (wpPrev)
        {
            case -1:
                break;
                
            // Moves to state 1 at once so this setup runs only one frame.
            case 0:
                wpPrev++;
                GameObject.Find(btname).GetComponent<Renderer>().enabled = true;
                GameObject.Find("・戻る_:有効").GetComponent<Renderer>().enabled = true;
                
                GameObject.Find("・サンプルマーク").GetComponent<Renderer>().enabled = true;
                // wallIndex 0 loads "wallpaper/wallpaper_01s".
                string wallpath = "wallpaper/wallpaper_" + (wallIndex + 1).ToString("d2") + "s";
                GameObject wallObj = GameObject.Find("サンプル");
                CreateGameObject.changeTextur(wallObj, wallpath, true);
                wallObj.GetComponent<Renderer>().enabled = true;
                
                // Enables only the colliders for the button that was shown.
                if (wallItemFlag == 1)
                {
                    gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderWallBuy();
                }else
                {
                    gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderWallSave();
                }
                break;
                
            case 1:
                break;
                
            // Buy pressed: shows the pressed look, removes the buy collider so it cannot be
            // pressed twice, asks for confirmation and waits in state 100.
            case 2:
                GameObject.Find("・購入:有効").GetComponent<Renderer>().enabled = false;
                GameObject.Find("・購入:選択").GetComponent<Renderer>().enabled = true;
                gameObject.GetComponent<Scene_mode01_MouseClick>().removeColliderWallBuy();
                string mes = TextUtil.getTargetString( "mode01.壁紙購入する？" );
                gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 0, -1, -1, mes, 0 );
				wpPrev = 100;
                break;
            // Returns the buy button to idle with its collider, back to waiting in state 1.
            case 21:
                wpPrev = 1;
                GameObject.Find("・購入:有効").GetComponent<Renderer>().enabled = true;
                GameObject.Find("・購入:選択").GetComponent<Renderer>().enabled = false;
                gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderWallBuy();
                gameObject.GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                break;
            // Save pressed: same as state 2 but for the save button, waiting in state 110.
            case 3:
                GameObject.Find("・保存:有効").GetComponent<Renderer>().enabled = false;
                GameObject.Find("・保存:選択").GetComponent<Renderer>().enabled = true;
                gameObject.GetComponent<Scene_mode01_MouseClick>().removeColliderWallSave();
                mes = TextUtil.getTargetString( "mode01.壁紙保存する？" );
                gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 0, -1, -1, mes, 0 );
				wpPrev = 110;
                break;
            // Returns the save button to idle with its collider.
            case 31:
                wpPrev = 1;
                GameObject.Find("・保存:有効").GetComponent<Renderer>().enabled = true;
                GameObject.Find("・保存:選択").GetComponent<Renderer>().enabled = false;
                gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderWallSave();
                gameObject.GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                break;
            // Acts once the confirmation dialog closes; "no" returns to state 21.
            case 100: // 購入ならyesで移行
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					if( gameObject.GetComponent<Scene_mode_base>().Dialog_GetStatus() )
		            {
						// If the purchase is allowed, the wallpaper save starts and a progress
						// dialog opens while state 101 polls it. Otherwise a shortage message is
						// shown and state 105 leads back to 21.
						if( gameObject.GetComponent<Scene_mode01_MouseClick>().isBuyWallpaper() )
						{
							wpPrev = 101;

							// クラウドからのダウンロード
							m_wallpaperManage.save( gameObject.GetComponent<Scene_mode01_MouseClick>().getSaveWallpaoer() );

							// ダウンロード中の通知
							string text = "\n" + TextUtil.getTargetString("comm.NowDownloading") + "\n\n\n" + TextUtil.getTargetString("comm.DownloadCaution");
							gameObject.GetComponent<Scene_mode_base>().seqDialogProcess(Scene_mode_base.DIALOG4P_YESNO_PROGRESS, 10, -1, -1, text, 0);
						} else
						{
							mes = TextUtil.getTargetString( "mode01.Np不足" );
							gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, mes );
							wpPrev = 105;
						}
		            } else
		            {
						wpPrev = 21;
		            }
				}
                break;
                
            case 101:
				// Polls the save each frame. End records the purchase, error leads to 104 and
				// storage error to 106. Any other state keeps waiting, and in all cases the
				// progress rate is passed on.
				switch( m_wallpaperManage.getState() )
				{
					case WallImageToDevice.TEXTURE_WWW_STATE.END:
					{
                        // セーブ処理
                        gameObject.GetComponent<Scene_mode01_MouseClick>().saveBuyWallPaper();

						// manualClickYes closes the progress dialog, which the next state waits
						// for.
						gameObject.GetComponent<Scene_mode_base>().manualClickYes();

						wpPrev = 102;
					}
					break;
					
					case WallImageToDevice.TEXTURE_WWW_STATE.ERROR:				// インターネット接続されてない？ということは通信システム
					{
						gameObject.GetComponent<Scene_mode_base>().manualClickYes();
						wpPrev = 104;
					}
					break;

					case WallImageToDevice.TEXTURE_WWW_STATE.ERROR_STORAGE_ERROR:	// データ保存失敗
					{
						gameObject.GetComponent<Scene_mode_base>().manualClickYes();
						wpPrev = 106;
					}
					break;
				}
				gameObject.GetComponent<Scene_mode_base>().SetProgressRate( m_wallpaperManage.getProgress() );
                break;
                
            case 102:
				// After the progress dialog closes, shows the purchased message.
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					// mode03.mainから追記
					string message = TextUtil.getTargetString( "mode01.壁紙購入した" );
					gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, message );
					wpPrev = 103;
				}
                break;
                    
            // Once the message closes, the buy buttons are hidden and the preview switches to the
            // save button; state 31 then gives it its idle look and collider.
            case 103:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					GameObject.Find("・購入:有効").GetComponent<Renderer>().enabled = false;
					GameObject.Find("・購入:選択").GetComponent<Renderer>().enabled = false;
					GameObject.Find("・保存:有効").GetComponent<Renderer>().enabled = false;
					GameObject.Find("・保存:選択").GetComponent<Renderer>().enabled = true;
					wpPrev = 31;
				}
                break;
                
            // Network error: shows the message, then state 105 goes back to the buy button.
            case 104:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					string message = TextUtil.getTargetString( "mode03.通信エラー" );
					gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, message );
					wpPrev = 105;
				}
                break;
                
            // Shared exit for buy failures, back to state 21 once the dialog closes.
            case 105:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
	                wpPrev = 21;
                }
                break;
                
            // Storage error: shows its message, then exits through state 105.
            case 106:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					// mode01.mainから追記
					string message = TextUtil.getTargetString( "mode01.壁紙エラーAnd" );
					gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, message );
					wpPrev = 105;
				}
                break;
                
                
                
            // Save confirmed starts the same download as buying but records no purchase; "no"
            // returns to state 31.
            case 110: // 保存ならyesで移行
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
		            if ( gameObject.GetComponent<Scene_mode_base>().Dialog_GetStatus() )
		            {
						wpPrev = 111;
						
						// クラウドからのダウンロード
						m_wallpaperManage.save( gameObject.GetComponent<Scene_mode01_MouseClick>().getSaveWallpaoer() );
						
						// ダウンロード中の通知
						string text = "\n" + TextUtil.getTargetString("comm.NowDownloading") + "\n\n\n" + TextUtil.getTargetString("comm.DownloadCaution");
						gameObject.GetComponent<Scene_mode_base>().seqDialogProcess(Scene_mode_base.DIALOG4P_YESNO_PROGRESS, 10, -1, -1, text, 0);
		            } else
		            {
						wpPrev = 31;
		            }
				}
                break;
                
            // Same polling as state 101 without recording a purchase; errors lead to 114 and 116.
            case 111:
				switch( m_wallpaperManage.getState() )
				{
					case WallImageToDevice.TEXTURE_WWW_STATE.END:
					{
						gameObject.GetComponent<Scene_mode_base>().manualClickYes();

						wpPrev = 112;
					}
					break;
					
					case WallImageToDevice.TEXTURE_WWW_STATE.ERROR:				// インターネット接続されてない？ということは通信システム
					{
						gameObject.GetComponent<Scene_mode_base>().manualClickYes();
						wpPrev = 114;
					}
					break;
					
					case WallImageToDevice.TEXTURE_WWW_STATE.ERROR_STORAGE_ERROR:	// データ保存失敗
					{
						gameObject.GetComponent<Scene_mode_base>().manualClickYes();
						wpPrev = 116;
					}
					break;
				}
				gameObject.GetComponent<Scene_mode_base>().SetProgressRate( m_wallpaperManage.getProgress() );
                break;
                
            // Shows the saved message once the progress dialog closes, then returns to the save
            // button through 113.
            case 112:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					// mode03.mainから追記
					string message = TextUtil.getTargetString( "mode01.壁紙保存した" );
					gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, message );
					wpPrev = 113;
				}
                break;
                    
            case 113:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
	                wpPrev = 31;
				}
                break;
                
            // Save failures mirror the buy path but exit through 115 to state 31.
            case 114:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					string message = TextUtil.getTargetString( "mode03.通信エラー" );
					gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, message );
					wpPrev = 115;
				}
                break;
                
            case 115:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
	                wpPrev = 31;
				}
                break;
                
            case 116:
				if( !gameObject.GetComponent<Scene_mode_base>().Dialog_active() )
				{
					// mode01.mainから追記
					string message = TextUtil.getTargetString( "mode01.壁紙エラーAnd" );
					gameObject.GetComponent<Scene_mode_base>().seqDialogProcess( 2, 2, -1, -1, message );
					wpPrev = 115;
				}
                break;
                
            // Closes the preview with a 0.1 second wait and without the back button's pressed
            // look.
            case 35:
                wpPrev = 5;
                effect.pushWaitWithSecond(0.1f);
                break;
                
            // Back pressed: shows the pressed look, removes both wallpaper colliders and moves to
            // state 5 after the wait.
            case 4:
                wpPrev++;
                effect.pushWaitWithSecond(0.1f);
                GameObject.Find("・戻る_:有効").GetComponent<Renderer>().enabled = false;
                GameObject.Find("・戻る_:選択").GetComponent<Renderer>().enabled = true;
                gameObject.GetComponent<Scene_mode01_MouseClick>().removeColliderWallBuy();
                gameObject.GetComponent<Scene_mode01_MouseClick>().removeColliderWallSave();
                break;
                
            case 5:
                // Waits on the same effect timer as the shop event machine. Then it hides every
                // preview sprite, restores the top, main and sub menu colliders, clears wallFlg
                // and sets the state back to -1.
                if (effect.checkWaitWithSecond())
                {
                    wallFlg = false;
                    wpPrev = -1;		// -1で無効化
                    GameObject.Find("・購入:有効").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・保存:有効").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・戻る_:有効").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・購入:選択").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・保存:選択").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・戻る_:選択").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("・サンプルマーク").GetComponent<Renderer>().enabled = false;
                    GameObject.Find("サンプル").GetComponent<Renderer>().enabled = false;
                    gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderTopMenu();
                    gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderMainMenu();
                    gameObject.GetComponent<Scene_mode01_MouseClick>().setColliderSubMenu();
                    gameObject.GetComponent<Scene_mode01_MouseClick>().rayRange = 1000;
                    gameObject.GetComponent<Scene_mode01_MouseClick>().backButtonFlg = false;

                }
                break;
        }
    }

    void _setPageNow( int value )
    {
        // 12 shows sprites 1 and 2. Tens and ones above 9 use sprite 9, so 150 shows 9 and 0.
        int page0 = value / 10;
        int page1 = value % 10;
        _page_now_spr[0].sprite = _page_num_spr[ page0 <= 9 ? page0 : 9 ];
        _page_now_spr[1].sprite = _page_num_spr[ page1 <= 9 ? page1 : 9 ];
        // Single-digit values blank the tens renderer, leaving the digit in the right-hand
        // renderer.
        if( value <= 9 ){
            _page_now_spr[0].sprite = null;
        }
    }
    void _setPageMax( int value )
    {
        // A single digit goes in the left renderer and the right one is cleared. Values from 10
        // fill both: 23 shows 2 and 3.
        if( value <= 9 ){
            _page_max_spr[0].sprite = _page_num_spr[ value ];
            _page_max_spr[1].sprite = null;
        } else {
            int page0 = value / 10;
            int page1 = value % 10;
            _page_max_spr[0].sprite = _page_num_spr[ page0 <= 9 ? page0 : 9 ];
            _page_max_spr[1].sprite = _page_num_spr[ page1 <= 9 ? page1 : 9 ];
        }
    }

} // end that class.
