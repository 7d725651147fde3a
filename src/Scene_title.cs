/*
 * Runs the title screen. Awake lays out the scene from the title layout XML on a 640x960 camera
 * and places the bottom buttons against the visible height. It also starts the info download and,
 * when no asset bundles are listed, a bundle load. Update steps a load state machine
 * (ASSET_BUNDLE_DATA_LOAD) that shows progress, error and retry dialogs. Once bundles and info are
 * both ready, it opens the info web view or shows the touch prompt, one time. The public on*
 * handlers disable buttons, push a 0.1f wait on effect and set m_buttonState, and
 * prvUpdateWaitTouch completes the action after the wait. Dialog results return through
 * eventSelect.
 */
using GameStructure;
using System;
using System.Collections;
using UnityEngine;

public class Scene_title : MonoBehaviour {
   //====================================================================
   // ダイアログ表示数値定義
   //--------------------------------------------------------------------
   public const int DIALOG_EVENT_NUM_APLICATION_END = 10;
   /// <summary>
   /// Event number eventSelect answers by reopening the asset-bundle progress dialog when the user
   /// confirms.
   /// </summary>
   public const int DIALOG_EVENT_NUM_WWW_DATA_ERROR = 100;
   //--------------------------------------------------------------------
   private enum ASSET_BUNDLE_DATA_LOAD
   {
      NONE,
      LOCAL_LOAD,
      LOCAL_LOAD_WAITE,
      PROGRESS_VIEW,
      PROGRESS_VIEW_WAIT,
      ERROR,
      ERROR_STOREGE_FULL,
      SHOW_ERROR_DIALOG,
      SHOW_ERROR_STOREGE_FULL_DIALOG,
      WAITE_ERROR_DIALOG,
      END
   }
   /// <summary>
   /// Static, so the save data is loaded only on the first Awake in the process, even if the title
   /// scene is loaded again later.
   /// </summary>
   private static bool mst_bSetupedSaveData = false;
   private SceneWorkUtil sceneWork;
   private GameObject blackSprite;
   private string keyOne = string.Empty;

   public ArrayList nodeObjectArray { get; set; }
   public ArrayList motionItems { get; set; }
   public ArrayList moveMotions { get; set; }
   public bool fadeOutFlg { get; set; }
   public bool isDebugDialogStart { get; set; }

   private GameData gameData;
   private bool backKeyRepeat;
   private MotionModel mm;
   private MotionValue mv;
   private DataSave dataSave;
   /// <summary>
   /// True once bundles are usable, either already listed in GameData at Awake or after the state
   /// machine reaches END; one of the gates for the one-shot start block in Update.
   /// </summary>
   private bool m_bLoadedAssetBundle = false;
   private bool m_bEndFadeIn = false;
   /// <summary>
   /// Set while the quit dialog is open so a second Escape press cannot open it again; cleared when
   /// the user answers no.
   /// </summary>
   private bool m_bOpenDialogAplicationEnd = false;
   private InfoDataLoder m_infoManager;
   private AssetBundleManager m_assetBundleManager;
   private ASSET_BUNDLE_DATA_LOAD m_assetloadState = ASSET_BUNDLE_DATA_LOAD.NONE;
   /// <summary>
   /// True between showWebView and hideWebView; WEBVIEW_INFO uses it to open the view only once and
   /// to route Escape to closing it.
   /// </summary>
   private bool    m_isShowWebView = false;
   private bool    m_bIsInfoLoded = false;
   /// <summary>
   /// One-shot flag for the start block in Update; also gates input enabling and the Escape
   /// handling in prvUpdateWaitTouch.
   /// </summary>
   private bool    m_bShowCm = false;
   private EffectUtil effect;
   public GameObject textOb;

   /// <summary>
   /// 初期化
   /// </summary>
   private void Awake() {
      //--- アニメ設定読み込み ---
      this.GetComponent<MotionTimer>().init();

      //--- ビューポート設定 ---
      RaCameraOrthoUtil.InitParam camParam = new RaCameraOrthoUtil.InitParam();
      // Design resolution for the orthographic fit; the button placement below also works in
      // 640-wide units.
      camParam.appWidth = 640;
      camParam.appHeight = 960;
      camParam.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_MIDDLE;
      RaCameraOrthoUtil.fit(this.GetComponent<Camera>(), camParam);

      // Loading here runs before GameData is read further down in Awake, and the static flag keeps
      // it to once per process.
      if (false == mst_bSetupedSaveData) {
         var dataSave = new DataSave();
         dataSave.load();
         dataSave = null;
         mst_bSetupedSaveData = true;
      }

      m_infoManager = this.GetComponent<InfoDataLoder>();
      // Started early so the download overlaps layout setup; Update polls isLoded each frame.
      m_infoManager.startLoadInfo();

      //--- システム系初期化 ---
      this.sceneWork = new SceneWorkUtil();
      this.nodeObjectArray = new ArrayList();
      effect = new EffectUtil();
      this.moveMotions = new ArrayList();
      this.moveMotions = new ArrayList();
      this.blackSprite = null;
      this.keyOne = string.Empty;
      fadeOutFlg = false;
      // Starts true so an Escape already held when the scene opens is ignored until it is released
      // and pressed again.
      this.backKeyRepeat = true;		//すぐに処理しないように
      m_assetloadState = ASSET_BUNDLE_DATA_LOAD.NONE;

      // Shared singleton; its assetBundleList decides below whether a load is needed.
      gameData = GameData.getInstance();
      SoundUtil.createComponentAudioSource();
      SoundUtil.soundFadeOutNowPlayBGM();
      // 画面上部からフェイドインする
      this.GetComponent<Scene_mode_base>().seqFadeIn(true);

      //--- xml - layoutの解析 ---
      ReadProcessXml xmlProc = new ReadProcessXml();
      // Parses the title layout; splitLayoutModel fills layoutHash with the node models and
      // collects motionItems for the animation setup below.
      System.Xml.XmlElement layoutElement = xmlProc.parseXml("layout/" + "layout_title");
      Hashtable layoutHash = new Hashtable();
      xmlProc.splitLayoutModel("title/", layoutHash, layoutElement);
      // アニメ情報
      this.motionItems = xmlProc.motionItems;

      //--- 画面表示 ---
      this.keyOne = "レイアウト";
      // Builds the scene objects from the layout hash; nodeObjectArray must be taken from
      // sceneWork afterwards because the searches below run on it.
      this.sceneWork.createGameObjectAuto(layoutHash, this.keyOne, true);
      this.nodeObjectArray = sceneWork.nodeObjectArray;
      this.sceneWork.appliesHierarchy(this.nodeObjectArray);

      // ｼｪｰﾀﾞ変更
      CreateGameObject.changeShader(Shader.Find("Unlit/Texture"), new string[] { "・背景" });
      CreateGameObject.changeShader(Shader.Find("UnlitTransparent/RGBA"), new string[] { "・コンプ", "・フルコンプ" });

      //タッチの位置を調整
      NodeObject touchNode = this.sceneWork.seatchNodeObject(this.nodeObjectArray, "・タッチ");
      // Moves the touch prompt to y -108, z -3 in layout units, then pushes the new translation
      // onto its GameObject.
      touchNode.translation = new float[] { 0f, -108f, -3f };
      touchNode.setTranslationGameObject();

      foreach (MotionModel motion in this.motionItems) {
         MotionJoint joint = motion.m_JointArray[0];
         // Attaches a motion controller for each motion from the layout to the nodes it animates.
         this.sceneWork.createMotionControlWithSetMotion(motion, this.nodeObjectArray);
      }

      //-- 選択していないので透明にする
      Color nonSelectedColor = new Color(1f, 1f, 1f, 0f);
      // Alpha 0 hides the completion overlays while keeping them rendered; the transparent shader
      // set above makes the alpha take effect.
      GameObject.Find("・コンプ").GetComponent<Renderer>().material.color = nonSelectedColor;
      GameObject.Find("・フルコンプ").GetComponent<Renderer>().material.color = nonSelectedColor;

      //---------- タッチ点滅  ----------------------
      this.mm = this.sceneWork.searchMotionItems(this.motionItems, "タッチ点滅");
      // Starts the blink motion; showTouchToStart restarts it when the prompt is revealed.
      this.sceneWork.setMotionTimer(mm);

      //--- 黒マスク用 ---
      sceneWork.createBlackMatSprite();

      //バナーが残っていたら消して終わる
      AbMobManager.getInstance().stopBannerView();

      m_assetBundleManager = this.GetComponent<AssetBundleManager>();
      // An empty list means bundles still need loading, so Update starts with LOCAL_LOAD;
      // otherwise the state stays NONE and bundles count as loaded.
      if( 0 >= GameData.getInstance().assetBundleList.Count ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.LOCAL_LOAD;
      } else {
            m_bLoadedAssetBundle = true;
      }

      //ウェブビューが有効になっていないものを有効にする
      GameObject.Find("・MoreGames:有効").GetComponent<Renderer>().enabled = true;
      GameObject.Find("・Review:有効").GetComponent<Renderer>().enabled = true;
      // Visible height in 640-wide units, used to pin buttons to the bottom edge. Example: with
      // checkAspect true it is 640*(1136/640)=1136. Otherwise a 1080x1920 screen gives
      // 640/1080*1920 ≈ 1137.8 and a 640x960 screen gives 960.
      float dispHeight = 0;
      {
         Camera camera = this.GetComponent<Camera>();
         float screenHeight = Screen.height;
         if( GameData.checkAspect( camera.aspect ) ) {
            screenHeight = 1136.0f;
            float scale = screenHeight / 640.0f;
            dispHeight = 640.0f * scale;
         } else {
            float scale = 640.0f / Screen.width;
            dispHeight = scale * screenHeight;
         }
      }

      //MoreGames
      {
         GameObject more = GameObject.Find("※MoreGames");
         Vector3 moreWorldPos = more.transform.position;
         NodeObject node = sceneWork.seatchNodeObject(this.nodeObjectArray, "※MoreGames");
         float moreGamesHeight = node.rectangle[3] * 0.5f;
         // Bottom-anchored: half the screen down, plus half of rectangle[3], plus a 24 margin.
         // Example: dispHeight 960 and rectangle[3] 80 give -480+40+24 = -416, with x fixed at
         // -190.
         moreWorldPos.y = (-(dispHeight * 0.5f)) + moreGamesHeight + 24.0f;
         moreWorldPos.x = -190;
         more.transform.position = moreWorldPos;
      }
      //Complete
      {
         GameObject more = GameObject.Find("※Complete");
         Vector3 moreWorldPos = more.transform.position;
         NodeObject node = sceneWork.seatchNodeObject(this.nodeObjectArray, "※Complete");
         float moreGamesHeight = node.rectangle[3] * 0.5f;
         // Same bottom anchoring as MoreGames, with a 22 margin and centred at x 0.
         moreWorldPos.y = (-(dispHeight * 0.5f)) + moreGamesHeight + 22.0f;
         moreWorldPos.x = 0;
         more.transform.position = moreWorldPos;
      }
      //Review
      {
         GameObject more = GameObject.Find("※Review");
         Vector3 moreWorldPos = more.transform.position;
         NodeObject node = sceneWork.seatchNodeObject(this.nodeObjectArray, "※Review");
         float moreGamesHeight = node.rectangle[3] * 0.5f;
         // Mirrors MoreGames on the right side at x 190 with the same 24 margin.
         moreWorldPos.y = (-(dispHeight * 0.5f)) + moreGamesHeight + 24.0f;
         moreWorldPos.x = 190;

         more.transform.position = moreWorldPos;
      }
      //Info
      {
         GameObject more = GameObject.Find("※Info");
         Vector3 moreWorldPos = more.transform.position;
         NodeObject node = sceneWork.seatchNodeObject(this.nodeObjectArray, "※Info");
         float moreGamesHeight = node.rectangle[3] * 0.5f;
         // Unlike the other buttons, Info is not tied to dispHeight: y is 150 minus half of
         // rectangle[3], and x is 260.
         moreWorldPos.y = (-moreGamesHeight) + 150;
         moreWorldPos.x = 260;

         more.transform.position = moreWorldPos;
      }

      //webview
      {
         GameObject more = GameObject.Find("※ウェブビューバナー");
         Vector3 moreWorldPos = more.transform.position;
         NodeObject node = sceneWork.seatchNodeObject(this.nodeObjectArray, "※ウェブビューバナー");
         float moreGamesHeight = node.rectangle[3] * 0.5f;
         // The banner's bottom edge sits flush with the screen bottom, and its x is left as laid
         // out.
         moreWorldPos.y = (-(dispHeight * 0.5f)) + moreGamesHeight;

         more.transform.position = moreWorldPos;
      }
      

      //---------- タッチ  ----------------------
      GameObject.Find("・タッチ").GetComponent<Renderer>().enabled = false;

      //--- ユーザー登録処理 ---
      if( CreateUserService.ReadUserId().CompareTo( string.Empty ) == 0 ) {
         CreateUserService createUserServie = new CreateUserService();
         createUserServie.StartCreateUserBgs( this, (res) => {}, (res2) => {} );
      }
   }

   /// <summary>
   /// 更新
   /// </summary>
   private void Update () {
        // Latched, so later frames need not poll the loader; it also gates prvUpdateWaitTouch
        // below.
        if( !m_bIsInfoLoded && m_infoManager.isLoded() ) {
            m_bIsInfoLoded = true;
        }

      AssetBundleManager manager = m_assetBundleManager;
      switch( m_assetloadState ) {
      case ASSET_BUNDLE_DATA_LOAD.LOCAL_LOAD:
         manager.LoadStart();
         // LoadStart is called once, because the state moves to the wait state in the same frame.
         m_assetloadState = ASSET_BUNDLE_DATA_LOAD.LOCAL_LOAD_WAITE;
         break;
      case ASSET_BUNDLE_DATA_LOAD.LOCAL_LOAD_WAITE:
         if( manager.IsEnd() ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.END;
         } else if( manager.IsStorageError() ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.ERROR_STOREGE_FULL;
         }
         // Checked after the two checks above, so a server load overrides END or storage-full set
         // in this same frame and switches to the progress dialog.
         if( manager.IsLoadServer() ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.PROGRESS_VIEW;
         }
         break;
      case ASSET_BUNDLE_DATA_LOAD.PROGRESS_VIEW:
         // showAssetbundleProgressWindow itself sets PROGRESS_VIEW, so this assignment to
         // PROGRESS_VIEW_WAIT must come after the call.
         showAssetbundleProgressWindow();
         m_assetloadState = ASSET_BUNDLE_DATA_LOAD.PROGRESS_VIEW_WAIT;
         break;
      case ASSET_BUNDLE_DATA_LOAD.PROGRESS_VIEW_WAIT:
         if( manager.IsEnd() ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.END;
         } else if( manager.IsWaitRetry() ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.ERROR;
         } else if( manager.IsStorageError() ) {
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.ERROR_STOREGE_FULL;
         }
         //テキスト変更
         string msg = string.Empty;
         if( manager.IsLoadServer() ) {
            msg = ( "\n" + TextUtil.getTargetString( "comm.NowDownloading" ) + "\n\n\n" + TextUtil.getTargetString( "comm.DownloadCaution" ) );
         } else {
            msg = ( "\n\n\n\n" + TextUtil.getTargetString( "comm.NowLoading" ) );
         }
         this.GetComponent<Scene_mode_base>().manualChangeText( msg );
         this.GetComponent<Scene_mode_base>().SetProgressRate( manager.GetProgress() );
         break;
      case ASSET_BUNDLE_DATA_LOAD.ERROR:
         // Closes the progress dialog if it is open; SHOW_ERROR_DIALOG then waits until it is gone
         // before opening the retry dialog.
         if( this.GetComponent<Scene_mode_base>().Dialog_active() ) {
            this.GetComponent<Scene_mode_base>().manualClickYes();
         }
         m_assetloadState = ASSET_BUNDLE_DATA_LOAD.SHOW_ERROR_DIALOG;
         break;
      case ASSET_BUNDLE_DATA_LOAD.SHOW_ERROR_DIALOG:
         if( !this.GetComponent<Scene_mode_base>().Dialog_active() ) {
            // The error dialog opens only after any earlier dialog has closed, because only one
            // dialog can be active here.
            this.GetComponent<Scene_mode_base>().seqDialogProcess( 1,
                                                                      2,
                                                                      -1,
                                                                      -1,
                                                                      TextUtil.getTargetString( "comm.RetryDownload" ),
                                                                      0 );
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.WAITE_ERROR_DIALOG;
         }
         break;
      case ASSET_BUNDLE_DATA_LOAD.ERROR_STOREGE_FULL:
         // Same close-then-show sequence as ERROR, but with the storage message; both paths end in
         // WAITE_ERROR_DIALOG and a retry.
         if( this.GetComponent<Scene_mode_base>().Dialog_active() ) {
            this.GetComponent<Scene_mode_base>().manualClickYes();
         }
         m_assetloadState = ASSET_BUNDLE_DATA_LOAD.SHOW_ERROR_STOREGE_FULL_DIALOG;
         break;
      case ASSET_BUNDLE_DATA_LOAD.SHOW_ERROR_STOREGE_FULL_DIALOG:
         if( !this.GetComponent<Scene_mode_base>().Dialog_active() ) {
            this.GetComponent<Scene_mode_base>().seqDialogProcess( 1,
                                                                      2,
                                                                      -1,
                                                                      -1,
                                                                      TextUtil.getTargetString( "title.StorageError" ),
                                                                      0 );
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.WAITE_ERROR_DIALOG;
         }
         break;
      case ASSET_BUNDLE_DATA_LOAD.WAITE_ERROR_DIALOG:
         // When the user has closed the error dialog, the progress dialog is reopened, the retry
         // is started and the state goes back to polling.
         if( !this.GetComponent<Scene_mode_base>().Dialog_active() ) {
            string dialogMsg =( "\n" +
                                TextUtil.getTargetString( "comm.NowDownloading" ) + 
                                "\n\n\n" +
                                TextUtil.getTargetString( "comm.DownloadCaution" ) );
            this.GetComponent<Scene_mode_base>().seqDialogProcess(Scene_mode_base.DIALOG4P_YESNO_PROGRESS,
                                                                     10,
                                                                     -1,
                                                                     -1,
                                                                     dialogMsg,
                                                                     0 );
            manager.StartRetry();
            m_assetloadState = ASSET_BUNDLE_DATA_LOAD.PROGRESS_VIEW_WAIT;
         }
         break;
      case ASSET_BUNDLE_DATA_LOAD.END:
         m_bLoadedAssetBundle = true;
         m_assetloadState = ASSET_BUNDLE_DATA_LOAD.NONE;
         break;
      }

      // Runs once, after the effect wait has passed and both bundles and info are ready; any
      // progress dialog still open is closed first.
      if( !m_bShowCm && this.effect.checkWaitWithSecond() && m_bLoadedAssetBundle && m_bIsInfoLoded ) {
         m_bShowCm = true;
         if( this.GetComponent<Scene_mode_base>().Dialog_active() ) {
            this.GetComponent<Scene_mode_base>().manualClickYes();
         }

         InfoDataLoder.StructInfo loadedInfo = m_infoManager.getLodedInfoData();
         if( loadedInfo != null ) {
                // A new info key opens the web view automatically; a key seen before shows the
                // touch prompt instead.
                if( isFirstInfoData( loadedInfo.key, loadedInfo.url ) ) {
                    onInfoButton();
                } else {
                    showTouchToStart();
                }

                string saveInfoUrl = InfoDataIO.getWebviewInfoPath();
                // If no info path was saved, the Info button is hidden.
                if( saveInfoUrl.CompareTo( string.Empty ) == 0 ) {
                    GameObject.Find("・Info:有効").SetActive( false );
                }
         } else {
             // Without info data the Info button is hidden and the prompt is shown straight away.
             GameObject.Find("・Info:有効").SetActive( false );
                showTouchToStart();
                
         }
      }

      //フェードインが終わったら
      switch( this.GetComponent<Scene_mode_base>().seqFadeIn( false ) ) {
      case Scene_mode_base.SEQ_FADE_STATE_END:
         m_bEndFadeIn = true;
         break;
      }

      // Input is enabled only after the fade-in has finished and the start block above has run, so
      // the user cannot tap while loading is still going on; the debug dialog walk keeps it off.
      if( m_bEndFadeIn && m_bShowCm && !this.isDebugDialogStart ) {
        // ここから入力を有効
            this.GetComponent<Scene_title_MouseClick>().MouseClickOn = true;
      }

      //次に画面切り替え用フェードアウトが終わったら
      switch( this.GetComponent<Scene_mode_base>().seqFadeOut( false ) ) {
      case Scene_mode_base.SEQ_FADE_STATE_END:
         this.GetComponent<Scene_title_MouseClick>().NextFlg = true;
         this.effect = null;
         break;
      }

      // While a fade-out runs, button and Escape handling are skipped so nothing reacts during the
      // transition.
      if( this.GetComponent<Scene_mode_base>().IsExecFadeOut() ) {
         return;
      }

      if( m_bIsInfoLoded ) {
            prvUpdateWaitTouch();
      }

      if( Debug.isDebugBuild ) {
         prvUpdateDebug();
      }
   }

   /// <summary>
   /// Pending button action; the on* handlers set it and prvUpdateWaitTouch carries it out once the
   /// effect wait has passed.
   /// </summary>
   private enum BUTTON_STATE
   {
      NONE,
      WEBVIEW_INFO,
      WEBVIEW_BACK,
      WEBVIEW_CLOSE,
      MORE_GAMES,
      REVIRE,
   }
   private BUTTON_STATE m_buttonState = BUTTON_STATE.NONE;
   /// <summary>
   /// NONE only watches Escape for the quit dialog; every other state delegates to its update
   /// method and keeps whatever state that method returns.
   /// </summary>
   private void prvUpdateWaitTouch() {
        switch( m_buttonState ) {
        case BUTTON_STATE.NONE:
                if(!m_bShowCm) {
                    break;
                }

                if( this.GetComponent< Scene_mode_base >().Dialog_active() ) {
                    break;
                }
                if(  Input.GetKey(KeyCode.Escape) ) {
                    // Needs a release since the last press (backKeyRepeat false) and no quit
                    // dialog already open; buttons stay disabled until eventSelect handles a "no".
                    if( !backKeyRepeat && !m_bOpenDialogAplicationEnd ) {
                        string dialogMsg = TextUtil.getTargetString( "title.アプリ終了" );
                        this.GetComponent<Scene_mode_base>().seqDialogProcess((int)Scene_mode_base.Select_num.YESNO, 0, DIALOG_EVENT_NUM_APLICATION_END, Scene_mode_base.TITLE_SECENE_NUM, dialogMsg);
                        backKeyRepeat = true;
                        m_bOpenDialogAplicationEnd = true;
                        this.GetComponent<Scene_title_MouseClick>().setUseButton( false );
                    }
                } else {
                    backKeyRepeat = false;			//離したら
                }
            break;
        case BUTTON_STATE.WEBVIEW_INFO:
        case BUTTON_STATE.WEBVIEW_BACK: 
        case BUTTON_STATE.WEBVIEW_CLOSE: 
                m_buttonState = webviewUpdate();
            break;
        case BUTTON_STATE.MORE_GAMES:
                m_buttonState = moregamesUpdate();
            break;
        case BUTTON_STATE.REVIRE:
                m_buttonState = reviewUpdate();
            break;
        }
    }

    // webview動作
    private BUTTON_STATE webviewUpdate() {
        // Unchanged unless a branch below decides otherwise, so the caller keeps the current state
        // while the wait is pending.
        BUTTON_STATE state = m_buttonState;
        switch( m_buttonState ) {
        case BUTTON_STATE.WEBVIEW_INFO:
            // Infoを押した時の処理
            if( effect.checkWaitWithSecond() && !m_isShowWebView ) {
                bool bShow = showWebView();
                this.GetComponent< Scene_title_MouseClick >().setUseButton( true );
                if( !bShow ) {
                    state = BUTTON_STATE.NONE;
                }
                showTouchToStart();
            }

            // While the view is open, a fresh Escape press closes it and returns to NONE;
            // backKeyRepeat is set first so the same press is not read again on the next frame.
            if( m_isShowWebView ) {
                if(  Input.GetKey(KeyCode.Escape))
                {
                    //backkeyリピートしていなかったら
                    if( !backKeyRepeat )
                    {
                        if( WebViewManager.isExistInstance() ) {
                            hideWebView();
                            state = BUTTON_STATE.NONE;
                        }

                        backKeyRepeat = true;			//すぐに処理しないように
                        return state;
                    }
                }
                else
                {
                    backKeyRepeat = false;			//離したら
                }
            }
            break;
        case BUTTON_STATE.WEBVIEW_CLOSE:
            if( effect.checkWaitWithSecond() ) {
                GameObject.Find("・Close:有効").GetComponent<Renderer>().enabled = true;
                GameObject.Find("・Close:選択").GetComponent<Renderer>().enabled = false;
                this.GetComponent< Scene_title_MouseClick >().setUseButton( true );
                
                hideWebView();
                state = BUTTON_STATE.NONE;
            }
            break;
        case BUTTON_STATE.WEBVIEW_BACK:
            // Navigates back in the web view and returns to WEBVIEW_INFO. m_isShowWebView is still
            // true, so that state does not reopen the view and only watches Escape.
            if( effect.checkWaitWithSecond() ) {
                    GameObject.Find("・Back:有効").GetComponent<Renderer>().enabled = true;
                    GameObject.Find("・Back:選択").GetComponent<Renderer>().enabled = false;
                    this.GetComponent<Scene_title_MouseClick>().setUseButton( true );
                    WebViewManager.Instance.back();
                    state = BUTTON_STATE.WEBVIEW_INFO;
            }
            break;
        }

        return state;
    }
     
    // googleplayストア移動
    private BUTTON_STATE moregamesUpdate() {
        // After the wait, opens the store search page, restores the More Games button and
        // re-enables buttons; until then the state stays MORE_GAMES.
        if( effect.checkWaitWithSecond() ) {
            opneUrl( "https://play.google.com/store/search?q=examplegames&c=apps" );
            this.GetComponent<Scene_title_MouseClick>().resetMoreGamesEnabled();
            this.GetComponent<Scene_title_MouseClick>().setUseButton( true );
            return BUTTON_STATE.NONE;
        }
        return BUTTON_STATE.MORE_GAMES;
    }

    private BUTTON_STATE reviewUpdate() {
        // Same pattern as moregamesUpdate, but for the app's store review page.
        if( effect.checkWaitWithSecond() ) {
            opneUrl( "https://play.google.com/store/apps/details?id=com.example.MushroomSHD" );
            this.GetComponent<Scene_title_MouseClick>().resetReviewEnabled();
            this.GetComponent<Scene_title_MouseClick>().setUseButton( true );
            return BUTTON_STATE.NONE;
        }
        return BUTTON_STATE.REVIRE;
    }

    //最近の情報だった場合はtrueをかえす
    private bool isFirstInfoData( string key, string url ) {
        // True when the key differs from the saved one. Key and url are saved either way, so a
        // second call with the same key returns false.
        bool bIsRecentData = false;
        if( key.CompareTo( InfoDataIO.getWebviewInfoKey() ) != 0 ) {
            bIsRecentData = true;
        }
        InfoDataIO.saveInfoKey( key );
        InfoDataIO.saveInfoPath( url );

        return bIsRecentData;
    }

    //インフォメーションを開いた
    private bool showWebView() {
        // Uses the saved path instead of a passed-in url, so isFirstInfoData must have stored it
        // first.
        string url = InfoDataIO.getWebviewInfoPath();
        if( url == string.Empty && 1 >= url.Length ) {
            return false;
        }

        WebUrlData webURLData = new WebUrlData();
        webURLData.url = url;
        webURLData.size = new int[] { 0, 0, 0, 0 };
        webURLData.webPageName = string.Empty;
        // Colliders are removed while the view is up; hideWebView restores them with
        // setColiderToActiveButton.
        this.GetComponent< Scene_title_MouseClick >().removeAllColider();
        WebViewManager.Instance.init( this.transform, webURLData );
        WebViewManager.Instance.start();
        m_isShowWebView = true;
        return true;
    }

    /// <summary>
    /// Reverses showWebView: ends the view, clears m_isShowWebView, sets the Info button back to
    /// its enabled look and restores colliders.
    /// </summary>
    private void hideWebView() {
        WebViewManager.Instance.end();
        m_isShowWebView = false;
        GameObject.Find("・Info:選択").GetComponent<Renderer>().enabled = false;
        GameObject.Find("・Info:有効").GetComponent<Renderer>().enabled = true;
        this.GetComponent<Scene_title_MouseClick>().setColiderToActiveButton();
        this.GetComponent<Scene_title_MouseClick>().hideWebViewButton();
    }

    /// <summary>
    /// ダイアログ戻り値
    /// </summary>
    public void eventSelect( int eventNum, bool returnFlg) {
        // Called with the event number given to seqDialogProcess and the user's answer.
        switch( eventNum )
        {
            case DIALOG_EVENT_NUM_APLICATION_END:
                if( returnFlg ) {
                    // Game data is read and saved before the ad objects are removed and the app
                    // quits.
                    DataSave dataSave = new DataSave();
                    dataSave.readGameData();
                    dataSave.save();//バックアップ#ネットワーク環境
                    dataSave = null;
                    
                    AbMobManager.getInstance().deleteAdmob();
                    Application.Quit();
                } else {
                    m_bOpenDialogAplicationEnd = false;
                    this.GetComponent<Scene_title_MouseClick>().setUseButton( true );
                }
                break;
            case DIALOG_EVENT_NUM_WWW_DATA_ERROR:
                if( returnFlg )
                {
                    // Reopens the progress dialog; that call also sets the load state to
                    // PROGRESS_VIEW.
                    showAssetbundleProgressWindow();
                }
                break;
            default:
                break;
        }
    }

    #region 外部窓呼び出し
    public void onInfoButton() {
        if( SystemInfo.operatingSystem.Contains( "Windows" ) ) {
        }
        // Each handler follows the same order: disable buttons, push a 0.1f wait, then set the
        // state for prvUpdateWaitTouch.
        this.GetComponent<Scene_title_MouseClick>().setUseButton( false );
        this.effect.pushWaitWithSecond(0.1f);
        m_buttonState = BUTTON_STATE.WEBVIEW_INFO;
    }
    public void onClose() {
        this.GetComponent<Scene_title_MouseClick>().setUseButton( false );
        this.effect.pushWaitWithSecond(0.1f);
        m_buttonState = BUTTON_STATE.WEBVIEW_CLOSE;
    }
    public void onBack() {
        this.GetComponent<Scene_title_MouseClick>().setUseButton( false );
        this.effect.pushWaitWithSecond(0.1f);
        m_buttonState = BUTTON_STATE.WEBVIEW_BACK;
    }
    
    public void onMoreGames() {
        this.GetComponent<Scene_title_MouseClick>().setUseButton( false );
        this.effect.pushWaitWithSecond(0.1f);
        m_buttonState = BUTTON_STATE.MORE_GAMES;
    }
    
    public void onReview()
    {
        this.GetComponent<Scene_title_MouseClick>().setUseButton( false );
        this.effect.pushWaitWithSecond(0.1f);
        m_buttonState = BUTTON_STATE.REVIRE;
    }

    /// <summary>
    /// URLを開く
    /// </summary>
    private void opneUrl( string url ) {
        Application.OpenURL( url );
    }
    #endregion

    private void showAssetbundleProgressWindow() {
        // Sets PROGRESS_VIEW after opening the dialog; a caller in Update must assign any later
        // state after this returns.
        string dialogMsg = ( "\n\n\n\n" + TextUtil.getTargetString( "comm.NowLoading" ) );
        this.GetComponent<Scene_mode_base>().seqDialogProcess(Scene_mode_base.DIALOG4P_YESNO_PROGRESS,
                                                                 10,
                                                                 -1,
                                                                 -1,
                                                                 dialogMsg,
                                                                 0 );
        m_assetloadState = ASSET_BUNDLE_DATA_LOAD.PROGRESS_VIEW;
    }

    private void showTouchToStart() {
        // Does nothing if the prompt is already visible, so the several callers can call it
        // freely. Otherwise it restarts the blink motion and shows the prompt at alpha 0.
        if( !GameObject.Find( "・タッチ" ).GetComponent<Renderer>().enabled ) {
            this.sceneWork.setMotionTimer( this.mm );
            GameObject.Find( "・タッチ" ).GetComponent<Renderer>().enabled = true;
            GameObject.Find( "・タッチ" ).GetComponent<Renderer>().material.color = new Color( 1f, 1f, 1f, 0f );
        }
    }

    #region debug
    private int debugDSCount;
    private int debugDSTableIndex;
    private static string[] stDebugDSTable = null;
    private float debugProgress;

    /// <summary>
    /// Steps through stDebugDSTable one dialog at a time while isDebugDialogStart is set: 0 starts,
    /// 10 checks for the end of the table, 11 opens a dialog, 20 fills a progress bar, 30 waits for
    /// the close, and 100 restores input.
    /// </summary>
    private void prvUpdateDebug() {
        if( !this.isDebugDialogStart )
        {
            return;
        }

        //存在するダイアログ一覧
        if( stDebugDSTable == null ) {
            // Static and built on first use, so the table is allocated once per process.
            stDebugDSTable = new string[] {
                        "mode00.後で読む",

                        "mode00.再度読む",
                        "mode01.後で読む",
                        "mode01.再度読む",
                        "mode02.後で読む",
                        "mode02.再度読む",
                        "title.アプリ終了",
                        "mode03.通信エラー",
                        "mode03.保存データは１時間",
                        "mode03.保存注意１",
                        "mode03.保存注意２",
                        "mode03.保存データ作成完了",
                        "mode03.保存失敗",
                        "mode03.復元成功",
                        "mode03.復元上書注意",
                        "mode03.復元入力エラー",
                        "mode03.復元不要",
                        "mode03.復元失敗",
                        "mode03.データ確認中",
                        "mode03.復元中",
                        "mode03.送信中",
                        "mode03.ＢＧＳ",
                        "mode03.ＢＧＳ現在のＩＤとＰＷ",
                        "comm.RetryDownload",
                        "comm.DestroyDownloadData",
                        "mode01.壁紙エラーAnd",
                        "mode01.壁紙エラーios",
                        "title.StorageError"
                    };
        };

        switch( debugDSCount )
        {
        case 0:
            // Input stays off for the whole walk and is turned back on only in step 100.
            this.GetComponent<Scene_title_MouseClick>().MouseClickOn = false;
            debugDSTableIndex = 0;
            debugDSCount = 10;
            break;
        case 10://テーブルの最後なら
            if( debugDSTableIndex >= stDebugDSTable.Length )
            {
                debugDSCount = 100;
            }
            else
            {
                debugDSCount++;
            }
            break;
        case 11:
            string key = stDebugDSTable[ debugDSTableIndex ];

            const int DIALOG_TYPE_BACK = 1;
            const int DIALOG_TYPE_PROGRESS = 10;
            const int DIALOG_SIZE_LARGE = 2;
            string dialogMsg = null;
            int dialogSize = DIALOG_SIZE_LARGE;
            int dialogType = DIALOG_TYPE_BACK;
            if( "mode03.保存データ作成完了" == key ||
            "mode03.ＢＧＳ現在のＩＤとＰＷ" == key ) {
                // These two messages take format arguments, so six fixed sample values are filled
                // in.
                dialogMsg = string.Format( TextUtil.getTargetString( key ), "123", "456", "789", "asAf", "qNer", "zUOv" );
            } else if( "mode03.データ確認中" == key ||
                    "mode03.復元中" == key ||
                    "mode03.送信中" == key ||
                    "comm.NowDownloading" == key ||
                    "comm.DownloadCaution" == key)
            {
                dialogMsg = TextUtil.getTargetString( key );
                // Progress-style messages use the progress dialog and go through step 20, which
                // fills the bar and closes the dialog itself.
                dialogSize = Scene_mode_base.DIALOG4P_YESNO_PROGRESS;
                dialogType = DIALOG_TYPE_PROGRESS;
            } else {
                dialogMsg = TextUtil.getTargetString( key );
            }
            this.GetComponent<Scene_mode_base>().seqDialogProcess(	dialogSize,//ダイアログの大きさ
                                                        dialogType,//ダイアログの種類
                                                        -1,//イベント番号
                                                        -1,//シーン番号
                                                        dialogMsg);
            if( DIALOG_TYPE_PROGRESS == dialogType )
            {
                debugProgress = 0f;
                debugDSCount = 20;
            }
            else
            {
                debugDSCount = 30;
            }
            break;
        case 20:
            // Adds 0.01 per frame, so the bar fills and the dialog is closed after about a hundred
            // frames.
            debugProgress += 0.01f;
            if( 1f < debugProgress )
            {
                debugProgress = 1f;
                this.GetComponent<Scene_mode_base>().manualClickYes();
                debugDSCount = 30;
            }
            this.GetComponent<Scene_mode_base>().SetProgressRate( debugProgress );
            break;
        case 30:
            // Moves to the next key only after the dialog has closed, so dialogs never overlap.
            if( !this.GetComponent<Scene_mode_base>().Dialog_active() )
            {
                debugDSTableIndex++;
                debugDSCount = 10;
            }
            break;
        case 100:
            this.GetComponent<Scene_title_MouseClick>().MouseClickOn = true;
            debugDSTableIndex = 0;
            debugDSCount = 0;
            debugProgress = 0f;
            // Clearing the flag makes prvUpdateDebug return at once, and step 0 runs again the
            // next time a walk starts.
            this.isDebugDialogStart = false;
            break;
        }
    }
    #endregion
}
