/*
 * Handles taps on the shop screen. Each tap is raycast from the pointer, the hit object's name is
 * matched against fixed button-name lists, and the match is sent to a handler. Handlers switch
 * menu categories, open item dialogs, drive the wallpaper preview or fade to another scene. Which
 * buttons can be hit is controlled by adding and destroying BoxColliders and by shortening
 * rayRange while a dialog or transition runs. Dialog results come back through eventSelect, which
 * chains further dialogs by event number, updates GameData and saves. Update also steps a small
 * tutorial state machine and loads the next scene once Scene_mode_base's fade-out runs with
 * nextFlg set.
 */
using UnityEngine;
using System.Collections;

public class Scene_mode01_MouseClick : MonoBehaviour
{
	/// <summary>
	/// modeChange switches on these four values to pick both the sprite change and the scene name
	/// to load.
	/// </summary>
	private const int SCENE_MODE00_NUM = 0;
	private const int SCENE_MODE01_NUM = 1;
	private const int SCENE_MODE02_NUM = 2;
	private const int SCENE_MODE03_NUM = 3;
	
	//フィールド変数
	NodeObject nodeObject;
	/// <summary>
	/// Both lists are taken in Start from the Scene_mode01 on "Main Camera", so they are the same
	/// ArrayList objects that component holds. nodeObjectArray is handed to MouseClick_MenuChange
	/// in modeChange and searched by the WithIndex collider helpers.
	/// </summary>
	ArrayList  nodeObjectArray;
	ArrayList  motionItems;
	MouseClick_MenuChange m_change;
	
	//得ためこデータを参照するためのもの
	GameData gameData;
	/// <summary>
	/// Written by Physics.Raycast in Update whenever a tap hits a collider, then passed to
	/// targetMatch.
	/// </summary>
	RaycastHit hit;

	//	ボタンが有効／選択状態かのスプライトの名前のステータス記録用
	string currentModeSelected;
	/// <summary>
	/// Set in init and copied into MouseClick_MenuChange by modeChange before a sprite change is
	/// applied.
	/// </summary>
	string currentModeStands;
	string modeName;
	
	/// <summary>
	/// Maximum distance passed to Physics.Raycast, so only colliders within this many units can be
	/// hit. Handlers drop it to 10 while a dialog, purchase or scene change runs and set it back to
	/// 1000 when that ends. The first tutorial dialog uses 70.
	/// </summary>
	public  int rayRange { private get; set; } 		//Rayの飛ばす長さ。
	public  int nextSceneNum { private get; set; }			//シーンNoの記録用
	
	/// <summary>
	/// Set from outside. Update adds the top and main-menu colliders the first frame this is true
	/// while endOn is still false.
	/// </summary>
	public   bool mouseClickOn { get; set; }	//マウスが触った判定
	public   bool nextFlg { get; set; }		//次シーンスタート
    /// <summary>
    /// Every string must equal a GameObject name exactly, because setColliderTarget looks objects
    /// up with GameObject.Find and targetMatch compares the hit object's name with Equals. The
    /// main-menu "有効" sprites have "選択" counterparts that onMainMenuClick shows in their place.
    /// </summary>
    string[] mouseTargetMode = new string[]{"・栽培:有効","・お店:有効","・図鑑:有効","・解説:有効"};
    string[] mouseTargetMainMenu = new string[]{"・原木:有効","・加湿器:有効","・保温器:有効","・照明器:有効","・消耗品:有効"};
    /// <summary>
    /// The four item slots. setColliderSubMenu gives these a tall 170×200 collider instead of the
    /// size used for the other buttons.
    /// </summary>
    string[] mouseTargetItemDisplay = new string[]{"・商品_1:・商品枠","・商品_2:・商品枠","・商品_3:・商品枠","・商品_4:・商品枠"};
    string[] mouseTargetSubMenu = new string[]{"・←:有効","・→:有効","・戻る:有効"};
    string[] mouseTargetWallBuy = new string[] { "・購入:有効", "・戻る_:有効" };
    string[] mouseTargetWallSave = new string[] { "・保存:有効", "・戻る_:有効" };
    /// <summary>
    /// Given a collider in eventSelect case 6 when the tutorial is started from a dialog.
    /// </summary>
    string[] mouseTargetBack = new string[] { "・戻る／解説／有効" };

    /// <summary>
    /// itemTop and pageNum are copied from Scene_mode01 on each item tap. itemIndex is the table
    /// position derived from them and is kept until the dialog chain in eventSelect reads it.
    /// </summary>
    private int  itemTop = 0;
    private int  pageNum = 0;
    private int  itemIndex = 0;
    private string display;
    private float sy;
    private float dy;
    private float ty;
    private float minRange = 0;
    private float maxRange = 0;

    /// <summary>
    /// Created in init. save() runs after each paid purchase and just before a scene is loaded in
    /// Update.
    /// </summary>
    private DataSave dataSave;

	public   bool endOn { get; set; }			//マウスが抜けた判定
	public   bool inputflag { get; set; }
	/// <summary>
	/// While true, Update ignores the Escape key. It is set as soon as a back action starts and
	/// cleared when the resulting dialog or flow ends, so holding the key fires only once.
	/// </summary>
	public   bool backButtonFlg { get; set; } 	//タブレットの戻るの検知用
    public   bool tutorialClick { get; set; }   //チュートリアルが決定
    /// <summary>
    /// Set when an arrow tap is accepted, and the arrow handlers ignore taps while it is true. This
    /// class never clears it, so whatever clears it decides when the next arrow tap counts.
    /// </summary>
    public   bool arrowBusyFlag { get; set; }   //矢印スクロール処理の実行中はtrue
	public   bool backButtonWaitFlg { get; set; }	//戻るボタン待機中
	
    /// <summary>
    /// Update ignores all input until this reaches 0.5 seconds. init starts it at 1.0, so there is
    /// no wait on launch. A resume from pause sets it to 0, so about 0.5 s of frames pass before
    /// taps are read again (roughly 30 frames at 60 fps).
    /// </summary>
    private float timeWait;
    /// <summary>
    /// Set by modeChange or by the Escape branch of Update before seqFadeOut is called. Update
    /// loads it once the fade runs and nextFlg is true.
    /// </summary>
    private string nextSceneName = null;

    /// <summary>
    /// Category of the last main-menu tap, 0 to 4, as passed to onMainMenuClick.
    /// </summary>
    public int shopSelect { get; set; }

	/// <summary>
	/// State number of the tutorial machine in Update. startTutorial, NewEquipment and startComp
	/// enter it at 0, 16 and 32.
	/// </summary>
	private int tutorialMode = 0;

    /// <summary>
    /// Four prices copied from the tapped item's price array. hasMoneySeason and subMoneySeason
    /// take the whole array for equipment, consumables and wallpaper alike.
    /// </summary>
    public int[] workMoney_ = new int[4];
    public int[] wallpaperPrice_ = new int[4];
    /// <summary>
    /// Both stay -1 until an equipment item is tapped. For example, table itemIndex 93 in category
    /// 2 gives 93 - 80 = 13 in type and season 13 / 4 = 3.
    /// </summary>
    public int itemSeason = -1;
    public int itemIndexInType = -1;
    /// <summary>
    /// Table position of the tapped wallpaper after the remap in onItemDisplayClick, or -1 for
    /// other categories. getSaveWallpaoer and saveBuyWallPaper index itemTable_ with it.
    /// </summary>
    private int wpItemIndex = 0;
    public int itemType_ = 0;
    public int wallpaperIndex_ = 0;
    public int wallpaperStyle_ = 0;
    public bool saveWallpaeprFlag_ = false;
	
	/// <summary>
	/// Resets every working field to its starting value. Start calls it before fetching the shared
	/// references, so any property written by another component before Start is overwritten here.
	/// </summary>
	private void init()
	{
		gameData = null;
		
		//Scene_mode01のオブジェクトを参照しているので注意
		nodeObject = null;
        nodeObjectArray = null;
        m_change = null;
        motionItems = null;
		//状態文字列の初期化
		currentModeSelected = "・お店:選択";
        currentModeStands = "・お店:有効";
        nextSceneNum = 0;
		mouseClickOn = false;
		nextFlg = false;
        endOn = false;
		backButtonFlg = false;
		backButtonWaitFlg = false;
        rayRange = 1000;
        itemTop = 0;
        pageNum = 0;
        itemIndex = 0;
        display = string.Empty;
		dataSave = new DataSave();
		
		inputflag = false;
        tutorialClick = false;

        // Starting above 0.5 skips the input wait on the first frames. Only OnApplicationPause
        // sets it back to 0.
        timeWait = 1.0f;
	}
	
	void Start()
	{
		// init must come first because it nulls the references that the next three lines fill in.
		init();

        nodeObjectArray = GameObject.Find("Main Camera").GetComponent<Scene_mode01>().nodeObjectArray;
        gameData = GameObject.Find("Main Camera").GetComponent<Scene_mode01>().gameData;
        motionItems = GameObject.Find("Main Camera").GetComponent<Scene_mode01>().motionItems;
				
	}
	
	//ポーズからの復活は実行しない
	void OnApplicationPause (bool pause) {
		// Pausing itself changes nothing. Only the resume branch restarts the 0.5 s input wait in
		// Update.
		if(pause) {
			
		} else {
            timeWait = 0.0f;
		}
	}

	/// <summary>
	/// Each frame runs in a fixed order: the fade-out check, then the resume wait, then either
	/// normal input (Escape, one-time collider setup, tap raycast) or one step of the tutorial
	/// machine. Normal input and a tutorial step never run in the same frame.
	/// </summary>
	void Update () {

		// While the fade-out runs, all input is ignored and the method returns every frame. Once
		// nextFlg is also set, game data is reread and saved, unused assets are unloaded, and
		// nextSceneName is loaded.
		if (GetComponent<Scene_mode_base>().IsExecFadeOut ()) {
			
			//次のシーンに移行
			if( nextFlg )
			{
				//データ更新
				dataSave.readGameData();
				dataSave.save();

				Resources.UnloadUnusedAssets ();
				Application.LoadLevel(nextSceneName);
                
			}
			return;
		}
		
		//アプリケーション開始待機待機中
		if(0.5f > timeWait)
		{
			timeWait += Time.deltaTime;
			return;
		}


		if( !tutorialClick ){

            //Androidのみ内容戻る
            if( !backButtonFlg ) {
                // GetKey is true on every frame the key is held, which is why backButtonFlg is set
                // at once. The cases are tried in order, and all need startFlg to be false. In
                // wallpaper preview mode 1, Escape acts as the preview back button. If a back
                // button is waiting, it acts as the sub-menu back tap. Otherwise the screen fades
                // out to "Scene_mode00S". When startFlg is true nothing happens and the flag stays
                // false.
                if (Input.GetKey(KeyCode.Escape)) {
                    int previewMode = GetComponent<Scene_mode01>().seqWallpaperPreviewModeGet();
                    if ((previewMode == 1)&&(GetComponent<Scene_mode_base>().startFlg==false)) {
                        onWallClock(2);
                        backButtonFlg = true;
                        return;
                    } else if ((backButtonWaitFlg)&&(GetComponent<Scene_mode_base>().startFlg==false)) {

                        backButtonFlg = true;
                        // This case does not return, so a tap on the same frame is still raycast,
                        // now with the 10-unit ray.
                        onBackButtonClick();
                        
                    } else if(GetComponent<Scene_mode_base>().startFlg==false)  {
                        backButtonFlg = true;
                        nextSceneName = "Scene_mode00S";
                        rayRange = 10;
                        GetComponent<Scene_mode_base>().seqFadeOut(true);
                        return;
                    }
                } 
            }

			// Ray変更処理
			if(mouseClickOn && !endOn){
				setColliderTarget(mouseTargetMode);
                setColliderTarget(mouseTargetMainMenu);

				endOn = true;
			}
			
			//マウスが押されているか否か
			if(Input.GetMouseButtonDown(0))
			{
				// A ray is cast only on the frame the button goes down. Unity reports the first
				// touch as mouse button 0 on touch devices by default.
				Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
				//ボタン領域に触ったか否か
                if(Physics.Raycast(ray, out hit, rayRange))
				{	
					//マウス当たり判定
					this.targetMatch(hit);
				}
			}
		}else if(tutorialClick){
			// Each case does one step and moves tutorialMode on. The waiting cases poll
			// Dialog_active or tutorial_active every frame and stay in place until it returns
			// false.
			switch(tutorialMode){
				case 0:
					display = TextUtil.getTargetString("mode01.解説を読む？");
					GetComponent<Scene_mode_base>().seqDialogProcess(2,0, -1, -1, display, 1);
					// The ray is limited to 70 units while this first tutorial dialog is open.
					rayRange = 70;
					tutorialMode ++;
					break;
				case 1:
					// Once the dialog has closed, Dialog_GetStatus picks the path. If it is true,
					// the dialog is closed and state 11 shows the tutorial. If it is false, state
					// 3 shows the "後で読む" text instead.
					if (!GetComponent<Scene_mode_base>().Dialog_active()) {
                        if (GetComponent<Scene_mode_base>().Dialog_GetStatus()) {
                            GetComponent<Scene_mode_base>().seqDialogClose();
                            tutorialMode = 11;
                            break;
                        }else{
						    display = TextUtil.getTargetString("mode01.後で読む");
						    tutorialMode = 3;
                        }
					}
					break;

                case 11:
                    if (!GetComponent<Scene_mode_base>().Dialog_active()) {
					    // The camera's y position is passed to tutorial_push. The banner view is
					    // stopped while the tutorial shows and is started again in case 2.
					    this.GetComponent<seqToTutorial>().tutorial_push(1, GameObject.Find("Main Camera").transform.position.y);
                        AbMobManager.getInstance().stopBannerView();
                        tutorialMode = 2;
                    }
                    break;
				case 2:
					if (!this.GetComponent<seqToTutorial>().tutorial_active()) {
                        // ダイアログのクロージング完了で復活させる
                        AbMobManager.getInstance().showBannerView();
                        // This text is shown by case 3 on the next frame.
                        display = TextUtil.getTargetString("mode01.再度読む");
						tutorialMode ++;
					}
	    		    break;
				case 3:
					// Reached from case 1 or case 2, so it shows whichever text those cases left
					// in display.
					GetComponent<Scene_mode_base>().seqDialogProcess(2,2, -1, -1, display);
					tutorialMode ++;
					break;
				case 4:
					// When the last dialog closes, game flag 2 is set to 1, the ray and back key
					// are restored, and Scene_mode01 is told the tutorial has run. Clearing
					// tutorialClick returns Update to normal input.
					if (!GetComponent<Scene_mode_base>().Dialog_active()) {
						//フラグ更新
						gameData.setGameFlagAtIndex(2, 1);
						
						rayRange = 1000;
						backButtonFlg = false;
						GetComponent<Scene_mode01>().tutorialInFlg = true;
						tutorialClick = false;
						tutorialMode ++;
					}
					break;
				//こどの季節設備導入
				case 16:
					// Case 16 only forwards to 18, one frame later.
					tutorialMode = 18;
					break;
 				case 18:
					//フラグ更新
					gameData.setGameFlagAtIndex(8, 8);
					// Runs in a single frame with no dialog. It writes game flag 8, clears
					// NewEquipmentFlg and sets newSeasonFlag on Scene_mode01, then restores input.
					GetComponent<Scene_mode01>().NewEquipmentFlg = 0;

					rayRange = 1000;
					backButtonFlg = false;
				   	GetComponent<Scene_mode01>().newSeasonFlag = true;
					tutorialClick = false;
					tutorialMode ++;
					break;


				//	壁紙アンロック
                case 32:
					// The unlock notice is shown here, and case 33 waits for it to close before
					// restoring input.
					display = TextUtil.getTargetString("mode01.壁紙アンロック");
					GetComponent<Scene_mode_base>().seqDialogProcess(2,2, -1, -1, display, 0);
                    tutorialMode ++;
                    break;
                case 33:
                    if (!GetComponent<Scene_mode_base>().Dialog_active()) {

						rayRange = 1000;
						backButtonFlg = false;
				        tutorialClick = false;
				        tutorialMode ++;
                    }
                    break;
            }
		}
        
	}


    /// <summary>
    /// Each public set/remove pair is called from outside when a panel opens or closes. The calls
    /// must be paired, because every set call adds another BoxCollider and every remove call
    /// destroys only one.
    /// </summary>
    public void setColliderMainMenu()
    {
        setColliderTarget(mouseTargetMainMenu);
    }

    public void removeColliderMainMenu()
    {
        removeColliderTarget(mouseTargetMainMenu);
    }

    public void setColliderSubMenu()
    {
        //商品アイテムの当たり判定を縦長のものに変更
        Vector3 size = new Vector3(170, 200, 0);
        // The 170×200 size is applied after the collider is added, replacing its initial size.
        this.setColliderTarget2(mouseTargetItemDisplay, size);

        setColliderTarget(mouseTargetSubMenu);
    }

    public void removeColliderSubMenu()
    {
        //商品アイテムの当たり判定を戻す
        removeColliderTarget(mouseTargetItemDisplay);

        removeColliderTarget(mouseTargetSubMenu);
    }

    public void setColliderTopMenu()
    {

        setColliderTarget(mouseTargetMode);
    }

    public void removeColliderTopMenu()
    {
        removeColliderTarget(mouseTargetMode);
    }

    public void setColliderWallBuy()
    {
        setColliderTarget(mouseTargetWallBuy);
    }

    public void removeColliderWallBuy()
    {
        removeColliderTarget(mouseTargetWallBuy);
    }

    public void setColliderWallSave()
    {
        setColliderTarget(mouseTargetWallSave);
    }

    public void removeColliderWallSave()
    {
        removeColliderTarget(mouseTargetWallSave);
    }


	//マウスタッチの当たり判定
	void targetMatch(RaycastHit hit)
	{	
        // Each list is checked against the hit object's name; the back button is in both wallpaper
        // lists, so the first of them returns and one handler runs per tap.
        foreach (string target in mouseTargetMode) {
			//マウスがボタンに触った場合、状態変更
			if(hit.collider.gameObject.name.Equals(target)) {
                this.selectMouseEvent(target);
			}
		}

        foreach (string target in mouseTargetMainMenu) {
            //マウスがボタンに触った場合、状態変更
            if (hit.collider.gameObject.name.Equals(target))
            {
                this.selectMouseEvent(target);
            }
        }

        foreach (string target in mouseTargetItemDisplay)
        {
            //マウスがボタンに触った場合、状態変更
            if (hit.collider.gameObject.name.Equals(target))
            {
                this.selectMouseEvent(target);
            }
        }

        foreach (string target in mouseTargetSubMenu)
        {
            //マウスがボタンに触った場合、状態変更
            if (hit.collider.gameObject.name.Equals(target))
            {
                this.selectMouseEvent(target);
            }
        }

        foreach (string target in mouseTargetWallBuy)
        {
            //マウスがボタンに触った場合、状態変更
            if (hit.collider.gameObject.name.Equals(target))
            {
                this.selectMouseEvent(target);
                return;
            }
        }
        foreach (string target in mouseTargetWallSave)
        {
            //マウスがボタンに触った場合、状態変更
            if (hit.collider.gameObject.name.Equals(target))
            {
                this.selectMouseEvent(target);
            }
        }
	}

	void selectMouseEvent(string targetName)
	{
        // Maps a matched button name to its handler. Names not listed here do nothing.
        switch (targetName)
        {
            case "・図鑑:有効":
                //モード遷移
                this.modeChange(SCENE_MODE02_NUM);
                break;
            case "・栽培:有効":
                //モード遷移
                this.modeChange(SCENE_MODE00_NUM);
                break;
            case "・解説:有効":
                //モード遷移
                this.modeChange(SCENE_MODE03_NUM);
                break;
            case "・原木:有効":
                this.onMainMenuClick(0);
                break;
            case "・加湿器:有効":
                this.onMainMenuClick(1);
                break;
            case "・保温器:有効":
                this.onMainMenuClick(2);
                break;
            case "・照明器:有効":
                this.onMainMenuClick(3);
                break;
            case "・消耗品:有効":
                this.onMainMenuClick(4);
                break;
            case "・←:有効":
                this.onLeftArrowClick();
                break;
            case "・→:有効":
                this.onRightArrowClick();
                break;
            case "・戻る:有効":
                this.onBackButtonClick();
                break;
            case "・商品_1:・商品枠":
                this.onItemDisplayClick(0);
                break;
            case "・商品_2:・商品枠":
                this.onItemDisplayClick(1);
                break;
            case "・商品_3:・商品枠":
                this.onItemDisplayClick(2);
                break;
            case "・商品_4:・商品枠":
                this.onItemDisplayClick(3);
                break;
            case "・購入:有効":
                this.onWallClock(0);
                break;
            case "・保存:有効":
                this.onWallClock(1);
                break;
            case "・戻る_:有効":
                this.onWallClock(2);
                break;
        }
	}
	
	//モード遷移クリック処理

    private void onMainMenuClick(int typeValue)
    {
        shopSelect = typeValue;

        // Sound effect 2 is used for forward taps throughout this class; the wallpaper back button
        // uses 1.
        SoundUtil.soundPlayOnShotNamekoSE(2);

        // Removing the category colliders first stops a second category tap while the sub-menu
        // opens.
        removeColliderTarget(mouseTargetMainMenu);

        GameObject standsButton = null;
        GameObject selectedButton = null;

        SceneWorkUtil sUtil = new SceneWorkUtil();
        // Stops the "トップメニュー登場" motion found in the shared motionItems list, so it does not keep
        // running under the sub-menu.
        MotionModel timer = sUtil.searchMotionItems(this.motionItems, "トップメニュー登場");

        sUtil.removeMotionTimer(timer);

        switch (typeValue)
        {
            case 0:
                // The entry count is the table length minus 130. For example, a 174-entry table
                // gives 44 entries.
                int size = GameDataTable.itemTable_.Length - 4 - 126;
                
                // The last argument is the page count, rounded up. For example, 44 entries give
                // (44 + 3) / 4 = 11 pages, and this category starts on page 0.
                GetComponent<Scene_mode01>().setSubMenuParam(0, 0, size, 0, (size + 4 - 1) / 4);

                GetComponent<Scene_mode01>().changeBoardTextur(typeValue);

                standsButton = GameObject.Find("・原木:有効");
                selectedButton = GameObject.Find("・原木:選択");
                selectedButton.GetComponent<Renderer>().enabled = true;
                standsButton.GetComponent<Renderer>().enabled = false;

                break;
            case 1:
                size = 36;
                // The starting page is the one holding gameData.humiType. For example, humiType 52
                // gives (52 - 40) / 4 = 3, and 36 entries make 9 pages. Categories 2 and 3 work
                // the same way from bases 80 and 120.
                GetComponent<Scene_mode01>().setSubMenuParam(1, 40, size, (gameData.humiType - 40) / 4, (size + 4 - 1) / 4);

                GetComponent<Scene_mode01>().changeBoardTextur(typeValue);

                standsButton = GameObject.Find("・加湿器:有効");
                selectedButton = GameObject.Find("・加湿器:選択");
                selectedButton.GetComponent<Renderer>().enabled = true;
                standsButton.GetComponent<Renderer>().enabled = false;
                break;
            case 2:
                size = 36;
                GetComponent<Scene_mode01>().setSubMenuParam(2, 80, size, (gameData.heatType - 80) / 4, (size + 4 - 1) / 4);

                GetComponent<Scene_mode01>().changeBoardTextur(typeValue);

                standsButton = GameObject.Find("・保温器:有効");
                selectedButton = GameObject.Find("・保温器:選択");
                selectedButton.GetComponent<Renderer>().enabled = true;
                standsButton.GetComponent<Renderer>().enabled = false;
                break;
            case 3:
                size = 36;
                GetComponent<Scene_mode01>().setSubMenuParam(3, 120, size, (gameData.lightType - 120) / 4, (size + 4 - 1) / 4);

                GetComponent<Scene_mode01>().changeBoardTextur(typeValue);


                standsButton = GameObject.Find("・照明器:有効");
                selectedButton = GameObject.Find("・照明器:選択");
                selectedButton.GetComponent<Renderer>().enabled = true;
                standsButton.GetComponent<Renderer>().enabled = false;
                break;

            case 4:
                size = 10;
                // For consumables the page count is passed as 1 rather than computed from size.
                GetComponent<Scene_mode01>().setSubMenuParam(4, 160, size, 0, 1);
                GetComponent<Scene_mode01>().changeBoardTextur(typeValue);

                standsButton = GameObject.Find("・消耗品:有効");
                selectedButton = GameObject.Find("・消耗品:選択");
                selectedButton.GetComponent<Renderer>().enabled = true;
                standsButton.GetComponent<Renderer>().enabled = false;
                break;

            default:
                break;
        }

        // Ray is shortened after the sub-menu opens, and the shop event state on Scene_mode01 is
        // reset to 0.
        rayRange = 10;

        GetComponent<Scene_mode01>().shopEventMode = 0;

        sUtil = null;
    }
	
	private void onLeftArrowClick()
	{
        // hitId is the signal Scene_mode01 reads: 1 for left, 2 for right, 3 for back.
        if (this.arrowBusyFlag == false)
        {
            this.arrowBusyFlag = true;
            GetComponent<Scene_mode01>().hitId = 1;
        }
	}

    private void onRightArrowClick()
	{
        if (this.arrowBusyFlag == false)
        {
            this.arrowBusyFlag = true;
            GetComponent<Scene_mode01>().hitId = 2;
        }
	}
	
	private void onBackButtonClick()
	{
        // Also reached from the Escape key in Update when backButtonWaitFlg is set.
        rayRange = 10;
        this.backButtonFlg = true;
        GetComponent<Scene_mode01>().hitId = 3;
    }

    private int getSeasonItem(GameDataTable.tagItemData_ data, int type)
    {
        int ind = -1;
        
        // Each category has its own base (40, 80, 120 or 160) and four items per season. Types
        // outside 1 to 4, such as wallpaper, give -1. For example, itemIndex 93 with type 2 gives
        // 13 and season 3.
        if (type == 1) {
            ind = data.itemIndex - 40;
        } else if (type == 2) {
            ind = data.itemIndex - 80;
        } else if (type == 3) {
            ind = data.itemIndex - 120;
        } else if (type == 4) {
            ind = data.itemIndex - 160;
        } else {
            return -1;
        }

        int season = ind / 4;

        return season;
    }

    private void onItemDisplayClick(int slot) {
        this.itemTop = GetComponent<Scene_mode01>().itemTop;
        this.pageNum = GetComponent<Scene_mode01>().pageNum;
        
        // Table position = itemTop + page × 4 + slot. For example, itemTop 40 on page 2, slot 1,
        // gives 49.
        this.itemIndex = this.itemTop + this.pageNum * 4 + slot;
        this.wpItemIndex = itemIndex;
        GameDataTable.tagItemData_ itemData;

        // For wallpaper, positions 0 to 39 are used directly, and positions from 40 upward are
        // moved to start at 170. For example, 42 becomes 172. A position past the end of the table
        // makes the tap do nothing.
        if (itemTop == 0) {
            this.wpItemIndex = itemIndex;
            if (itemIndex >= 40) {
                this.wpItemIndex = itemIndex - 40 + 170;
            }

            if (this.wpItemIndex >= GameDataTable.itemTable_.Length) {
                return;
            }
            
            itemData = GameDataTable.itemTable_[this.wpItemIndex];


        } else {
            // Other categories read the table at the computed position and mark wpItemIndex as not
            // in use.
            this.wpItemIndex = -1;
            itemData = GameDataTable.itemTable_[this.itemTop + this.pageNum * 4 + slot];
        }

        // itemIndexInType is the item's table itemIndex minus its category base, and it stays -1
        // for wallpaper (type 0).
        this.itemType_ = GetComponent<Scene_mode01>().itemType;
        this.itemSeason = -1;
        this.itemIndexInType = -1;
        switch (this.itemType_) {
            case 1:
                this.itemIndexInType = itemData.itemIndex - 40;
                break;
            case 2:
                this.itemIndexInType = itemData.itemIndex - 80;
                break;
            case 3:
                this.itemIndexInType = itemData.itemIndex - 120;
                break;
            case 4:
                this.itemIndexInType = itemData.itemIndex - 160;
                break;
        }
        this.itemSeason = this.getSeasonItem(itemData, this.itemType_);
        if(this.itemType_ == 4) {
            this.workMoney_[0] = itemData.price[0];
            this.workMoney_[1] = itemData.price[1];
            this.workMoney_[2] = itemData.price[2];
            this.workMoney_[3] = itemData.price[3];
        } else {
            this.workMoney_[0] = itemData.price[0];
            this.workMoney_[1] = itemData.price[1];
            this.workMoney_[2] = itemData.price[2];
            this.workMoney_[3] = itemData.price[3];
        }
        
        // itemTop equals the category's base index, so it selects the handling here.
        switch (this.itemTop)
        {
            //壁紙の場合
            case 0:
                //プレビュー画面に変更
                SoundUtil.soundPlayOnShotNamekoSE(2);
                // Wallpaper entries 72 to 75 stay locked until game flag 4 is at least 2. While
                // locked, a notice is shown instead of the preview.
                if( (2 > gameData.gameFlagAtIndex(4)) && (GameDataTable.itemTable_[itemIndex].itemIndex >= 72) &&
                    (GameDataTable.itemTable_[itemIndex].itemIndex <= 75)  ){
                    //新壁紙は未解禁なら表示しない
                    rayRange = 10;
                    display = TextUtil.getTargetString("mode01.コンプでアンロック");
                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display, 1);
                    break;
                }

                // After the preview starts, the top, main and sub-menu colliders are stripped so
                // the menus underneath cannot be tapped.
                GetComponent<Scene_mode01>().seqWallpaperPreviewStart(wpItemIndex);
                removeColliderTarget(mouseTargetMode);
                removeColliderMainMenu();
                removeColliderSubMenu();

                break;
            //加湿器の場合
            case 40:
                // Tapping the item already held in humiType, or any position beyond 80, does
                // nothing and leaves the ray length unchanged.
                if (gameData.humiType == GameDataTable.itemTable_[itemIndex].itemIndex || itemIndex > 80) {
                    return;
                }

                SoundUtil.soundPlayOnShotNamekoSE(2);
                rayRange = 10;
                // An item flag of 0 shows the required number from getKeyNamekoNo(season, index in
                // type) in place of "%d". Otherwise a confirmation opens with event 0, which
                // eventSelect handles. Item flags go from 1 to 2 once eventSelect case 1 has taken
                // payment.
                if (gameData.getItemFlagAtIndex(GameDataTable.itemTable_[itemIndex].itemIndex) == 0) {
                    //商品がロックされている場合
                    /* シーズンID+切り番ナンコを表示する */
                    display = TextUtil.getTargetString("mode01.必要なめこ");
                    display = display.Replace("%d", gameData.getKeyNamekoNo(itemSeason, itemIndexInType).ToString());

                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display, 1);
                    break;
                }

                //確認メッセージ表示
                display = TextUtil.getTargetString("mode01.アイテム2");
                GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 0, 1, display, 1);

                break;
            //保温器の場合
            case 80:
                // Same shape as the humidifier case, using heatType and the 80 to 120 range.
                if (gameData.heatType == GameDataTable.itemTable_[itemIndex].itemIndex || itemIndex > 120) {
                    return;
                }

                SoundUtil.soundPlayOnShotNamekoSE(2);
                rayRange = 10;
                if (gameData.getItemFlagAtIndex(GameDataTable.itemTable_[itemIndex].itemIndex) == 0) {
                    //商品がロックされている場合
                    /* シーズンID+切り番ナンコを表示する */
                    display = TextUtil.getTargetString("mode01.必要なめこ");
                    display = display.Replace("%d", gameData.getKeyNamekoNo(itemSeason, itemIndexInType).ToString());

                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display, 1);
                    break;
                }

                //確認メッセージ表示
                display = TextUtil.getTargetString("mode01.アイテム3");
                GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 0, 1, display, 1);

                break;
            //照明器の場合
            case 120:
                // Same shape again, using lightType and the 120 to 160 range.
                if (gameData.lightType == GameDataTable.itemTable_[itemIndex].itemIndex || itemIndex > 160) {
                    return;
                }
                SoundUtil.soundPlayOnShotNamekoSE(2);
                rayRange = 10;
                if (gameData.getItemFlagAtIndex(GameDataTable.itemTable_[itemIndex].itemIndex) == 0) {
                    //商品がロックされている場合
                    /* シーズンID+切り番ナンコを表示する */
                    display = TextUtil.getTargetString("mode01.必要なめこ");
                    display = display.Replace("%d", gameData.getKeyNamekoNo(itemSeason, itemIndexInType).ToString());

                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display, 1);
                    break;
                }

                //確認メッセージ表示
                display = TextUtil.getTargetString("mode01.アイテム4");
                GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 0, 1, display, 1);

                break;
            //消耗品の場合
            case 160:

                // Positions past 170 are ignored. Positions 160 to 163 are handled as two pairs
                // below.
                if (itemIndex > 170)
                {
                    return;
                }
                SoundUtil.soundPlayOnShotNamekoSE(2);
                rayRange = 10;
                switch (itemIndex)
                {
                    case 160:   // FALL_THROUGH
                    case 161:
                        //商品がロックされている場合
                        if (gameData.getItemFlagAtIndex(GameDataTable.itemTable_[itemIndex].itemIndex) == 0)
                        {
                            display = TextUtil.getTargetString("mode01.重複使用");
                            GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display, 1);
                            break;
                        }
                        //確認メッセージ表示
                        if (itemIndex == 160)
                        {
                            display = TextUtil.getTargetString("mode01.消費1");
                            GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 3, 1, display, 1);
                        }
                        else
                        {
                            display = TextUtil.getTargetString("mode01.消費2");
                            GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 3, 1, display, 1);
                        }
                        break;
                    case 162:
                    case 163:
                        //商品がロックされている場合
                        if (gameData.getItemFlagAtIndex(GameDataTable.itemTable_[itemIndex].itemIndex) == 0)
                        {
                            display = TextUtil.getTargetString("mode01.重複使用");
                            GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display, 1);
                            break;
                        }
                        //確認メッセージ表示
                        if (itemIndex == 162)
                        {
                            display = TextUtil.getTargetString("mode01.消費3");
                            GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 3, 1, display, 1);
                        }
                        else
                        {
                            display = TextUtil.getTargetString("mode01.消費4");
                            GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 3, 1, display, 1);
                        }
                        break;
                }

                break;

            default:
                break;
        }
    }

    private void onWallClock(int num) {
        // Preview modes set on Scene_mode01: buy sets 2, save sets 3 and back sets 4. Escape in
        // preview mode 1 also arrives here with num 2.
        switch (num)
        {
            //購入
            case 0:
                SoundUtil.soundPlayOnShotNamekoSE(2);
                //購入済に変更
                GetComponent<Scene_mode01>().seqWallpaperPreviewModeSet(2);
                break;
            //保存
            case 1:
                SoundUtil.soundPlayOnShotNamekoSE(2);
                GetComponent<Scene_mode01>().seqWallpaperPreviewModeSet(3);

                break;
            //戻る
            case 2:
                SoundUtil.soundPlayOnShotNamekoSE(1);
                //メニュー画面に戻る
                GetComponent<Scene_mode01>().seqWallpaperPreviewModeSet(4);
                break;
        }
    }

    private void setMastGradeItem(int sea, int type)
    {
        int startIndex;
        // Only types 1 to 3 have a base here; any other type leaves the data unchanged.
        switch (type)
        {
            case 1:
                startIndex = 40;
                break;
            case 2:
                startIndex = 80;
                break;
            case 3:
                startIndex = 120;
                break;
            default:
                return;
        }


        int lastIndex = -1;
        int max = 3;
        // Scans the four slots of season sea from highest to lowest and equips the first whose
        // flag is 2. For example, sea 2 with type 1 checks 51, 50, 49 and 48. If none is owned,
        // the type keeps its current value.
        for( int i=max; 0 <= i; i--) {
            int tmp = startIndex + (sea * 4) + i;

            if (gameData.getItemFlagAtIndex(tmp) == 2) {
                lastIndex = tmp;
                break;
            }
        }

        if(lastIndex == -1) {
            return;
        }
        
        switch (type)
        {
            case 1:
                gameData.humiType = lastIndex;
                break;
            case 2:
                gameData.heatType = lastIndex;
                break;
            case 3:
                gameData.lightType = lastIndex;
                break;
            default:
                return;
        }
    }

    /// <summary>
    /// Receives dialog results. Every call first shortens the ray to 10, and the cases that end a
    /// chain restore 1000 and clear backButtonFlg. Event numbers passed as the third argument of
    /// seqDialogProcess here reappear as the cases below.
    /// </summary>
    public void eventSelect(int eventNum, bool returnFlg)
	{	
        rayRange = 10;
        if( returnFlg ) {
		    switch(eventNum) {
                //0:商品選択
                case 0:
                    // Flag 1 means the item still has to be paid for, so it asks "開発する？" and leads
                    // to event 1. Any other flag goes straight to "設備変更" and event 2.
                    if (gameData.getItemFlagAtIndex(GameDataTable.itemTable_[this.itemIndex].itemIndex) == 1) {
                        display = TextUtil.getTargetString("mode01.開発する？");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,0, 1, 1, display, 1);
                    } else {
                        display = TextUtil.getTargetString("mode01.設備変更");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,0, 2, 1, display, 1);
                    }
                    backButtonFlg = false;
                    break;
                //1:銘木確認完了
                case 1:
                    // On success it marks the item flag 2, deducts the four prices, saves at once,
                    // then asks whether to use the item via event 2. With too little money, "Np不足"
                    // is shown with event 5.
                    if (gameData.hasMoneySeason(this.workMoney_)) {
                        SoundUtil.soundPlayOnShotNamekoSE(3);
                        gameData.setItemFlagAtIndex(GameDataTable.itemTable_[this.itemIndex].itemIndex, 2);
                        gameData.subMoneySeason(this.workMoney_);
                        this.dataSave.save();

                        display = TextUtil.getTargetString("mode01.使用する？");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,0, 2, 1, display, 1);
                    } else {
                        display = TextUtil.getTargetString("mode01.Np不足");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display);
                    }
                    backButtonFlg = false;
                    break;
		        //2 銘木使用完了
		        case 2:
		            // If the item's season is the current one, it is equipped directly. Otherwise
		            // a season change is confirmed through event 33.
		            if (this.itemSeason == gameData.season) {
                        //切り替えできれば、変更
                        switch(this.itemType_){
                            case 1:
                                gameData.humiType = GameDataTable.itemTable_[this.itemIndex].itemIndex;
                                break;
                            case 2:
                                gameData.heatType = GameDataTable.itemTable_[this.itemIndex].itemIndex;
                                break;
                            case 3:
                                gameData.lightType = GameDataTable.itemTable_[this.itemIndex].itemIndex;
                                break;
                        }

                        display = TextUtil.getTargetString("mode01.変更完了");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display);
                        backButtonFlg = false;
                    } else {
                        display = TextUtil.getTargetString("mode01.設備季節変更確認");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,0, 33, 1, display);
                    }
                    break;
                case 33:
                    // Equips the chosen item, then equips the best owned item of the same season
                    // for each of the other two types, and finally changes gameData.season to that
                    // season.
                    if (this.itemType_ == 1)
                    {
                        gameData.humiType = GameDataTable.itemTable_[this.itemIndex].itemIndex;
                        this.setMastGradeItem(this.itemSeason, 2);
                        this.setMastGradeItem(this.itemSeason, 3);
                    }
                    else if (this.itemType_ == 2)
                    {
                        gameData.heatType = GameDataTable.itemTable_[this.itemIndex].itemIndex;
                        this.setMastGradeItem(this.itemSeason, 1);
                        this.setMastGradeItem(this.itemSeason, 3);
                    }
                    else if (this.itemType_ == 3)
                    {
                        gameData.lightType = GameDataTable.itemTable_[this.itemIndex].itemIndex;
                        this.setMastGradeItem(this.itemSeason, 1);
                        this.setMastGradeItem(this.itemSeason, 2);
                    }
                    gameData.season = this.itemSeason;
                    display = TextUtil.getTargetString("mode01.設備季節変更完了");
                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display);
                    backButtonFlg = false;
                    break;
		        //3　なまこ使用？
                case 3:
                    display = TextUtil.getTargetString("mode01.Np必要");
                    GetComponent<Scene_mode_base>().seqDialogProcess(2,0, 4, 1, display);
                    backButtonFlg = false;
                    break;
                case 4:
                    if (gameData.hasMoneySeason(this.workMoney_) == true) {
                        SoundUtil.soundPlayOnShotNamekoSE(3);
                        gameData.subMoneySeason(this.workMoney_);
                        // Each consumable pair shares one slot. Buying either item clears both
                        // flags of its pair. The 160/161 pair sets drugType and a drug time of 60,
                        // and 162/163 sets keepType and keep times of 60 × 12 = 720 or 60 × 24 =
                        // 1440.
                        if (this.itemIndex == 160) {
                            gameData.drugType = 160;
                            //ドラッグ所持リセット
                            gameData.setItemFlagAtIndex(160, 0);
                            gameData.setItemFlagAtIndex(161, 0);
                            //時間リセット
                            gameData.setDrugTime(60);
                        } else if (this.itemIndex == 161) {
                            gameData.drugType = 161;
                            gameData.setItemFlagAtIndex(160, 0);
                            gameData.setItemFlagAtIndex(161, 0);
                            gameData.setDrugTime(60);
                        } else if (this.itemIndex == 162) {
                            gameData.keepType = 162;
                            gameData.setItemFlagAtIndex(162, 0);
                            gameData.setItemFlagAtIndex(163, 0);
                            gameData.setKeepTime(60 * 12);
                        } else if (this.itemIndex == 163) {
                            gameData.keepType = 163;
                            gameData.setItemFlagAtIndex(162, 0);
                            gameData.setItemFlagAtIndex(163, 0);
                            gameData.setKeepTime(60 * 24);
                        }

                        this.rayRange = 1000;
                        this.backButtonFlg = false;
                    } else {
                        display = TextUtil.getTargetString("mode01.Np不足");
                        GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, display);
                        backButtonFlg = false;
                    }
                    break;

                case 5:
                    // Input is restored here only when seqDialogClose returns false.
                    if (!GetComponent<Scene_mode_base>().seqDialogClose(255, 1)) {
                        this.rayRange = 1000;
                        this.backButtonFlg = false;
                    }
                    break;

                //チュートリアルスタート
                case 6:
                    // Starts the tutorial from a dialog. Tutorial flag 2 is recorded as read
                    // before it runs, and the banner view is stopped.
                    this.tutorialClick = true;
                    GetComponent<Scene_mode01>().tutorialInFlg = true;
                    setColliderTarget(mouseTargetBack);
                    //チュートリアル読んだことにしておく。
                    gameData.setGameFlagAtIndex(2, 1);
                    AbMobManager.getInstance().stopBannerView();
                    this.backButtonFlg = false;
                    break;

               //壁紙追加＆新壁紙ロック解除
                case 8:
                    // Case 8 shows a second explanation with event 9, and case 9 hands control to
                    // Scene_mode01 by setting shopEventMode to 17.
                    display = TextUtil.getTargetString("mode01.壁紙解説2");
                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 9, 1, display);
                    break;

               //壁紙解説終わり
                case 9:
                    GetComponent<Scene_mode01>().shopEventMode = 17;
                    break;

                //地味な壁紙おまけ
                case 18:
                    GetComponent<Scene_mode01>().seqWallpaperPreviewModeSet(21);
                    
                    break;
		    }
        } else {
            // The branch for the other answer, whose cases include the "使用しない" cancel message.
            switch(eventNum) {
                case 1:
                    if (!GetComponent<Scene_mode_base>().seqDialogClose(255, 1)) {
                        this.backButtonFlg = false;
                        this.rayRange = 1000;
                    }
                    break;

                /* Dialog終了 */
                case 255:
                    this.backButtonFlg = false;
                    this.rayRange = 1000;

                    break;

                case 2:
                case 33:
                    //銘木　キャンセル
                    string dialogText = TextUtil.getTargetString("mode01.使用しない");
                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, dialogText);
                    backButtonFlg = false;
                    break;

                //お金品物ないバージョン
                case 4:
                    rayRange = 1000;
                    backButtonFlg = false;
                    break;

                //チュートリアの中断
                case 6:
                    dialogText = TextUtil.getTargetString("mode01.後で読む");
                    GetComponent<Scene_mode_base>().seqDialogProcess(2,2, 5, 1, dialogText);
                    //チュートリアル読んだことにしておく。
                    gameData.setGameFlagAtIndex(2, 1);
                    this.backButtonFlg = false;
                    break;

                //新設備面でパネル操作に戻る
                case 16:
                    // Closes the dialog with 17. Case 17 sets preview mode 21, and cases 21 and 22
                    // repeat this shape, ending at preview mode 31.
                    GetComponent<Scene_mode_base>().seqDialogClose(17, 1);
                    break;

                //地味な壁紙追加したので
                case 17:
                    GetComponent<Scene_mode01>().seqWallpaperPreviewModeSet(21);
                    break;
                
                //地味な壁紙おまけのタップを拒否
                case 21:
                    GetComponent<Scene_mode_base>().seqDialogClose(22, 1);
                    break;

                case 22:
                    GetComponent<Scene_mode01>().seqWallpaperPreviewModeSet(31);
                    break;
            }
        }
	}
	
	public void startTutorial()
	{
		// Each entry point only sets the flag and the starting state. Update runs the first step
		// on its next frame after the input wait.
		this.tutorialClick = true;
		this.tutorialMode = 0;
	}

	public void NewEquipment()
	{
		this.tutorialClick = true;
		this.tutorialMode = 16;
	}

	public void startComp()
	{
		this.tutorialClick = true;
		this.tutorialMode = 32;
	}

	
	//モード遷移用
	private void modeChange(int num){
        // Mode changes are ignored while a dialog or the tutorial is on screen, so no sound or
        // fade starts under them.
        if ((GetComponent<Scene_mode_base>().Dialog_active()== true) || (this.GetComponent<seqToTutorial>().tutorial_active()== true))
        {
            return;
        }
        SoundUtil.soundPlayOnShotNamekoSE(2);

        rayRange = 10;
		
		//RayObject再生成用
		m_change = new MouseClick_MenuChange();
		// A fresh MouseClick_MenuChange is built each time and carries the current state strings
		// and node list.
		m_change.currentModeSelected = currentModeSelected;
		m_change.currentModeStands = currentModeStands;
		m_change.nodeObjectArray = nodeObjectArray;
		
		switch(num)
		{
		case SCENE_MODE00_NUM:
			m_change.onSaibaiSpriteChange();
			nextSceneName = "Scene_mode00S";
			break;
		case SCENE_MODE01_NUM:
			m_change.onOmiseSpriteChange();
			nextSceneName = "Scene_mode01S";
			break;
		case SCENE_MODE02_NUM:
			m_change.onZukanSpriteChange();
			nextSceneName = "Scene_mode02S";
			break;
		case SCENE_MODE03_NUM:
			m_change.onKaisetuSpriteChange();
			nextSceneName = "Scene_mode03S";
			break;
		}
		
		// Once the fade runs, Update stops reading input and loads nextSceneName when nextFlg
		// becomes true.
		GetComponent<Scene_mode_base>().seqFadeOut(true);
	}
	
	/*** Yオーダーに処理入れるために分割 ***/
	private void setColliderTarget(string [] targetArray){
		// Only objects whose renderer is enabled get a collider, so a hidden button sprite stays
		// untappable. Each call adds another BoxCollider.
		foreach (string target in targetArray) {
			GameObject obj = GameObject.Find(target);
			if(obj.GetComponent<Renderer>().enabled)
			{
				obj.AddComponent<BoxCollider>();
			}
		}
	}

    private void setColliderTarget2(string [] targetArray, Vector3 size)
    {
        // Adds a collider whether or not the object is visible, then sets the size on the
        // BoxCollider that GetComponent returns.
        foreach (string target in targetArray)
        {
            GameObject obj = GameObject.Find(target);
            obj.AddComponent<BoxCollider>();

            BoxCollider boxCollider = obj.GetComponent<BoxCollider>();
            boxCollider.size = size;
        }
    }

    private void setColliderTargetWithIndex(string[] targetArray, int index)
    {
        // The WithIndex variants find one entry through ArrayUtil in nodeObjectArray and use its
        // visible flag and self object. They also leave nodeObject pointing at that entry.
        string target = targetArray[index];

        //各種目印無効オブジェクト
        nodeObject = ArrayUtil.getNodeObject(nodeObjectArray, target);

        //画面の背景とメニューに表示できるかどうか
        if (nodeObject.visible)
        {
            nodeObject.self.AddComponent<BoxCollider>();
        }
    }
	
	private void removeColliderTarget(string [] targetArray){
		//目印無効オブジェクト要素の削除
		foreach (string target in targetArray) {
			// Destroy takes effect at the end of the frame and removes the first BoxCollider found
			// on each object.
			GameObject obj = GameObject.Find(target);
			Destroy (obj.GetComponent<BoxCollider>());
		}	
	}
	
	private void removeColliderTargetWithIndex(string [] targetArray , int index){
		string target = targetArray [index];
		
		//各種目印無効オブジェクト
		nodeObject = ArrayUtil.getNodeObject (nodeObjectArray,target);
		Destroy (nodeObject.self.GetComponent<BoxCollider>());
	}

    /// <summary>
    /// 壁紙データを購入できるか
    /// </summary>
    public bool isBuyWallpaper()
    {
        // Uses the prices stored by the last item tap.
        return gameData.hasMoneySeason(this.workMoney_);
    }

    public StructWallData getSaveWallpaoer()
    {
        // Maps the wallpaper back to its id by undoing the shift past 40. For example, itemIndex
        // 172 gives 42 and StructWallData(43), while 40 is not shifted and gives 41.
        int wallId = GameDataTable.itemTable_[this.wpItemIndex].itemIndex;
        if (wallId > 40)
        {
            wallId = wallId - 170 + 40;
        }
        return new StructWallData(wallId + 1);
    }

    public void saveBuyWallPaper()
    {
        // Deducts the prices from the last tap, marks the wallpaper flag 2 and saves at once.
        gameData.subMoneySeason(this.workMoney_);
        //広告として見てもらえるように購入済みにしておく
        gameData.setItemFlagAtIndex(GameDataTable.itemTable_[this.wpItemIndex].itemIndex, 2);
        this.dataSave.save();
    }
}
