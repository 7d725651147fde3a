/*
 * Runs a menu scene with four menus (main, tutorial, backup, link) that slide in and out through
 * named motions from a layout XML, plus two dialog flows that save data to or restore it from BGS
 * through BgsSaveController and BgsLoadController. Awake builds the sprites, the motions and a
 * hidden text canvas. Update then advances m_RunState once per frame. The public ChangeTo*,
 * OpenURL, SaveToBGS and RestoreFromBGS methods only rewrite state fields, and the next Update
 * acts on them. Save, restore and URL opening store the state they were entered from in
 * m_RetRunState and return to it when they end.
 */
using System;
using System.Collections;
using System.Xml;
using UnityEngine;

public class Scene_mode03 : MonoBehaviour{
	/// <summary>
	/// Keys under which Awake registers the in and out motions with m_MotionPlayer; the Play and
	/// IsPlaying calls made from Update use the same keys.
	/// </summary>
	private const string MK_IN_MAIN_MENU = "InMainMenu";
	private const string MK_OUT_MAIN_MENU = "OutMainMenu";
	private const string MK_IN_TUTORIAL_MENU = "InTutorialMenu";
	private const string MK_OUT_TUTORIAL_MENU = "OutTutorialMenu";
	private const string MK_IN_BACKUP_MENU = "InBackupMenu";
	private const string MK_OUT_BACKUP_MENU = "OutBackupMenu";
	private const string MK_IN_LINK_MENU = "InLinkMenu";
	private const string MK_OUT_LINK_MENU = "OutLinkMenu";

    /// <summary>
    /// Filled by splitLayoutModel in Awake with the sprites of the layout file, then read by
    /// createGameObjectAuto starting at keyOne.
    /// </summary>
    public Hashtable spriteHt;
    /// <summary>
    /// Name of the top layout level that createGameObjectAuto builds from; it is set in Awake.
    /// </summary>
    string keyOne = string.Empty;

    private SceneWorkUtil sceneWork = null;

	private GameData gameData;

	private MotionPlayer m_MotionPlayer = null;
	
	/// <summary>
	/// Current step of the per-frame state machine. It starts idle on the main menu, so the main
	/// menu's buttons work right after the fade-in without its in-motion being played first.
	/// </summary>
	private ENUM_RUN_STATE m_RunState = ENUM_RUN_STATE.RS_IDLE_MAIN_MENU;
	/// <summary>
	/// Target chosen by the last ChangeTo*Menu call; read only when an out-motion has ended, to
	/// pick which menu comes in next.
	/// </summary>
	private ENUM_NEXT_MENU m_NextMenu = ENUM_NEXT_MENU.NM_MAIN;
	private bool m_bEndFadeIn = false;

	private EffectUtil m_EffectUtil = null;
	/// <summary>
	/// Set together with a 0.1 second wait pushed on m_EffectUtil; while checkWaitWithSecond
	/// reports false, Update skips its state switch.
	/// </summary>
	private bool m_bWaitSecond = false;

	private string m_LinkURL = null;
	/// <summary>
	/// State to resume after a URL is opened or a save or restore flow ends; copied from m_RunState
	/// when the flow starts.
	/// </summary>
	private ENUM_RUN_STATE m_RetRunState = ENUM_RUN_STATE.RS_IDLE_MAIN_MENU;

	/// <summary>
	/// Sub-state of the save flow; SaveToBGS resets it to BSS_MSG_INFO_1 each time.
	/// </summary>
	private ENUM_BGS_SAVE_STATE m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_1;
	/// <summary>
	/// Last status polled from BgsSaveController.getState; its uidAndPasseord is later shown on the
	/// canvas, in the result dialog and in the mail draft.
	/// </summary>
	private BgsSaveController.StrucBgsSaveData m_BGSSaveResult = null;

	private ENUM_BGS_RESTORE_STATE m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_RESTORE_PRECHECK;
	private BgsLoadController.StructBgsLoadData m_BGSLoadResult = null;

	/// <summary>
	/// Makes sure the progress dialog text is switched only once when the save reaches SAVEING;
	/// cleared at the start of each save or restore.
	/// </summary>
	private bool m_bBGSSaveLoad_ChangedMsg = false;
	private GameObject m_goBGSCanvas=null;

	/// <summary>
	/// Game objects built from the layout, taken from sceneWork; motion controls and the camera
	/// position adjustment act on them.
	/// </summary>
	public ArrayList nodeObjectArray { get; set; }
	public ArrayList motionItems { get; set; }
	public ArrayList moveMotions { get; set; }
    // Use this for initialization
    void Awake () {
	    GetComponent<MotionTimer>().init();
	    
	    // Fits the orthographic camera to a 640 by 960 design area, aligned to the center of the
	    // screen.
	    RaCameraOrthoUtil.InitParam prm = new RaCameraOrthoUtil.InitParam();
        prm.appWidth = 640;
        prm.appHeight = 960;
        prm.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_MIDDLE;
        RaCameraOrthoUtil.fit( GetComponent<Camera>(), prm);
        
        sceneWork = new SceneWorkUtil();
        nodeObjectArray = new ArrayList();
        moveMotions = new ArrayList();
        spriteHt = null;
        keyOne = string.Empty;

        gameData = GameData.getInstance();
        
        m_EffectUtil = new EffectUtil();
        m_bWaitSecond = false;
        SoundUtil.createComponentAudioSource();

        sceneWork.createBlackMatSprite();//暗転用Spriteとmaterialを用意する
        
        // Passing true starts the fade-in; Update then polls seqFadeIn(false) each frame until it
        // reports the end state.
        GetComponent<Scene_mode_base>().seqFadeIn(true);
        
        //レイアウトファイルから、モーションデータを取得
        ReadProcessXml xmlManager = new ReadProcessXml();
        XmlElement doc = xmlManager.parseXml("layout/layout_mode03");
        //作成した、spriteの保管場所
        spriteHt = new Hashtable();
        //レイアウトファイルのセット
        xmlManager.splitLayoutModel("mode03/",spriteHt,doc);
        //モーションデータの取得
        motionItems = xmlManager.motionItems;
        //１つ目の階層から
        keyOne = "レイアウト";
        //子を生成
        sceneWork.createGameObjectAuto(spriteHt,keyOne,true);
        //記録されたオブジェクトを取得
        nodeObjectArray = sceneWork.nodeObjectArray;
        //子を親に追加する
        sceneWork.appliesHierarchy(nodeObjectArray);
            
        
        //モーションリストの1つ目の要素のモーションを取得する
        foreach (MotionModel motionModel in motionItems) {
            // Each MotionModel from the layout gets its motion control attached to the node
            // objects before MotionPlayer wraps the same list.
            sceneWork.createMotionControlWithSetMotion(motionModel, nodeObjectArray);
        }
        
        // MotionPlayer needs sceneWork and motionItems already built; each Add maps one key to a
        // motion name as it is written in the layout file.
        m_MotionPlayer = new MotionPlayer();
        m_MotionPlayer.Initialize(sceneWork, motionItems);
        
        m_MotionPlayer.Add(MK_IN_MAIN_MENU, "トップメニュー入場");
        m_MotionPlayer.Add(MK_OUT_MAIN_MENU, "トップメニュー退場");
        m_MotionPlayer.Add(MK_IN_TUTORIAL_MENU, "あそびかたメニュー入場");
        m_MotionPlayer.Add(MK_OUT_TUTORIAL_MENU, "あそびかたメニュー退場");
        m_MotionPlayer.Add(MK_IN_BACKUP_MENU, "バックアップメニュー入場");
        m_MotionPlayer.Add(MK_OUT_BACKUP_MENU, "バックアップメニュー退場");
        m_MotionPlayer.Add(MK_IN_LINK_MENU, "リンクメニュー入場");
        m_MotionPlayer.Add(MK_OUT_LINK_MENU, "リンクメニュー退場");

		// The canvas is created hidden at the end of Awake; Update shows it only while a state
		// sets bShowBGSCanvas.
		m_goBGSCanvas = GameObject.Instantiate(Resources.Load("prefabs/Canvas/Canvas")) as GameObject;
		TextUtil.setupTextCanvas(m_goBGSCanvas);
		// Shows the stored ID and password, or an empty text when getBgsUidAndPassword returns
		// null.
		prvUpdateBGSCanvasText(CreateUserService.getBgsUidAndPassword());
		TextUtil.setCanvasTextColor(m_goBGSCanvas, new Color( 1f , 1f , 1f , 1f ));
		m_goBGSCanvas.name = "BGSCanvas";
		m_goBGSCanvas.transform.position = new Vector3(0f,-128f,-80f);
		m_goBGSCanvas.SetActive(false);

        GetComponent<Scene_mode_base>().AdjustPositionSomeObject(GetComponent<Camera>(), nodeObjectArray, false);
    }
	/// <summary>
	/// Releases the motion player and the BGS canvas; the null checks let this run even if Awake
	/// did not get that far.
	/// </summary>
	public void OnDestroy()
	{	
		if(m_MotionPlayer!=null)
		{
			m_MotionPlayer.Destroy();
		}
		if(null!=m_goBGSCanvas)
		{
			GameObject.Destroy(m_goBGSCanvas);
			m_goBGSCanvas=null;
		}
	}


	/// <summary>
	/// On quit the banner is stopped and the game data is saved through DataSave.
	/// </summary>
	private void OnApplicationQuit() {
		AbMobManager.getInstance().stopBannerView();
		DataSave savedata = new DataSave();
		savedata.save();
	}

	/// <summary>
	/// Going to the background stops the banner and saves; coming back shows the banner again only
	/// when the tutorial component reports that it is not active.
	/// </summary>
	private void OnApplicationPause(bool pause) {
		if(pause) {
			AbMobManager.getInstance().stopBannerView();
			Debug.Log("バナー非表示");

			DataSave savedata = new DataSave();
			savedata.save();
		} else {
			if(!GetComponent<seqToTutorial>().tutorial_active()) {
				AbMobManager.getInstance().showBannerView();
				Debug.Log("バナー表示");
			}
		}
	}

	/// <summary>
	/// Formats the six ID and password parts into the canvas text using the format string from
	/// TextUtil; with null input the canvas gets an empty string.
	/// </summary>
	private void prvUpdateBGSCanvasText(StructBgsUidAndPassword i_UidAndPW)
	{
		string sRegist="";

		if(null!=i_UidAndPW)
		{
			string format = TextUtil.getTargetString("mode03.ＢＧＳ現在のＩＤとＰＷ");
			sRegist = string.Format(format, i_UidAndPW.id1 , i_UidAndPW.id2 , i_UidAndPW.id3 , i_UidAndPW.pass1 , i_UidAndPW.pass2 , i_UidAndPW.pass3);
		}
		
		TextUtil.setCanvasText(m_goBGSCanvas, sRegist);
	}

    // Update is called once per frame
    void Update () {
	    // Game time and motions advance every frame, even during fades and waits, before any of
	    // the gates below.
	    gameData.secUpDate(null);
	    m_MotionPlayer.Update();
	    	
		// seqFadeIn(false) returns SEQ_FADE_STATE_END once the fade-in is done. m_bEndFadeIn is
		// never cleared afterwards, so menu handling stays open for the rest of the scene.
		if(Scene_mode_base.SEQ_FADE_STATE_END == GetComponent<Scene_mode_base>().seqFadeIn(false))
		{
			m_bEndFadeIn = true;
		}
		// When the fade-out ends, nextFlg on the click component is raised.
		if(Scene_mode_base.SEQ_FADE_STATE_END == GetComponent<Scene_mode_base>().seqFadeOut(false))
		{
			GetComponent<Scene_mode03_MouseClick>().nextFlg = true;
		}
		
		// No state changes while a fade-out runs; because this return comes before the last two
		// lines, the buttons and the back button keep their previous settings.
		if(GetComponent<Scene_mode_base>().IsExecFadeOut())
		{
			return;
		}
		
		if(!m_bEndFadeIn)
		{
			return;
		}
		
		// Null means stay in the current state; only a non-null result overwrites m_RunState after
		// the switch.
		ENUM_RUN_STATE? nextRunState = null;
		
		// All three flags start false on each frame, so any state that does not set them disables
		// the menu buttons, hides the back button and hides the canvas.
		bool bEnableButton = false;
		bool bShowButtonMenuBack = false;
		bool bShowBGSCanvas = false;
		
		bool bSytemCheck=true;
		// While a pushed wait is still pending, the switch is skipped for this frame; once it has
		// passed, m_bWaitSecond is cleared and the switch runs.
		if((true==m_bWaitSecond)&&
			(false==m_EffectUtil.checkWaitWithSecond()))
		{
			bSytemCheck=false;
		}
		if(bSytemCheck)
		{
			m_bWaitSecond = false;
			
			switch(m_RunState)
			{
				case ENUM_RUN_STATE.RS_IDLE_MAIN_MENU:
				{
					//見えている、メニューにあるボタンを有効にする
					bEnableButton = true;
					break;
				}
				case ENUM_RUN_STATE.RS_IDLE_TUTORIAL_MENU:
				case ENUM_RUN_STATE.RS_IDLE_LINK_MENU:
				{
					//見えている、メニューにあるボタンを有効にする
					bEnableButton = true;
					//戻るボタンを押せるようにする
					bShowButtonMenuBack = true;
					break;
				}
				case ENUM_RUN_STATE.RS_IDLE_BACKUP_MENU:
				{
					//見えている、メニューにあるボタンを有効にする
					bEnableButton = true;
					//戻るボタンを押せるようにする
					bShowButtonMenuBack = true;
					//バックアップやＵＲＬは表示する
					bShowBGSCanvas = true;
					break;
				}
				// Each menu uses four moving states: IN plays the in-motion and goes at once to
				// IN_PLAYING, which waits until the motion stops and then enters IDLE; OUT and
				// OUT_PLAYING do the same with the out-motion and then go to the IN state of
				// m_NextMenu.
				case ENUM_RUN_STATE.RS_IN_MAIN_MENU:
				{
					nextRunState = prvExec_PlayMenuIn(MK_IN_MAIN_MENU, ENUM_RUN_STATE.RS_IN_MAIN_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_MAIN_MENU_PLAYING:
				{
					//アニメーションが終わったらスタート画面（タップで次に進む）画面に戻る
					nextRunState = prvExec_PlayingMenuIn(MK_IN_MAIN_MENU, ENUM_RUN_STATE.RS_IDLE_MAIN_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_MAIN_MENU:
				{
					nextRunState = prvExec_PlayMenuOut(MK_OUT_MAIN_MENU, ENUM_RUN_STATE.RS_OUT_MAIN_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_MAIN_MENU_PLAYING:
				{
					//アニメーションが終わったら入場状態へ
					nextRunState = prvExec_PlayingMenuOut(MK_OUT_MAIN_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_TUTORIAL_MENU:
				{
					nextRunState = prvExec_PlayMenuIn(MK_IN_TUTORIAL_MENU, ENUM_RUN_STATE.RS_IN_TUTORIAL_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_TUTORIAL_MENU_PLAYING:
				{
					//アニメーションが終わったらスタート画面（タップで次に進む）画面に戻る
					nextRunState = prvExec_PlayingMenuIn(MK_IN_TUTORIAL_MENU, ENUM_RUN_STATE.RS_IDLE_TUTORIAL_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_TUTORIAL_MENU:
				{
					nextRunState = prvExec_PlayMenuOut(MK_OUT_TUTORIAL_MENU, ENUM_RUN_STATE.RS_OUT_TUTORIAL_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_TUTORIAL_MENU_PLAYING:
				{
					//アニメーションが終わったら入場状態へ
					nextRunState = prvExec_PlayingMenuOut(MK_OUT_TUTORIAL_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_BACKUP_MENU:
				{
					nextRunState = prvExec_PlayMenuIn(MK_IN_BACKUP_MENU, ENUM_RUN_STATE.RS_IN_BACKUP_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_BACKUP_MENU_PLAYING:
				{
					//アニメーションが終わったらスタート画面（タップで次に進む）画面に戻る
					nextRunState = prvExec_PlayingMenuIn(MK_IN_BACKUP_MENU, ENUM_RUN_STATE.RS_IDLE_BACKUP_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_BACKUP_MENU:
				{
					nextRunState = prvExec_PlayMenuOut(MK_OUT_BACKUP_MENU, ENUM_RUN_STATE.RS_OUT_BACKUP_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_BACKUP_MENU_PLAYING:
				{
					//アニメーションが終わったら入場状態へ
					nextRunState = prvExec_PlayingMenuOut(MK_OUT_BACKUP_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_LINK_MENU:
				{
					nextRunState = prvExec_PlayMenuIn(MK_IN_LINK_MENU, ENUM_RUN_STATE.RS_IN_LINK_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_IN_LINK_MENU_PLAYING:
				{
					//アニメーションが終わったらスタート画面（タップで次に進む）画面に戻る
					nextRunState = prvExec_PlayingMenuIn(MK_IN_LINK_MENU, ENUM_RUN_STATE.RS_IDLE_LINK_MENU);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_LINK_MENU:
				{
					nextRunState = prvExec_PlayMenuOut(MK_OUT_LINK_MENU, ENUM_RUN_STATE.RS_OUT_LINK_MENU_PLAYING);
					break;
				}
				case ENUM_RUN_STATE.RS_OUT_LINK_MENU_PLAYING:
				{
					//アニメーションが終わったら入場状態へ
					nextRunState = prvExec_PlayingMenuOut(MK_OUT_LINK_MENU);
					break;
				}
				// Opens the URL once and returns to m_RetRunState in the same frame.
				case ENUM_RUN_STATE.RS_OPEN_URL:
				{
					bShowButtonMenuBack = true;
					nextRunState = prvExec_OpenURL();
					break;
				}
				// Save and restore keep the canvas visible; they return a state only when their
				// inner flow ends, and null otherwise.
				case ENUM_RUN_STATE.RS_BGS_SAVE:
				{
					bShowBGSCanvas = true;
					nextRunState = prvExec_SaveToBGS();
					break;
				}
				case ENUM_RUN_STATE.RS_BGS_RESTORE:
				{
					bShowBGSCanvas = true;
					nextRunState = prvExec_RestoreFromBGS();
					break;
				}
			}
			// Canvas visibility follows the state only on frames where the switch ran; during a
			// wait it keeps its previous value.
			m_goBGSCanvas.SetActive(bShowBGSCanvas);
		}
		else
		{
			// During a wait the back button stays visible, but bEnableButton is still false, so
			// the menu buttons are off.
			bShowButtonMenuBack = true;
		}
		if(nextRunState != null)
		{
			m_RunState = (ENUM_RUN_STATE)nextRunState;
		}
		// Written on each frame that gets past the fade gates: menu buttons are clickable only in
		// the four idle states.
		GetComponent<Scene_mode03_MouseClick>().GetMenuBackButton().ShowParent(bShowButtonMenuBack);
		GetComponent<Scene_mode03_MouseClick>().mouseClickOn = bEnableButton;//フェード中かメニュー遷移中はfalse
	}
	/// <summary>
	/// Starts the motion and moves on at once; the PLAYING state that follows does the waiting.
	/// </summary>
	private ENUM_RUN_STATE? prvExec_PlayMenuIn(string i_MotionKey, ENUM_RUN_STATE i_EndReturnState)
	{
		m_MotionPlayer.Play(i_MotionKey);
		return i_EndReturnState;
	}
		
	/// <summary>
	/// Returns null while the motion under the key is still playing, so the state holds, and the
	/// given idle state once it has stopped.
	/// </summary>
	private ENUM_RUN_STATE? prvExec_PlayingMenuIn(string i_MotionKey, ENUM_RUN_STATE i_EndReturnState)
	{
		//モーションが終わった
		if(m_MotionPlayer.IsPlaying(i_MotionKey))
		{
			return null;
		}
		return i_EndReturnState;
	}
	
	/// <summary>
	/// Works like prvExec_PlayMenuIn and is used for the out-motions.
	/// </summary>
	private ENUM_RUN_STATE? prvExec_PlayMenuOut(string i_MotionKey, ENUM_RUN_STATE i_EndReturnState)
	{
		m_MotionPlayer.Play(i_MotionKey);
		return i_EndReturnState;
	}
		
	/// <summary>
	/// Once the out-motion has stopped, the click component's buttons are reset and the in-state
	/// for m_NextMenu is returned.
	/// </summary>
	private ENUM_RUN_STATE? prvExec_PlayingMenuOut(string i_MotionKey)
	{
		//モーションが終わった
		if(m_MotionPlayer.IsPlaying(i_MotionKey))
		{
			return null;
		}
		GetComponent<Scene_mode03_MouseClick>().ResetButtonEnabled();
		return prvGetNextMenuState();
	}
	/// <summary>
	/// Returns m_RetRunState, the state OpenURL was called from.
	/// </summary>
	private ENUM_RUN_STATE? prvExec_OpenURL()
	{
		Application.OpenURL(m_LinkURL);
		GetComponent<Scene_mode03_MouseClick>().ResetButtonEnabled();
		return m_RetRunState;
	}
	
	//セーブ開始からデータ結果をチェックするまで
	private ENUM_RUN_STATE? prvExec_SaveToBGS()
	{
		ENUM_RUN_STATE? ret = null;
		Scene_mode_base scModeBase = GetComponent<Scene_mode_base>();
		
		// Defaults for cases that set only a text key: size 2, type 0 and normal mode, passed as
		// they are to seqDialogProcess.
		int iDialogSize = 2;
		int iDialogType = 0;
		Scene_mode_base.dMode enumDialogMode = Scene_mode_base.dMode.dMOdeNormal;
		string strMsgKey = null;
		bool bBtnLinkEnable = false;
		bool bClearCanvas = false;
		
		switch(m_BGSSaveState)
		{
			//１時間云々かんぬんのメッセージ出す
			case ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_1:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.保存データは１時間";
				enumDialogMode = Scene_mode_base.dMode.dModeCloseContinue;
				
				//帰ってきたら次へ遷移
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_1_WAIT;
				break;
			}
			//うまく機能しないことがあるのでお問い合わせへ、みたいなメッセージ出す
			case ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_2:
			{
				iDialogType = 0;
				strMsgKey = "mode03.保存注意１";
				enumDialogMode = Scene_mode_base.dMode.dModeCloseContinue;
				
				//帰ってきたら次へ遷移
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_2_WAIT;
				break;
			}
			//問い合わせを促すメッセージ出す
			case ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_3:
			{
				iDialogType = 0;
				strMsgKey = "mode03.保存注意２";
				
				//帰ってきたら次へ遷移
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_3_WAIT;
				break;
			}
			//電波悪くて送信失敗のメッセージ出す
			case ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SEND:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.通信エラー";
				
				//帰ってきたら次へ遷移
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SEND_WAIT;
				break;
			}
			//保存に失敗したメッセージ 出す
			case ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SAVE:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.保存失敗";
				
				//帰ってきたら次へ遷移
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SAVE_WAIT;
				break;
			}
			//「データチェック中」出力
			//戻ってきたら、DBへアクセス(DBアクセスは消費時間が多いと想定）
			case ENUM_BGS_SAVE_STATE.BSS_MSG_CHECK_DATA:
			{
				// Polled each frame while the progress dialog is up, and its progress drives the
				// bar. CHECK keeps waiting, SAVEING swaps the dialog text once, and any other
				// state except NONE fills the bar, presses Yes on the dialog from code and moves
				// to CHECK_DATA_WAIT. A null result or NONE leaves the state unchanged.
				m_BGSSaveResult = GetComponent<BgsSaveController>().getState();
				if(null != m_BGSSaveResult)
				{
					scModeBase.SetProgressRate(m_BGSSaveResult.processingProgress);
					
					if(BgsSaveController.StrucBgsSaveData.STATE.CHECK == m_BGSSaveResult.state)
					{
						//チェック中は、なにもしない
					}
					else if(BgsSaveController.StrucBgsSaveData.STATE.SAVEING == m_BGSSaveResult.state)
					{
						if(!m_bBGSSaveLoad_ChangedMsg)
						{
							scModeBase.manualChangeText(TextUtil.getTargetString("mode03.送信中"));
							m_bBGSSaveLoad_ChangedMsg = true;
						}
					}
					else if(BgsSaveController.StrucBgsSaveData.STATE.NONE != m_BGSSaveResult.state)
					{
						scModeBase.SetProgressRate(1f);
						scModeBase.manualClickYes();
						
						//調べ終わって帰ってきたら、調べた結果を見る
						m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_CHECK_DATA_WAIT;
					}
				}
				break;
			}
			//DBチェック終了
			case ENUM_BGS_SAVE_STATE.BSS_MSG_CHECK_DATA_WAIT:
			{
				// Waits for the dialog closed by manualClickYes, then maps the save result to the
				// next message.
				prvExec_SaveToBGS_WaitDialogAndCheckSaveResult();
				break;
			}
			//ＢＧＳ保存完了
			//「データ作成中」を出す
			//MSG_CHECK_RESULTに戻ってきたら「データ保存完了」
			case ENUM_BGS_SAVE_STATE.BSS_MSG_RESULT:
			{
				// The new ID and password go to the canvas first; the same values fill the result
				// dialog through bClearCanvas below.
				prvUpdateBGSCanvasText(m_BGSSaveResult.uidAndPasseord);
				
				iDialogType = 3;
				iDialogSize = 3;
				strMsgKey = "mode03.保存データ作成完了";
				bClearCanvas = true;
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_RESULT_WAIT;
				break;
			}
			case ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_1_WAIT:
			case ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_2_WAIT:
			case ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_3_WAIT:
			case ENUM_BGS_SAVE_STATE.BSS_MSG_RESULT_WAIT:
			case ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SEND_WAIT:
			case ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SAVE_WAIT:
			{
				// When CheckSelectedSendMailAndDisableFlag returns true, a mail draft with the
				// current ID and password is opened and the save state does not change in that
				// frame.
				if(scModeBase.CheckSelectedSendMailAndDisableFlag())
				{
					StructBgsUidAndPassword uidAndPW = m_BGSSaveResult.uidAndPasseord;
					
					//アドレス　一旦抹消しとく
					string addressTo = string.Empty;
					//件名
					string title = TextUtil.getTargetString("mode03.ＢＧＳ");
					//本文
					string format = TextUtil.getTargetString("mode03.ＢＧＳ現在のＩＤとＰＷ");
					string body = string.Format(format, uidAndPW.id1 , uidAndPW.id2 , uidAndPW.id3 , uidAndPW.pass1 , uidAndPW.pass2 , uidAndPW.pass3);
					
					// Subject and body are percent-encoded so that spaces, line breaks and
					// non-ASCII text stay intact inside the mailto URL; the recipient is left
					// empty.
					title = System.Uri.EscapeDataString(title);
					body = System.Uri.EscapeDataString(body);
					Application.OpenURL("mailto:" + addressTo + "?subject=" + title + "&body=" + body);
				}
				else
				{
					// DR_NONE while the dialog is still open; after that the state branches on YES
					// or NO.
					ENUM_DIALOG_RESULT dialogResult = prvExec_WaitDialog();
					
					if(ENUM_DIALOG_RESULT.DR_YES == dialogResult)
					{
						//処遇せず攻めの姿勢で行く
						if(ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_1_WAIT == m_BGSSaveState)
						{
							// YES steps INFO_1 to INFO_2 to INFO_3; each message state queues its
							// dialog on the next frame and moves to its own _WAIT.
							m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_2;
						}
						else if(ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_2_WAIT == m_BGSSaveState)
						{
							m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_3;
						}
						else if(ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_3_WAIT == m_BGSSaveState)
						{
							//1時間以内データの場合、削除の確認を取る
							if(BgsSaveController.StrucBgsSaveData.STATE.ERROR_UNDER_HOUR==GetComponent<BgsSaveController>().checkLastSaveState().state)
							{
								// A previous save less than an hour old leads to the save-failed
								// message instead of a new save.
								m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SAVE;
							}
							else
							{
								//データ保存
								iDialogSize = Scene_mode_base.DIALOG4P_YESNO_PROGRESS;//　消えると演出変なので、自分で消す意思表示必要
								// Type 10 with the progress size opens the progress dialog that
								// BSS_MSG_CHECK_DATA later closes with manualClickYes.
								iDialogType = 10;
								strMsgKey = "mode03.データ確認中";
								// saveStart begins the save; its status is then read through
								// getState in BSS_MSG_CHECK_DATA.
								GetComponent<BgsSaveController>().saveStart();
								m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_CHECK_DATA;
							}
						}
						else if(ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SEND_WAIT == m_BGSSaveState)
						{
							// Both error messages close their dialog from code and then wait for
							// the close to finish in BSS_CLOSE_DIALOG_WAIT.
							GetComponent<Scene_mode_base>().seqDialogClose();
							m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_CLOSE_DIALOG_WAIT;
						}
						else if(ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SAVE_WAIT == m_BGSSaveState)
						{
							GetComponent<Scene_mode_base>().seqDialogClose();
							m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_CLOSE_DIALOG_WAIT;
						}
					}
					else if(ENUM_DIALOG_RESULT.DR_NO== dialogResult)
					{
						//メッセージウィンドウを確実に消す
						GetComponent<Scene_mode_base>().seqDialogClose();
						m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_CLOSE_DIALOG_WAIT;
					}
				}
				break;
			}
			// The save flow ends only here: once Dialog_active is false, the buttons are reset and
			// m_RetRunState is returned below.
			case ENUM_BGS_SAVE_STATE.BSS_CLOSE_DIALOG_WAIT:
			{
				//ダイアログ閉じアニメーションが終わったら、次のサセーンへ
				if(!scModeBase.Dialog_active())
				{
					bBtnLinkEnable = true;
				}
				break;
			}
			
		}
		
		// Ending the flow takes priority over a queued message; otherwise a set key opens one
		// dialog, built after the switch so that every case shares the same call.
		if(bBtnLinkEnable)
		{
			GetComponent<Scene_mode03_MouseClick>().ResetButtonEnabled();
			ret = m_RetRunState;	
		}
		else if(strMsgKey != null)
		{
			string strMsg = TextUtil.getTargetString(strMsgKey);
			if(bClearCanvas)
			{
				// The result text takes six arguments: the ID and password parts when a result
				// exists, otherwise 0, 0, 0, "-", "-", "-" so that the format still gets six
				// values.
				if((null !=m_BGSSaveResult) && (null != m_BGSSaveResult.uidAndPasseord))
				{
					StructBgsUidAndPassword uidAndPW = m_BGSSaveResult.uidAndPasseord;
					strMsg = string.Format(strMsg,	uidAndPW.id1 ,
													uidAndPW.id2 ,
													uidAndPW.id3 ,
													uidAndPW.pass1 ,
													uidAndPW.pass2 ,
													uidAndPW.pass3);
				}
				else
				{
					strMsg = string.Format(strMsg, 0 , 0 , 0 , "-" , "-" , "-");
				}
			}
			
			scModeBase.seqDialogProcess(iDialogSize, iDialogType, -1, -1, strMsg, (int)enumDialogMode);
		}
		return ret;
	}
	/*
	 * ダイアログ安全結果確認つき
	 */
	private void prvExec_SaveToBGS_WaitDialogAndCheckSaveResult()
	{
		// Nothing happens until the dialog has closed; either answer then maps the stored save
		// result to the next message state.
		ENUM_DIALOG_RESULT rDialogResult = prvExec_WaitDialog();
		if(ENUM_DIALOG_RESULT.DR_NONE == rDialogResult)
		{
			return;
		}
		
		// Without a stored result ERROR_WWW is assumed, so the send-error message is shown;
		// through default, any state other than ERROR_UNDER_HOUR and END also leads there.
		BgsSaveController.StrucBgsSaveData.STATE resultSaveState = BgsSaveController.StrucBgsSaveData.STATE.ERROR_WWW;
		if(null != m_BGSSaveResult)
		{
			resultSaveState = m_BGSSaveResult.state;
		}
		switch(resultSaveState)
		{
			case BgsSaveController.StrucBgsSaveData.STATE.ERROR_WWW:
			default:
			{
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SEND;
				break;
			}
			//1時間以内データの場合、削除の確認を取る
			case BgsSaveController.StrucBgsSaveData.STATE.ERROR_UNDER_HOUR:
			{
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_ERRMSG_SAVE;
				break;
			}
			case BgsSaveController.StrucBgsSaveData.STATE.END:
			{
				m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_RESULT;
				break;
			}
		}
	}

	/// <summary>
	/// Runs one frame of the restore flow, built like the save flow: message states queue a dialog
	/// and move to _WAIT, and _WAIT states read the answer. The normal path is PRECHECK, INFO_1,
	/// INPUT_ID_PW, RESTORING while BgsLoadController loads, RESTORING_WAIT and END. There is no
	/// close-wait state here, so NO anywhere, or YES on END or an error message, returns
	/// m_RetRunState in the same frame.
	/// </summary>
	private ENUM_RUN_STATE? prvExec_RestoreFromBGS()
	{
		ENUM_RUN_STATE? ret = null;
		Scene_mode_base scModeBase = GetComponent<Scene_mode_base>();
		
		int iDialogSize = 2;
		int iDialogType = 0;
		string strMsgKey = null;
		bool bBtnLinkEnable = false;
		// Set only after a successful restore, where it decides that ChangeMode is called with the
		// title scene number.
		bool bShowButtonMenuBack = false;
		
		switch(m_BGSRestoreState)
		{
			case ENUM_BGS_RESTORE_STATE.BRS_RESTORE_PRECHECK:
			{
				// PRECHECK opens no dialog; it only picks the next state, so the first dialog
				// appears one frame later.
				if(GetComponent<BgsLoadController>().isRestoredBgs())
				{
					m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_IS_RESTORED;
				}
				else
				{
					m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_INFO_1;
				}
				break;
			}
			//受け渡しを上書きします、と言うメッセージ出す
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_INFO_1:
			{
				iDialogType = 0;
				iDialogSize = 3;
				strMsgKey = "mode03.復元上書注意";
				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_INFO_1_WAIT;
				break;
			}
			//入力待ち
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_INPUT_ID_PW:
			{
				// The values entered while this dialog is shown are read from
				// Scene_mode_base.bgsUidAndPwd when the answer is YES.
				iDialogType = 9;
				iDialogSize = 3;
				strMsgKey = "mode03.復元入力待ち";

				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_INPUT_ID_PW_WAIT;
				break;
			}
			//復元不要のメッセージ 出す
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_IS_RESTORED:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.復元不要";
				
				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_IS_RESTORED_WAIT;
				break;
			}
			//電波悪くて送信失敗のメッセージ出す
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_SEND:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.通信エラー";
				
				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_SEND_WAIT;
				break;
			}
			//入力エラー　出す
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_INPUT:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.復元入力エラー";
				
				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_INPUT_WAIT;
				break;
			}
			//データ破損のメッセージ 出す
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_DESTROY:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.復元失敗";
				
				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_DESTROY_WAIT;
				break;
			}
			//復元完了
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_END:
			{
				iDialogType = 2;
				iDialogSize = 3;
				strMsgKey = "mode03.復元成功";
				
				m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_END_WAIT;
				break;
			}
			//データリストア中出力
			//戻ってきたら、DBへアクセス(DBアクセスは消費時間が多いと想定）
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_RESTORING:
			{
				// Same polling as the save flow: NONE and LOADING keep waiting, while any other
				// state fills the bar, closes the progress dialog by manualClickYes and moves on.
				m_BGSLoadResult = GetComponent<BgsLoadController>().getState();
				if(null != m_BGSLoadResult)
				{
					scModeBase.SetProgressRate(m_BGSLoadResult.processingProgress);
					if((BgsLoadController.StructBgsLoadData.STATE.NONE != m_BGSLoadResult.state)&&
						(BgsLoadController.StructBgsLoadData.STATE.LOADING != m_BGSLoadResult.state))
					{
						scModeBase.SetProgressRate(1f);
						scModeBase.manualClickYes();
						//調べ終わって帰ってきたら、調べた結果を見る
						m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_RESTORING_WAIT;
					}
				}
				break;
			}
			//DBチェック終了
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_RESTORING_WAIT:
			{
				// After the dialog has closed, the load result picks the message; a state that is
				// not listed leaves m_BGSRestoreState at RESTORING_WAIT.
				ENUM_DIALOG_RESULT rDialogResult = prvExec_WaitDialog();
				if(ENUM_DIALOG_RESULT.DR_NONE != rDialogResult)
				{
					switch(m_BGSLoadResult.state)
					{
						case BgsLoadController.StructBgsLoadData.STATE.ERROR_WWW:
						{
							m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_SEND;
							break;
						}
						case BgsLoadController.StructBgsLoadData.STATE.ERROR_INPUT_ERROR:
						{
							m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_INPUT;
							break;
						}
						case BgsLoadController.StructBgsLoadData.STATE.ERROR_DATA_CRASH:
						{
							m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_DESTROY;
							break;
						}
						case BgsLoadController.StructBgsLoadData.STATE.END:
						{
							m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_END;
							break;
						}
					}
				}
				break;
			}
			//次へボタンで、入力処理へ、案内用メッセージ待機中
			//案内用メッセージウィンドウが操作不能になったら、ＢＧＳ復元の準備に入る
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_INFO_1_WAIT:
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_INPUT_ID_PW_WAIT:
			case ENUM_BGS_RESTORE_STATE.BRS_MSG_END_WAIT:
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_IS_RESTORED_WAIT:
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_SEND_WAIT:
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_INPUT_WAIT:
			case ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_DESTROY_WAIT:
			{
				ENUM_DIALOG_RESULT rDialogResult = prvExec_WaitDialog();
				if(ENUM_DIALOG_RESULT.DR_YES == rDialogResult)
				{
					// YES on INFO_1 asks for the ID and password; YES on INPUT starts the load
					// with the entered values and opens the progress dialog.
					if(ENUM_BGS_RESTORE_STATE.BRS_MSG_INFO_1_WAIT == m_BGSRestoreState)
					{
						m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_INPUT_ID_PW;
					}
					else if(ENUM_BGS_RESTORE_STATE.BRS_MSG_INPUT_ID_PW_WAIT == m_BGSRestoreState)
					{
						//リストア開始
						GetComponent<BgsLoadController>().loadStart(GetComponent<Scene_mode_base>().bgsUidAndPwd);
						iDialogSize = Scene_mode_base.DIALOG4P_YESNO_PROGRESS;
						iDialogType = 10;
						strMsgKey = "mode03.復元中";
						m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_MSG_RESTORING;
					}
					else if(ENUM_BGS_RESTORE_STATE.BRS_MSG_END_WAIT == m_BGSRestoreState)
					{
						// Only a successful restore also asks the click component for the title
						// scene, in the block below.
						bBtnLinkEnable = true;
						bShowButtonMenuBack = true;
					}
					else if(ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_IS_RESTORED_WAIT == m_BGSRestoreState)
					{
						bBtnLinkEnable = true;
					}
					else if(ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_SEND_WAIT == m_BGSRestoreState)
					{
						bBtnLinkEnable = true;
					}
					else if(ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_INPUT_WAIT == m_BGSRestoreState)
					{
						bBtnLinkEnable = true;
					}
					else if(ENUM_BGS_RESTORE_STATE.BRS_ERRMSG_DESTROY_WAIT == m_BGSRestoreState)
					{
						bBtnLinkEnable = true;
					}
				}
				else if(ENUM_DIALOG_RESULT.DR_NO== rDialogResult)
				{
					// NO in any waiting state ends the restore flow, including at the input step.
					bBtnLinkEnable = true;
				}
				break;
			}
		}
		
		// Every ending resets the buttons and returns m_RetRunState; only a successful restore
		// also calls ChangeMode.
		if(bBtnLinkEnable)
		{
			GetComponent<Scene_mode03_MouseClick>().ResetButtonEnabled();
			if(bShowButtonMenuBack)
			{
				GetComponent<Scene_mode03_MouseClick>().ChangeMode(Scene_mode_base.TITLE_SECENE_NUM);
			}
			ret = m_RetRunState;
		}
		else if(strMsgKey != null)
		{
			string strMsg = TextUtil.getTargetString(strMsgKey);
			// Restore dialogs call seqDialogProcess without the mode argument that the save flow
			// passes.
			scModeBase.seqDialogProcess(iDialogSize, iDialogType, -1, -1, strMsg);
		}
		return ret;
	}
	
	/***
	 * seqDialogProcess
	 * すぐくる場合は無理
	 */
	private ENUM_DIALOG_RESULT prvExec_WaitDialog()
	{
		// Returns DR_NONE while Dialog_active is true; once the dialog is gone, Dialog_GetStatus
		// true gives YES and false gives NO. Callers poll it every frame, so a closed dialog keeps
		// giving the same answer until the state moves on.
		ENUM_DIALOG_RESULT enumResult = ENUM_DIALOG_RESULT.DR_NONE;
		Scene_mode_base scModeBase = GetComponent<Scene_mode_base>();
		if(!scModeBase.Dialog_active())
		{
			if(scModeBase.Dialog_GetStatus())
			{
				enumResult = ENUM_DIALOG_RESULT.DR_YES;
			}
			else
			{
				enumResult = ENUM_DIALOG_RESULT.DR_NO;
			}
		}
		return enumResult;
	}
	/// <summary>
	/// Maps m_NextMenu to the IN state of that menu; since default is covered, it falls back to the
	/// main menu and never returns null.
	/// </summary>
	private ENUM_RUN_STATE? prvGetNextMenuState()
	{
		ENUM_RUN_STATE? ret = null;
		
		switch(m_NextMenu)
		{
			case ENUM_NEXT_MENU.NM_MAIN:
			default:
			{	
				ret = ENUM_RUN_STATE.RS_IN_MAIN_MENU;
				break;
			}
			case ENUM_NEXT_MENU.NM_TUTORIAL:
			{	
				ret = ENUM_RUN_STATE.RS_IN_TUTORIAL_MENU;
				break;
			}
			case ENUM_NEXT_MENU.NM_BACKUP:
			{	
				ret = ENUM_RUN_STATE.RS_IN_BACKUP_MENU;
				break;
			}
			case ENUM_NEXT_MENU.NM_LINK:
			{	
				ret = ENUM_RUN_STATE.RS_IN_LINK_MENU;
				break;
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Each ChangeTo method starts the out-motion of the idle menu through prvGoOutMenu and records
	/// the target; outside an idle state nothing changes. Only this one also pushes a 0.1 second
	/// wait, which holds the state switch for that time.
	/// </summary>
	public void ChangeToMainMenu()
	{
		if(prvGoOutMenu())
		{
			m_EffectUtil.pushWaitWithSecond(0.1f);
			m_bWaitSecond = true;
			m_NextMenu = ENUM_NEXT_MENU.NM_MAIN;
		}
	}
	public void ChangeToTutorialMenu()
	{
		if(prvGoOutMenu())
		{
			m_NextMenu = ENUM_NEXT_MENU.NM_TUTORIAL;
		}
	}
	public void ChangeToBackupMenu()
	{
		if(prvGoOutMenu())
		{
			m_NextMenu = ENUM_NEXT_MENU.NM_BACKUP;
		}
	}
	public void ChangeToLinkMenu()
	{
		if(prvGoOutMenu())
		{
			m_NextMenu = ENUM_NEXT_MENU.NM_LINK;
		}
	}
	
	/// <summary>
	/// Moves an idle menu to its OUT state and returns true; any other state, such as a menu still
	/// moving or a save in progress, returns false and leaves m_RunState alone.
	/// </summary>
	private bool prvGoOutMenu()
	{
		bool bRet = true;
		
		switch(m_RunState)
		{
			case ENUM_RUN_STATE.RS_IDLE_MAIN_MENU:
			{
				m_RunState = ENUM_RUN_STATE.RS_OUT_MAIN_MENU;
				break;
			}
			case ENUM_RUN_STATE.RS_IDLE_TUTORIAL_MENU:
			{
				m_RunState = ENUM_RUN_STATE.RS_OUT_TUTORIAL_MENU;
				break;
			}
			case ENUM_RUN_STATE.RS_IDLE_BACKUP_MENU:
			{
				m_RunState = ENUM_RUN_STATE.RS_OUT_BACKUP_MENU;
				break;
			}
			case ENUM_RUN_STATE.RS_IDLE_LINK_MENU:
			{
				m_RunState = ENUM_RUN_STATE.RS_OUT_LINK_MENU;
				break;
			}
			default:
			{
				bRet = false;
				break;
			}
		}
		return bRet;
	}
	
	/// <summary>
	/// Pushes a 0.1 second wait, stores the URL and the current state, then enters RS_OPEN_URL,
	/// which opens the link once the wait has passed.
	/// </summary>
	public void OpenURL(string i_URL)
	{
		m_EffectUtil.pushWaitWithSecond(0.1f);
		m_bWaitSecond = true;
		
		m_LinkURL = i_URL;
		m_RetRunState = m_RunState;
		
		m_RunState = ENUM_RUN_STATE.RS_OPEN_URL;
	}
	
	/// <summary>
	/// Restarts the save flow at BSS_MSG_INFO_1 after a 0.1 second wait; the current state is kept
	/// in m_RetRunState for the return.
	/// </summary>
	public void SaveToBGS()
	{
		m_EffectUtil.pushWaitWithSecond(0.1f);
		m_bWaitSecond = true;
		m_RetRunState = m_RunState;
		m_BGSSaveState = ENUM_BGS_SAVE_STATE.BSS_MSG_INFO_1;
		m_bBGSSaveLoad_ChangedMsg = false;
		m_RunState = ENUM_RUN_STATE.RS_BGS_SAVE;
	}
	
	/// <summary>
	/// Restarts the restore flow at BRS_RESTORE_PRECHECK after a 0.1 second wait, keeping the
	/// current state in m_RetRunState.
	/// </summary>
	public void RestoreFromBGS()
	{
		m_EffectUtil.pushWaitWithSecond(0.1f);
		m_bWaitSecond = true;
		m_RetRunState = m_RunState;
		m_BGSRestoreState = ENUM_BGS_RESTORE_STATE.BRS_RESTORE_PRECHECK;
		m_bBGSSaveLoad_ChangedMsg = false;
		m_RunState = ENUM_RUN_STATE.RS_BGS_RESTORE;
	}
	/// <summary>
	/// Each menu has five states, in the order IN, IN_PLAYING, IDLE, OUT, OUT_PLAYING; the last
	/// three states run as their own flows.
	/// </summary>
	private enum ENUM_RUN_STATE
	{
		RS_IN_MAIN_MENU = 0,
		RS_IN_MAIN_MENU_PLAYING,
		RS_IDLE_MAIN_MENU,
		RS_OUT_MAIN_MENU,
		RS_OUT_MAIN_MENU_PLAYING,
		
		RS_IN_TUTORIAL_MENU,
		RS_IN_TUTORIAL_MENU_PLAYING,
		RS_IDLE_TUTORIAL_MENU,
		RS_OUT_TUTORIAL_MENU,
		RS_OUT_TUTORIAL_MENU_PLAYING,
		
		RS_IN_BACKUP_MENU,
		RS_IN_BACKUP_MENU_PLAYING,
		RS_IDLE_BACKUP_MENU,
		RS_OUT_BACKUP_MENU,
		RS_OUT_BACKUP_MENU_PLAYING,

		RS_IN_LINK_MENU,
		RS_IN_LINK_MENU_PLAYING,
		RS_IDLE_LINK_MENU,
		RS_OUT_LINK_MENU,
		RS_OUT_LINK_MENU_PLAYING,
		
		RS_OPEN_URL,
		
		RS_BGS_SAVE,
		RS_BGS_RESTORE,
	}
	private enum ENUM_NEXT_MENU
	{
		NM_MAIN = 0,
		NM_TUTORIAL,
		NM_BACKUP,
		NM_LINK,
	}
	/// <summary>
	/// Each message state queues a dialog and moves to its _WAIT partner, which reads the answer.
	/// </summary>
	private enum ENUM_BGS_SAVE_STATE
	{
		BSS_MSG_INFO_1=0,
		BSS_MSG_INFO_1_WAIT,
		BSS_MSG_INFO_2,
		BSS_MSG_INFO_2_WAIT,
		BSS_MSG_INFO_3,
		BSS_MSG_INFO_3_WAIT,
		BSS_MSG_CHECK_DATA,
		BSS_MSG_CHECK_DATA_WAIT,
		BSS_MSG_RESULT,
		BSS_MSG_RESULT_WAIT,
		BSS_CLOSE_DIALOG_WAIT,
		BSS_ERRMSG_SEND,
		BSS_ERRMSG_SEND_WAIT,
		BSS_ERRMSG_SAVE,
		BSS_ERRMSG_SAVE_WAIT,
	}
	/// <summary>
	/// Same pattern as the save states; PRECHECK and the _WAIT states open no dialog themselves.
	/// </summary>
	private enum ENUM_BGS_RESTORE_STATE
	{
		BRS_RESTORE_PRECHECK=0,
		BRS_MSG_INFO_1,
		BRS_MSG_INFO_1_WAIT,
		BRS_MSG_INPUT_ID_PW,
		BRS_MSG_INPUT_ID_PW_WAIT,
		BRS_MSG_RESTORING,
		BRS_MSG_RESTORING_WAIT,
		BRS_MSG_END,
		BRS_MSG_END_WAIT,
		BRS_ERRMSG_IS_RESTORED,
		BRS_ERRMSG_IS_RESTORED_WAIT,
		BRS_ERRMSG_SEND,
		BRS_ERRMSG_SEND_WAIT,
		BRS_ERRMSG_INPUT,
		BRS_ERRMSG_INPUT_WAIT,
		BRS_ERRMSG_DESTROY,
		BRS_ERRMSG_DESTROY_WAIT,
	}
	private enum ENUM_DIALOG_RESULT
	{			
		DR_NONE = 0,		// ダイアログ無し
		DR_YES,				// ダイアログ結果　YES
		DR_NO,				// ダイアログ結果　NO
	}
}
