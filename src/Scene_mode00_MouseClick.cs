/*
 * Handles touch and mouse input for the growing scene. Each frame it raycasts from the main camera
 * into BoxColliders on objects named in fixed tables (nameko, feed buttons, mode tabs) and routes
 * hits to harvesting, food-choice dialogs or a scene change. Update branches on inputMode (0
 * normal, 1 tutorial, 2 notice dialog, 3 food dialog); in modes 1 to 3 a step counter,
 * tutorialMode or DialogMode, advances at most one step per frame while Scene_mode_base dialogs
 * open and close. Whether an object can be clicked is controlled by adding and destroying its
 * BoxCollider, and namekoClick remembers which nameko slots are enabled so bulk on/off can restore
 * them. When the fade-out runs and nextFlg is set, growing and harvested nameko are settled into
 * game data, saved, and the scene named in nextSceneName is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Scene_mode00 がサボるマウスクリック系のスクリプトです
/// </summary>
public class Scene_mode00_MouseClick : MonoBehaviour {
// シーンの次のシーンのナンバーまたはタイプ
		public int nextSceneNum { get; set; } 

		// シーンナンバー栽培
		const int SCENE_MODE00_NUM = 0;

		// シーンナンバーお店
		const int SCENE_MODE01_NUM = 1;

		// シーンナンバー図鑑
		const int SCENE_MODE02_NUM = 2;

		// シーンナンバー解説
		const int SCENE_MODE03_NUM = 3;

		// nodeObject
		NodeObject nodeObject = null;

		// nodeObjectArray
		ArrayList nodeObjectArray = null;

		// 変更ハンドラ
		MouseClick_MenuChange m_change = null;

		// マウス範囲
		public int rayRange  { get; set; }

		// マウスクリックの抑制
		public bool mouseClickOn { get; set; }

		// MFSTの状態: Mouse Flag State
		public bool nextFlg { get; set; } 

		// MFSTの状態: Mouse Flag State
		public bool endOn { get; set; } 

		// MFSTの状態: Mouse Flag State
		public bool returnFlg { get; set; } 

		// MFSTの状態:終了時、運動抑制
		public bool inputflag { get; set; } 

		// MFSTの状態:終了時、運動抑制
		public bool drugflag { get; set; }

		// MFSTの状態:
		public bool tutorialClick { get; set; } 

		// MFSTの状態: Mouse Flag State
		public bool backButtonFlg { get; set; }  

		/// <summary>
		/// Set true when the food confirmation dialog opens (DialogMode 0 of inputMode 3) and
		/// cleared again in its final step 99.
		/// </summary>
		public bool feedDialogFlg { get; set; }

		// マウスレイの取得
		RaycastHit hit;

		// 現在のモードセレクト
		string currentModeSelected;

		// 現在のモードスタンド
		string currentModeStands;

		// モード名
		string modeName;

		// ゲームデータ
		GameData gameData;

		// SceneWorkUtil
		SceneWorkUtil sceneWork;

		// なめこのアイテム
		ArrayList namekoItems;

		// bindName
		string bindName;

		// なめこの判定の抑制
		bool[] namekoClick;

		// Event number
		int eventNumber;

		// 浮遊判定（開始）
		float sy;

		// 浮遊判定（幅）
		float dy;

		// 浮遊判定（終了）
		float ty;
	
		// 範囲（最小）
		float minRange;

		// 範囲（最大）
		float maxRange;

		// data save
		private DataSave dataSave;

		// モーションモデル・LIST
		List<MotionModel> moldMotionModel;

		// タイマー
		float timeBuf = 256;

		// 次のシーン
		string nextSceneName = null;

		/// <summary>
		/// Step counter for inputMode 1. Steps 0 to 5 run the first explanation prompt, and steps
		/// 16 to 22 run the point-explanation prompt; 11 and 289 are the steps that open the
		/// tutorial after OK.
		/// </summary>
		int tutorialMode = 0;
		bool Dialog = false;
		/// <summary>
		/// Step counter shared by inputMode 2 and 3. It is reset to 0 by each start method, and 99
		/// is the closing step of the food dialog.
		/// </summary>
		int DialogMode = 0;
		/// <summary>
		/// Chooses which text the notice dialog shows and which follow-up runs when it closes;
		/// startMoldDialog sets moldDialog instead, which leaves this false.
		/// </summary>
		bool newDictDialog = false;
		bool moldDialog = false;

		/// <summary>
		/// Selects the branch in Update. The switch there uses the literals 0 to 3, so these
		/// constants must stay equal to those case labels.
		/// </summary>
		int inputMode = 0;

		readonly int INPUT_MODE_NORMAL = 0;
		readonly int INPUT_MODE_TUTORIAL = 1;
		readonly int INPUT_MODE_DIALOG = 2;
		readonly int INPUT_MODE_FOOD = 3;

		/// <summary>
		/// Feed number 1 to 5 picked on screen, set by startFoodDialog. It picks the dialog text
		/// key and the sprites to swap.
		/// </summary>
		int foodType = 0;

		string display;

		private const int EVENT_ITEM_01      = 0;  // 青なべ
		private const int EVENT_ITEM_02      = 1;  // コウボウカビ
		private const int EVENT_ITEM_03      = 2;  // オオモリカビ
		private const int EVENT_ITEM_04      = 3;  // 鯉ひれなめこ
		private const int EVENT_ITEM_05      = 4;  // 栄養バランス
		private const int EVENT_SICKWOODSICK = 5;  // 腐っている
		private const int EVENT_TUTORIAL_00  = 6;  // チュートリアル


		
		/// <summary>
		/// Object names of the 27 nameko slots. The position of a name in this table is the slot
		/// index used for namekoClick, namekoItems and the special effect list.
		/// </summary>
		private string[] mouseTargetNameko = {
				"※なめこ_01",
				"※なめこ_02",
				"※なめこ_03",
				"※なめこ_04",
				"※なめこ_05",
				"※なめこ_06",
				"※なめこ_07",
				"※なめこ_08",
				"※なめこ_09",
				"※なめこ_10",
				"※なめこ_11",
				"※なめこ_12",
				"※なめこ_13",
				"※なめこ_14",
				"※なめこ_15",
				"※なめこ_16",
				"※なめこ_17",
				"※なめこ_18",
				"※なめこ_19",
				"※なめこ_20",
				"※なめこ_21",
				"※なめこ_22",
				"※なめこ_23",
				"※なめこ_24",
				"※なめこ_25",
				"※なめこ_26",
				"※なめこ_27"
		};
		
		/// <summary>
		/// Entries 0 to 4 are the unselected feed sprites and 5 to 9 the selected ones; a hit on
		/// either sprite of the same feed leads to the same dialog.
		/// </summary>
		private string[] mouseTargetFeed = {
				"・フード_1:有効",
				"・フード_2:有効",
				"・フード_3:有効",
				"・フード_4:有効",
				"・フード_5:有効",
				"・フード_1:選択",
				"・フード_2:選択",
				"・フード_3:選択",
				"・フード_4:選択",
				"・フード_5:選択",
		};
		private string[] mouseTargetMode = {
				"・栽培:有効",
				"・お店:有効",
				"・図鑑:有効",
				"・解説:有効",
		};
		private string[] mouseTargetBack = {
				"・戻る／解説／有効",
		};
		private int[] foodMoney = {
				0,
				120,
				50,
				0,
				30,
				80
		};

		/// <summary>スタート
		/// </summary>
		void Start(){
			// init clears nodeObjectArray, so it must run before the three lines below copy the
			// shared references from Scene_mode00.
			init ();

			// 各ハンドルの取得
			nodeObjectArray = GameObject.Find ("Main Camera").GetComponent<Scene_mode00>().nodeObjectArray;
			// These are the same gameData and namekoItems that Scene_mode00 holds, so harvest
			// changes made here show up there.
			gameData = GameObject.Find ("Main Camera").GetComponent<Scene_mode00>().gameData;
			namekoItems = GameObject.Find ("Main Camera").GetComponent<Scene_mode00>().namekoItems;

			// collider
			setColliderTarget (mouseTargetMode,false);
			// Mode tabs get a collider only if their renderer is visible, while all ten feed
			// objects get one (forced), so both the unselected and the selected sprite of each
			// feed can be clicked.
			setColliderTarget (mouseTargetFeed,true);

			// set flag
			if (gameData.feedType == 0) {
			} else if (gameData.feedType == 1) {
				// Restores the saved feed choice by showing its selected sprite and hiding the
				// unselected one. For example, feedType 3 swaps the pair for フード_3. feedType 0
				// leaves every feed unselected.
				GameObject.Find("・フード_1:選択").GetComponent<Renderer>().enabled = true;
				GameObject.Find("・フード_1:有効").GetComponent<Renderer>().enabled = false;
			}
			else if (gameData.feedType == 2) {
				GameObject.Find("・フード_2:選択").GetComponent<Renderer>().enabled = true;
				GameObject.Find("・フード_2:有効").GetComponent<Renderer>().enabled = false;
			}
			else if (gameData.feedType == 3) {
				GameObject.Find("・フード_3:選択").GetComponent<Renderer>().enabled = true;
				GameObject.Find("・フード_3:有効").GetComponent<Renderer>().enabled = false;
			}
			else if (gameData.feedType == 4) {
				GameObject.Find("・フード_4:選択").GetComponent<Renderer>().enabled = true;
				GameObject.Find("・フード_4:有効").GetComponent<Renderer>().enabled = false;
			}
			else if (gameData.feedType == 5) {
				GameObject.Find("・フード_5:選択").GetComponent<Renderer>().enabled = true;
				GameObject.Find("・フード_5:有効").GetComponent<Renderer>().enabled = false;
			}
		}

		/// <summary>初期化
		/// </summary>
		void init(){
			// 各変数初期化
			nodeObject = null;
			// These are filled in only after init returns, by Start and by the collider helpers.
			nodeObjectArray = null;
			m_change = null;

			// 現在の表示状態の初期化
			currentModeSelected = "・栽培:選択";
			// The growing tab starts as the selected one. MouseClick_MenuChange gets these names
			// when a tab is pressed.
			currentModeStands = "・栽培:有効";

			// 1000 is the normal raycast distance. Dialogs shrink it to 70 and a pending scene
			// change to 10, presumably so only nearer objects can be hit.
			rayRange = 1000;

			// 次のシーンのナンバーを設定
			nextSceneNum = SCENE_MODE00_NUM;

			// MFST
			mouseClickOn = false;
			// Because mouseClickOn starts false, Update ignores normal input until other code sets
			// it true.
			nextFlg = false;
			endOn = false;
			returnFlg = false;

			backButtonFlg = false;
			feedDialogFlg = false;

			// シーンワークユーティル
			sceneWork = new SceneWorkUtil();

			// なめこの初期化
			namekoClick = new bool[27];
				// 初期化
			for (int i = 0;i < 27;i++) {
				// Every nameko slot starts not clickable; namekoClickOn sets a flag and adds the
				// collider together.
				this.namekoClick[i] = false;
			}
			backButtonFlg = false;
		
			// データセーブ
			dataSave = new DataSave();

			// 初期化
			timeBuf = 256;
			// No timeBuf delay applies at scene start, since 256 is already past the 0.5 s gate in
			// Update.
			newDictDialog = false;
			moldDialog = false;

			tutorialClick = false;
			// Input starts in normal mode; the start methods below switch to the other modes.
			inputMode = INPUT_MODE_NORMAL;
		}

// MARK:- 再開時、停止時、ライフサイクル系
		
		/// <summary>
		/// OnBecameInvisible.
		/// </summary>
		void OnBecameInvisible()
		{
		}
		/// <summary>
		/// On resume, timeBuf is set to 0, so Update ignores input for about the next 0.5 s of
		/// frames.
		/// </summary>
		void OnApplicationPause(bool pause)
		{
			if (pause == true) {
	
			} else {
				timeBuf = 0;
			}
		}
// MARK:- マウス動作系
		
		void drugOff(){
			// Ends a press. Clearing inputflag lets the next GetMouseButtonDown be accepted as a
			// new press.
			this.inputflag = false;
			this.drugflag = false;
		}

		// マウスインプット
		void Update () {

		// While the base is fading out, no input is read. Once nextFlg is set, the nameko are
		// settled and the next scene is loaded.
		if (GetComponent<Scene_mode_base> ().IsExecFadeOut ()) {
			if(nextFlg){
				// Growing nameko (mode 0) lose their grow motion and become mode 1. Harvested ones
				// (mode 2) are credited, their born flag is set the first time, their crop count
				// is raised, and they are removed. Mode 1 items are left as they are.
				int namekoCount = namekoItems.Count;
				for(int i = 0; i < namekoCount; i++){
					GameDataNameko item = ((GameDataNameko)namekoItems[i]);
					int num = item.type;
					if (item.mode == 0) {
						item.removeGrowMotion();
						item.mode = 1;
					}
					else if (item.mode == 2) {
						item.removeNamekoHarvest();

						gameData.addMoneySeason_(num,4,item.effect);
						if (gameData.bornFlagAtIndex (num) == 0)
							gameData.setBornFlagAtIndex (num,1);

						gameData.incCropFlagAtIndex (num);

						item.dead(GetComponent<Scene_mode00> ().GetSpecialEffectList ());
					}
				}
				// Saving happens after every item is settled and before the load, so the next
				// scene reads the updated data.
				dataSave.readGameData();
				dataSave.save();

				// nextSceneName was set by the back key or by modeChange.
				Resources.UnloadUnusedAssets();
				Application.LoadLevel(nextSceneName);
			}
		} else {
			// Input is skipped until 0.5 s of frame time has passed since a resume.
			if (timeBuf < 0.5) {
				timeBuf += Time.deltaTime;
				return;
			}

			switch (inputMode) {
			
			// 通常時の処理
			case 0:

				if (!mouseClickOn) {
					return;
				}

				// Androidの戻るボタンを捕獲し、タイトル画面へ移行。
				if (backButtonFlg == false && Input.GetKey (KeyCode.Escape)) {
					backButtonFlg = true;
					nextSceneName = "Scene_titleS";
					rayRange = 10;
					GetComponent<Scene_mode_base> ().seqFadeOut (true);
					return;
				}

				// While a press is held, every frame raycasts again but checks only nameko names,
				// so dragging across several nameko harvests each one. Buttons react only on the
				// first frame of a press.
				if (inputflag == true) {
					drugflag = true;

					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit, rayRange)) {
						targetMatch (hit);
					}

				}

				// On a new press, both nameko and button names are checked once, and inputflag
				// then blocks this branch until the button is released.
				if (Input.GetMouseButtonDown (0)  && !inputflag) {
					Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
					if (Physics.Raycast (ray, out hit, rayRange)) {
						targetMatch (hit);
						targetMatchUP(hit);
					}
					inputflag = true;
				}
				
				if (Input.GetMouseButtonUp (0)  && inputflag == true) {
					drugOff();
				}
				break;

			case 1:
				// チュートリアル
				switch (tutorialMode) {
				// Shows the yes/no prompt to read the explanation and narrows the ray to 70. OK
				// leads to step 11, which opens the tutorial; cancel leads to step 3 with the
				// read-later text.
				case 0:
					display = TextUtil.getTargetString("mode00.解説を読む？");
					GetComponent<Scene_mode_base> ().seqDialogProcess (2, 0, -1, -1, display,1);
					rayRange = 70;
					tutorialMode++;
					break;
				case 1:
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						if(GetComponent<Scene_mode_base> ().Dialog_GetStatus()){ // OK
							GetComponent<Scene_mode_base> ().seqDialogClose ();
							tutorialMode = 11;
						}else{ // キャンセル
							display = TextUtil.getTargetString("mode00.後で読む");
							tutorialMode = 3;
						}
					}
					break;
				case 11:
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						// Opens tutorial page 0 at the camera's current height and stops the
						// banner while it is shown.
						GetComponent<seqToTutorial> ().tutorial_push(0,GameObject.Find("Main Camera").transform.position.y);
						AbMobManager.getInstance().stopBannerView();
						tutorialMode = 2;
					}
					break;
				// After the tutorial closes, the banner returns and the read-again text is
				// prepared for step 3.
				case 2:
					if(!GetComponent<seqToTutorial> ().tutorial_active()){
						AbMobManager.getInstance().showBannerView();
						display = TextUtil.getTargetString("mode00.再度読む");
						tutorialMode++;
					}
					break;
				// Shows the message prepared by step 1 or step 2.
				case 3:
					GetComponent<Scene_mode_base> ().seqDialogProcess(2,2,-1,-1,display);
					tutorialMode ++;
					break;
				// When the message closes, game flag 1 is set to 1 and normal input resumes. The
				// counter moves on to 5, which is matched by no case.
				case 4:
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						gameData.setGameFlagAtIndex(1,1);
						rayRange = 1000;
						backButtonFlg = false;
						inputMode = INPUT_MODE_NORMAL;
						tutorialMode ++;
					}
					break;
			 	// Entry point set by startNewPointFlg. It only narrows the ray and moves to step
			 	// 17 on the next frame.
			 	case 16:
                    tutorialMode++;
                        rayRange = 70;
                    break;
                    
				case 17:
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						display = TextUtil.getTargetString("mode00.ポイント解説を読む？");
						GetComponent<Scene_mode_base> ().seqDialogProcess (2, 0, -1, -1, display,1);
						tutorialMode++;
					}
					break;
				case 18:
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						if(GetComponent<Scene_mode_base> ().Dialog_GetStatus()){ // OK
							GetComponent<Scene_mode_base> ().seqDialogClose ();
							// Same OK/cancel split as step 1, but OK goes to step 289, which opens
							// tutorial page 3.
							tutorialMode = 289;
						}else{ // キャンセル
							display = TextUtil.getTargetString("mode00.後で読む");
							tutorialMode = 20;
						}
					}
					break;
				case 289:
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						GetComponent<seqToTutorial> ().tutorial_push(3,GameObject.Find("Main Camera").transform.position.y);
						AbMobManager.getInstance().stopBannerView();
						tutorialMode = 19;
					}
					break;
				case 19:
					Debug.Log( "mode 0x13:  DialogActive:" + GetComponent<Scene_mode_base> ().Dialog_active () + "   " + Time.time );			
					if(!GetComponent<seqToTutorial> ().tutorial_active()){
						AbMobManager.getInstance().showBannerView();
						display = TextUtil.getTargetString("mode00.再度読む");
						tutorialMode++;
					}
					break;
				case 20:
					Debug.Log ("mode 0x14:   " + Time.time);
					int i_OkFlag = 0;
					// The dialog gets extra flag 1 only while game flag 1 is still 0.
					if( gameData.gameFlagAtIndex (1) == 0 ){
						i_OkFlag = 1;
					}
					else{
						i_OkFlag = 0;
					}
					GetComponent<Scene_mode_base> ().seqDialogProcess(2,2,-1,-1,display,i_OkFlag);
					tutorialMode ++;
					break;
				case 21:
					Debug.Log( "mode 0x15:  DialogActive:" + GetComponent<Scene_mode_base> ().Dialog_active () + "   " + Time.time );
					if(!GetComponent<Scene_mode_base> ().Dialog_active ()){
						// On close, game flag 7 is set to 8 and Scene_mode00's seqNewPointFlg is
						// cleared. Normal input comes back only if game flag 1 is non-zero;
						// otherwise the counter sits at 22, which matches no case.
						gameData.setGameFlagAtIndex (7,8);
						this.GetComponent<Scene_mode00>().seqNewPointFlg = 0;
						rayRange = 1000;
						backButtonFlg = false;
						tutorialClick = false;
						tutorialMode ++;
						if( gameData.gameFlagAtIndex (1) != 0 ){
							inputMode = INPUT_MODE_NORMAL;
						}

						Debug.Log( "mode 0x15:  exit   " + Time.time );
					}
					break;
				}

				break;
			case 2:
				switch (DialogMode) {
				case 0: // 決定ボタン
					// 病気になった場合のOUT
					string dialogText;
					// A new dictionary entry shows the unlock text; otherwise the sickness text is
					// shown.
					if(newDictDialog){
						dialogText = TextUtil.getTargetString("mode02.解放");
					}else{
						dialogText = TextUtil.getTargetString("mode00.病気");
					}
					GetComponent<Scene_mode_base> ().seqDialogProcess(2,2,-1,-1,dialogText);

					// 範囲特定を狭くする
					rayRange = 70;
					DialogMode ++;
					break;
				case 1:
					// Moves on only once the dialog has closed with a true status.
					if(!GetComponent<Scene_mode_base> ().Dialog_active () && GetComponent<Scene_mode_base> ().Dialog_GetStatus()){
						if(newDictDialog){
							// For the dictionary case, game flag 4 is set to 2 and Scene_mode00 is
							// told the notice has ended.
							gameData.setGameFlagAtIndex(4,2);
							GetComponent<Scene_mode00>().newDictEndFlg = true;
							newDictDialog = false;
						}else{
							moldDialog = false;
						}
					
						rayRange = 1000;
						backButtonFlg = false;
						drugOff();
						inputMode = INPUT_MODE_NORMAL;
					}
					break;
				}
					break;

			case 3:
				switch (DialogMode) {
				 	case 0:
						SoundUtil.soundPlayOnShotNamekoSE(2);
						string s = string.Empty;
						switch (foodType) {
						case 1:
							s = "mode00.フード1";
							break;
						case 2:
							s = "mode00.フード2";
							break;
						case 3:
							s = "mode00.フード3";
							break;
						case 4:
							s = "mode00.フード4";
							break;
						case 5:
							s = "mode00.フード5";
							break;
						}

						// Choosing the feed that is already set uses the text key with "_re"
						// appended. For example, feed 2 when feedType is 2 gives "mode00.フード2_re".
						if (foodType == gameData.feedType) {
							s += "_re";
						}

						GetComponent<Scene_mode_base> ().seqDialogProcess (2, 0, -1, -1, TextUtil.getTargetString (s));
						// Keeps backButtonFlg set while the food dialog is open; step 99 clears
						// it.
						backButtonFlg = true;
						feedDialogFlg = true;
						rayRange = 70;
						DialogMode ++;
						break;
					case 1:
						if (!GetComponent<Scene_mode_base> ().Dialog_active ()) {
							if (GetComponent<Scene_mode_base> ().Dialog_GetStatus ()) {
								string rayChange = string.Empty;
								string rayOf = string.Empty;

								switch (foodType) {
								case 1:
									rayChange = "・フード_1:選択";
									rayOf = "・フード_1:有効";
									break;
								case 2:
									rayChange = "・フード_2:選択";
									rayOf = "・フード_2:有効";
									break;
								case 3:
									rayChange = "・フード_3:選択";
									rayOf = "・フード_3:有効";
									break;
								case 4:
									rayChange = "・フード_4:選択";
									rayOf = "・フード_4:有効";
									break;
								case 5:
									rayChange = "・フード_5:選択";
									rayOf = "・フード_5:有効";
									break;
								}
									// Clears every feed to unselected, then shows the selected
									// sprite for the chosen feed and stores the choice in game
									// data.
									resetFeedButton();
									GameObject.Find(rayChange).GetComponent<Renderer>().enabled = true;
									GameObject.Find(rayOf).GetComponent<Renderer>().enabled = false;
									GetComponent<Scene_mode00>().gameData.setFeedType(foodType);

							DialogMode = 99;
						}else {
							DialogMode = 99;
						}
					}	
						break;
				case 2:
					if (!GetComponent<Scene_mode_base> ().Dialog_active ()) {
						DialogMode = 99;
					}
					break;
				// Shared exit: ends the press, returns to normal input and restores the full ray
				// range and back-key handling.
				case 99:
						drugOff();
						inputMode = INPUT_MODE_NORMAL;
						rayRange = 1000;
						backButtonFlg = false;
						feedDialogFlg = false;
						break;
				}
				break;
			} // switch
		} // if
	} // update

	/// <summary>
	/// "・フード_1:有効"の削除されたコライダーを再設定
	/// </summary>
	public void feedButtonResetCollider() {

		// Re-adds a collider to any of the five unselected feed objects that lacks one; the
		// selected objects, entries 5 to 9, are not checked. The add goes through nodeObjectArray
		// rather than GameObject.Find.
		if (null == GameObject.Find (mouseTargetFeed [0]).GetComponent<BoxCollider> ()) {
			setColliderTargetWithIndex (mouseTargetFeed, 0);
		}
		if (null == GameObject.Find (mouseTargetFeed [1]).GetComponent<BoxCollider> ()) {
			setColliderTargetWithIndex(mouseTargetFeed, 1);
		}	
		if (null == GameObject.Find (mouseTargetFeed [2]).GetComponent<BoxCollider> ()) {
			setColliderTargetWithIndex(mouseTargetFeed, 2);
		}
		if (null == GameObject.Find (mouseTargetFeed [3]).GetComponent<BoxCollider> ()) {
			setColliderTargetWithIndex(mouseTargetFeed, 3);
		}
		if (null == GameObject.Find (mouseTargetFeed [4]).GetComponent<BoxCollider> ()) {
			setColliderTargetWithIndex(mouseTargetFeed, 4);
		}

		
	}

	/// <summary>
	/// ターゲットに対してのAction
	/// </summary>
	/// <param name="hit">ヒット.</param>
	void targetMatch(RaycastHit hit) {

			// Compares the hit object's name with all 27 nameko names; since the names differ, at
			// most one event fires per hit.
			foreach (string value in mouseTargetNameko) {

				if (hit.collider.gameObject.name.Equals (value)) {
					selectMouseEvent (value);
				}
			}
	}

// MARK:- Action時

	void targetMatchUP(RaycastHit hit) {
		// Button names are checked only here, which Update calls on the first frame of a press.
		foreach (string value in mouseTargetMode) {
			if (hit.collider.gameObject.name.Equals (value)) {
				selectMouseEvent (value);
			}
		}
		foreach (string value in mouseTargetFeed) {
			if (hit.collider.gameObject.name.Equals (value)) {
				selectMouseEvent (value);
			}
		}
	}

	void selectMouseEvent(string targetName){

		// なめこだった場合
		int index = targetName.IndexOf("なめこ");
		if(0 <= index){
			// なめこがクリックされた時の処理
			onNamekoClick(targetName);
		}
		Debug.Log ("select:" + targetName);
		switch (targetName)
		{
		case "・お店:有効":
			modeChange (SCENE_MODE01_NUM);
			break;
		case "・図鑑:有効":
			modeChange (SCENE_MODE02_NUM);
			break;
		case "・解説:有効":
			modeChange (SCENE_MODE03_NUM);
			break;
		case "・フード_1:有効":
		case "・フード_1:選択":
			startFoodDialog(1);
			break;
		case "・フード_2:有効":
		case "・フード_2:選択":
			startFoodDialog(2);
			break;
		case "・フード_3:有効":
		case "・フード_3:選択":
			startFoodDialog(3);
			break;
		case "・フード_4:有効":
		case "・フード_4:選択":
			startFoodDialog(4);
			break;
		case "・フード_5:有効":
		case "・フード_5:選択":
			startFoodDialog(5);
			break;
		}
	}


// MARK:- なめこボタンの有効化
	public void namekoClickOn(int index){
		// 運動に設定
		setColliderTargetWithIndex (mouseTargetNameko, index);
		// The collider comes from setColliderTargetWithIndex, which also sets the nodeObject field
		// to this slot's node; that collider is then given center (-2,44,-50) and size (64,88,0).
		this.namekoClick[index] = true;
		// サイズの補正
		BoxCollider b =nodeObject.self.GetComponent ("BoxCollider") as BoxCollider;
		b.center = new Vector3(-2,44,-50);
		b.size = new Vector3(64,88,0);
	}

	// MARK:- なめこボタンの無効化
	public void namekoClickOff(int index){
		// 運動停止
		removeColliderTargetWithIndex (mouseTargetNameko, index);
		// Removing the collider and clearing the flag together keeps namekoClickOnAll from
		// bringing this slot back.
		this.namekoClick[index] = false;
	}

	// MARK:- なめこボタンの有効化（全てを対象）
	public void namekoClickOnAll(){
		// Re-adds colliders only for slots whose flag is set; the flags themselves stay unchanged,
		// so allClickOff followed by allClickOn restores the same slots.
		for(int i = 0; i < 27; i++){
			if(this.namekoClick[i]){
				setColliderTargetWithIndex (mouseTargetNameko, i);
			}
		}
	}
	
	// MARK:- なめこボタンの無効化（全てを対象）
	public void namekoClickOffAll(){
		for(int i = 0; i < 27; i++){
			if(this.namekoClick[i]){
				removeColliderTargetWithIndex (mouseTargetNameko, i);
			}
		}
	}

	// MARK:- 全てのボタンを有効化
	public void allClickOn(){
		setColliderTarget (mouseTargetMode,false);
		setColliderTarget (mouseTargetFeed,true);

		// なめこの有効化
		namekoClickOnAll ();
	}
	
	// MARK:- 全てのボタンを無効化
	public void allClickOff(){
		removeColliderTarget(mouseTargetMode);
		removeColliderTarget(mouseTargetFeed);
		namekoClickOffAll ();
	}

	// なめこの名前からBoxColliderのインデックスを求める
	int getNamekoIndexByTargetName(string targetName){
		// なめこの検索
		for(int i = 0; i < 27; i++){
			if( targetName.Equals(mouseTargetNameko[i]) ){
				return i;
			}
		}
		return -1;
	}

	// Motion Modelから指定のキーを得る処理
	MotionKey findMotionKey(MotionModel motionModel,int curveId,int keyIndex){
		// Only the first joint is searched. It returns null if no curve has curveId, and an
		// out-of-range keyIndex throws.
		MotionJoint motionJoint = motionModel.m_JointArray [0];
		foreach(MotionCurve curve in motionJoint.curves){
			if(curve.curveId == curveId){
				List<MotionKey> keys = curve.keys;
				return keys[keyIndex];
			}
		}
		return null;
	} 

	public void onNamekoClick(string targetName){
		// なめこのnodeObject取得
		NodeObject nodeObject = sceneWork.seatchNodeObject(nodeObjectArray,targetName);
		int i = getNamekoIndexByTargetName (targetName);
		GameDataNameko gameDataNameko = (GameDataNameko)namekoItems [i];

		// 栽培中のなめこしか収穫できない
		if( gameDataNameko.mode > 1 ) return;

		// Removing the collider first means later drag frames can no longer hit this nameko.
		namekoClickOff (i);
		SoundUtil.soundPlayOnShotNamekoSE(4);
		gameDataNameko.soundFlg = true;

		// 収穫した場合にアイドルモーションを削除
		gameDataNameko.removeIdolMotion ();

		// 浮かび上がる収穫アニメーションを実行
		ArrayList namekoMotionItems = gameDataNameko.namekoMotionItems;
		MotionModel motionModel = sceneWork.searchMotionItems (namekoMotionItems,"収穫");

		nodeObject.size = gameDataNameko.size;
		nodeObject.rectangle = gameDataNameko.rectAngle;
		
		// オブジェクトの位置を取得
		float x = nodeObject.self.transform.position.x;
		float y = nodeObject.self.transform.position.y;
		
		// 収穫時の位置をランダム設定
		int maxNamekoLiveRange = 80; // なめこの生存可能範囲
		// moveX is (randomInt - 148) * 2, since -30*3.6 is -108 and 80/2 is 40. For example,
		// randomInt 40 gives (-108 + 0) * 2 = -216.
		int randomInt = MathUtil.generateRandumInt(maxNamekoLiveRange);
		float moveX = (-30*3.6f + (randomInt-(maxNamekoLiveRange/2))) * 2;
		
		MotionKey motionKey = null;
		// 横方向移動量
		motionKey = findMotionKey (motionModel,4,0);
		motionKey.paramValue = x;
		motionKey = findMotionKey (motionModel,4,1);
		motionKey.paramValue = moveX;
		motionKey = findMotionKey (motionModel,4,2);
		motionKey.paramValue = moveX;
		// 縦方向移動量	
		motionKey = findMotionKey (motionModel,5,0);
		motionKey.paramValue = y;
		motionKey = findMotionKey (motionModel,5,1);
		motionKey.paramValue = y + 48*2;
		motionKey = findMotionKey (motionModel,5,2);
		motionKey.paramValue = y + 40*2;
		
		// 収穫中の回転
		motionKey = findMotionKey (motionModel,5,3);
		// This works out to (60 + r) * 2 for r from generateRandumInt(8); for example, r = 4 gives
		// 128.
		motionKey.paramValue = (56 + (MathUtil.generateRandumInt(8)-(16)) + 20) * 2;
		motionKey = findMotionKey (motionModel,5,4);
		motionKey.paramValue = (56 + (MathUtil.generateRandumInt(8)-(16)) + 20) * 2;
		motionKey = findMotionKey (motionModel,5,5);
		motionKey.paramValue = -48*2;

		// 収穫開始
		gameDataNameko.namekoHarvest ();
		
		// 収穫終了のmodeに変更
		gameDataNameko.mode = 2;	
		
		gameDataNameko.count = 0;

		gameData.grade_check (gameDataNameko.type);

		// 図鑑の解禁処理
		if (gameData.isKeyNameko (gameDataNameko.type)) {
				int grade = gameData.getKeyNamekoGrade (gameDataNameko.type);
				if (grade < 39) {
						if (gameData.getItemFlagAtIndex (41 + grade) == 0) {
								gameData.setItemFlagAtIndex (41 + grade, 1);
								gameData.setItemFlagAtIndex (81 + grade, 1);
								gameData.setItemFlagAtIndex (121 + grade, 1);
						}
				}
		}
		
		// パーティクルを削除
		ArrayList specialEffectList = GetComponent<Scene_mode00> ().GetSpecialEffectList ();
		// The effect at the same slot index as the nameko is hidden.
		if (null != specialEffectList) {
			(specialEffectList [i] as GameObject).SetActive (false);
		}
		
		// ゲームデータ保存
		gameData.timingSave ();
	}

	/// <summary>
	/// Puts all five feeds back to the unselected look; colliders are not touched.
	/// </summary>
	public void resetFeedButton() {
		// 初期化
		GameObject rayOf1 = GameObject.Find ("・フード_1:有効");
		rayOf1.GetComponent<Renderer>().enabled = true;
		GameObject rayChange1 = GameObject.Find ("・フード_1:選択");
		rayChange1.GetComponent<Renderer>().enabled = false;
		
		GameObject rayOf2 = GameObject.Find ("・フード_2:有効");
		rayOf2.GetComponent<Renderer>().enabled = true;
		GameObject rayChange2 = GameObject.Find ("・フード_2:選択");
		rayChange2.GetComponent<Renderer>().enabled = false;
		
		GameObject rayOf3 = GameObject.Find ("・フード_3:有効");
		rayOf3.GetComponent<Renderer>().enabled = true;
		GameObject rayChange3 = GameObject.Find ("・フード_3:選択");
		rayChange3.GetComponent<Renderer>().enabled = false;
		
		GameObject rayOf4 = GameObject.Find ("・フード_4:有効");
		rayOf4.GetComponent<Renderer>().enabled = true;
		GameObject rayChange4 = GameObject.Find ("・フード_4:選択");
		rayChange4.GetComponent<Renderer>().enabled = false;
		
		GameObject rayOf5 = GameObject.Find ("・フード_5:有効");
		rayOf5.GetComponent<Renderer>().enabled = true;
		GameObject rayChange5 = GameObject.Find ("・フード_5:選択");
		rayChange5.GetComponent<Renderer>().enabled = false;
	}

	// チュートリアルを開始
	public void startTutorial() {
		// Update starts the first explanation sequence at step 0 on the next frame past the
		// timeBuf gate.
		inputMode = INPUT_MODE_TUTORIAL;
		tutorialMode = 0;
	}

	// 新種ダイアログを開始
	public void startNewPointFlg() {
		// Starts the point-explanation sequence at step 16.
		inputMode = INPUT_MODE_TUTORIAL;
		tutorialMode = 16;

	}

	/// <summary>
	/// Both notice dialogs share DialogMode from 0; the flag set here decides the text and the
	/// follow-up.
	/// </summary>
	public void startNewDictDialog() {
		inputMode = INPUT_MODE_DIALOG;
		newDictDialog = true;
		DialogMode = 0;
	}

	public void startMoldDialog() {
		inputMode = INPUT_MODE_DIALOG;
		moldDialog = true;
		DialogMode = 0;
	}

	/// <summary>
	/// Called from selectMouseEvent during a press; the dialog opens on a later frame through
	/// inputMode 3.
	/// </summary>
	public void startFoodDialog(int item) {
		inputMode = INPUT_MODE_FOOD;
		DialogMode = 0;
		foodType = item;
	}

	/// <summary>
	/// メニューチェンジ
	/// </summary>
	public void modeChange(int num)
	{
		// Tab presses are ignored while a dialog or tutorial is open, and in landscape
		// orientation.
		if (GetComponent<Scene_mode_base> ().Dialog_active () 
			|| GetComponent<seqToTutorial> ().tutorial_active ()) {
			return;
		}

		// 縦でなければ更新しない
		bool orientation = (ScreenOrientation.Portrait == Screen.orientation 
						    || ScreenOrientation.PortraitUpsideDown == Screen.orientation);
		if (!orientation) return;

		SoundUtil.soundPlayOnShotNamekoSE (2);

		// Narrows the ray for the fade; the 10-unit range also applies if the fade-out is the one
		// started by the back key.
		rayRange = 10;

		// The helper receives the current tab names and node list so it can swap the tab sprites.
		m_change = new MouseClick_MenuChange ();

		// 各参照先の設定
		m_change.currentModeSelected = currentModeSelected;
		m_change.currentModeStands = currentModeStands;
		m_change.nodeObjectArray = nodeObjectArray;
		
		// change the sprite
		switch (num)
		{
		// choice nolmal
		case SCENE_MODE00_NUM:
			m_change.onSaibaiSpriteChange();
			nextSceneName = "Scene_mode00S";
			break;
			
			// choice storm
		case SCENE_MODE01_NUM:
			m_change.onOmiseSpriteChange();
			nextSceneName = "Scene_mode01S";
			break;
		
			// chouce zukan
		case SCENE_MODE02_NUM:
			m_change.onZukanSpriteChange();
			nextSceneName = "Scene_mode02S";
			break;

		case SCENE_MODE03_NUM:
			m_change.onKaisetuSpriteChange();
			nextSceneName = "Scene_mode03S";
			break;
		}
			// Starts the fade that makes Update load nextSceneName, and strips all colliders so
			// nothing is clicked during it.
			GetComponent<Scene_mode_base>().seqFadeOut(true);
			allClickOff ();
		}


// MARK:- コリジョンの取り扱い系

	// コリジョンのセットと削除
	void setColliderTarget (string[] targetArray,bool i_bForceSet) {

		// Each target is looked up by name and given a new BoxCollider when forced or when its
		// renderer is visible. Existing colliders are not checked first.
		foreach (string value in targetArray) {

			GameObject target = GameObject.Find(value);
			
			if (i_bForceSet || target.GetComponent<Renderer>().enabled) {
				target.AddComponent <BoxCollider>();
			}
		}
	}

	// ターゲットの名指しでセットし、コライダーをAdd
	void setColliderTargetWithIndex (string[] targetArray, int index){

		// 指定のターゲットを取得
		string targetName = targetArray [index];
		
		// nodeObjectを取得
		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,targetName);
		nodeObject.self.AddComponent <BoxCollider>();
	}

	// コリジョンの設定を削除
	void removeColliderTarget(string[] targetArray) {
		foreach (string value in targetArray) {
			GameObject target = GameObject.Find(value);
			// Unity's Destroy removes the collider at the end of the frame, not at once.
			Destroy(target.GetComponent<BoxCollider>());
		}
	}

	// ターゲットの名指しでコライダーを削除
	void removeColliderTargetWithIndex (string[] targetArray,int index){

		// 指定のターゲットを取得
		string targetName = targetArray [index];
		
		// nodeObjectを取得
		nodeObject = ArrayUtil.getNodeObject(nodeObjectArray,targetName);
		
		// coliderを削除
		BoxCollider b =nodeObject.self.GetComponent ("BoxCollider") as BoxCollider;
		// A missing collider is skipped, so removing an already disabled nameko slot does nothing.
		if (null != b) {
				Destroy (b);
		}
	}
}
