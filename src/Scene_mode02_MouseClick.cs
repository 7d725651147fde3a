/*
 * Turns taps and the Escape key on this screen into actions. A ray is cast from the main camera,
 * and the name of the object it hits is matched against fixed name tables. Whether an object can
 * be clicked depends on whether it has a BoxCollider, found by its object name, and on rayRange,
 * the ray's maximum distance. Update sends input to one of three states: normal play, the tutorial
 * steps driven by tutorialMode, or the completion state entered through compClickOn. Most actions
 * become flags or calls on the Scene_mode02 and Scene_mode_base components of the same object, and
 * a finished fade-out with nextFlg set saves the game data and loads nextSceneName.
 */
using UnityEngine;
using System.Collections;

public class Scene_mode02_MouseClick : MonoBehaviour {
	/// <summary>
	/// Mode indexes passed to modeChange, where each one selects a sprite change and a scene name.
	/// </summary>
	private const int SCENE_MODE00_NUM = 0;
	private const int SCENE_MODE01_NUM = 1;
	private const int SCENE_MODE02_NUM = 2;
	private const int SCENE_MODE03_NUM = 3;

	private NodeObject nodeObject;							// 一つのオブジェクト
	private ArrayList nodeObjectArray;						// オブジェクト一覧

	private MouseClick_MenuChange m_change;					// モード変更用
	private RaycastHit hit;

	private string currentModeSelected;						// 現在のモード
	private string currentModeStands;						// 次のモード

	/// <summary>
	/// Each name must match a GameObject name exactly, because targetMatch compares it with the hit
	/// collider's name and the collider helpers look it up with GameObject.Find; a missing object
	/// makes Find return null, and the next member access throws.
	/// </summary>
	private string[]  mouseTargetMode = new string[] {"・栽培:有効", "・お店:有効", "・図鑑:有効", "・解説:有効" };
	private string[]  mouseTargetArrows = new string[] {"・←:有効", "・→:有効" };
	private string[]  mouseTargetBackButton = new string[] {"・戻る:有効" };
	/// <summary>
	/// The position of a name in this table is the page slot index that selectMouseEvent passes on,
	/// so "※なめこ_1" is slot 0.
	/// </summary>
	private string[]  mouseTargetThumbnail = new string[] { "※なめこ_1", "※なめこ_2", "※なめこ_3", "※なめこ_4", "※なめこ_5", "※なめこ_6"};
	private string[]  mouseTargetBack = new string[] {"・戻る／解説／有効" };
	private string[]  mouseTargetComp = new string[] {"・コンプリート" };
	private string[]  mouseTargetComp2 = new string[] {"・図鑑クリアバナー:有効", "・フルコンブ戻る選択"};
	/// <summary>
	/// Maximum distance of the click raycast in the normal state: 1000 normally, 10 during fades
	/// and mode changes, 70 while the tutorial question dialog is shown.
	/// </summary>
	private int rayRange;

	private GameData gameData;
	private DataSave dataSave;

	/// <summary>
	/// Seconds counted since the app resumed; Update handles no input below 0.5. It starts at 1.0,
	/// so there is no wait at startup.
	/// </summary>
	private float timeWait;
	public int nextSceneNum { private get;set;}			// 次シーン指定用
	public bool mouseClickOn { get; set; }				// クリック範囲を制御
	public bool nextFlg { get; set; }					// 次シーンに遷移するフラグ
	public bool endOn { get; set; }						// アプリケーションを終了
	public bool tutorialClick { get; set; }				// チュートリアル中はクリック禁止
	public bool backButtonFlg { get; set; }				// 戻るボタンが押されたか
	public bool compClick { get; set; }					// 遷移中はクリック禁止
	public bool arrowBusyFlag { get; set; }				// 画像を動かしている間
	public bool backButtonWaitFlg { get; set; }			// Androidの戻るを2回押されると応答無しの対応
	
	private string display;								// tutorialのdisplay命令
	private string nextSceneName;						// 次シーン指定用
	/// <summary>
	/// Current step of the tutorial sequence run in Update.
	/// </summary>
	private int tutorialMode;							// tutorialのラベル

	/// <summary>
	/// Also works as a gate: it is cleared when a thumbnail opens its detail and set again by the
	/// back button, so only one thumbnail opens until back is pressed.
	/// </summary>
	public bool Thumbnail_Click_Sound = true;			// サムネイルが押されたサウント有無
	// Use this for initialization

	void Start () {
		// 初期化
		nodeObject = null;
		nodeObjectArray = null;
		m_change = null;
		currentModeSelected = "・図鑑:選択";
		currentModeStands = "・図鑑:有効";
		nextSceneNum = 0;
		mouseClickOn = false;
		nextFlg = false;
		endOn = false;
		compClick = false;
		tutorialClick = false;
		backButtonFlg = false;
		arrowBusyFlag = false;
		backButtonWaitFlg = false;
		dataSave = new DataSave();
		
		rayRange = 1000;
		Thumbnail_Click_Sound = true;
		timeWait = 1.0f;

		gameData = GameData.getInstance();										// ゲーム情報取得用
		// Requires an object named "Main Camera" that has a Scene_mode02 component; the ArrayList
		// reference is shared with that component, not copied.
		nodeObjectArray = GameObject.Find("Main Camera").GetComponent<Scene_mode02>().nodeObjectArray;		// ゲーム状態取得

		// Mode and arrow objects get colliders only if their renderer is enabled at this point,
		// while thumbnails always get one with a fixed size.
		setColliderTarget(mouseTargetMode);					// モード
		setColliderTarget(mouseTargetArrows);				// 矢印
		setColliderThumbnail ();							// サムネイル

	}

	void OnApplicationPause(bool pause)
	{
		if (pause) {											// home
		} else {
			// Restarting the count on resume gives a half-second lockout, so a touch left over
			// from resuming does not register as a click.
			timeWait = 0.0f;									// 戻ってきたときのタイム
		}
	}

	// Update is called once per frame
	void Update () {
		// While a fade-out runs, all input is ignored; the save and scene load happen only once
		// nextFlg has been set.
		if (GetComponent<Scene_mode_base> ().IsExecFadeOut ()) {
			if (nextFlg) {
				dataSave.readGameData();
				dataSave.save();

				Resources.UnloadUnusedAssets();
				Application.LoadLevel (nextSceneName);
			}
		} else {
			// The wait ends after 0.5 seconds of frames, e.g. about 30 frames at 60 fps.
			if (0.5f > timeWait) {					// 戻ってきたとき
				timeWait += Time.deltaTime;
			} else {
				if (mouseClickOn) {
					if (!tutorialClick && !compClick) {
						// GetKey stays true for every frame the key is held, so backButtonFlg
						// makes Escape act once until eventSelect or the tutorial's last step
						// clears it. With backButtonWaitFlg set it acts like the on-screen back
						// button; otherwise it fades out toward Scene_mode00S.
						if (!backButtonFlg && Input.GetKey (KeyCode.Escape)) {
							if (backButtonWaitFlg && !GetComponent<Scene_mode_base> ().startFlg) {
								backButtonFlg = true;
								onBackButtonClick ();						// 押されたイベント

							} else if(!GetComponent<Scene_mode_base> ().startFlg){
								backButtonFlg = true;
								nextSceneName = "Scene_mode00S";
								rayRange = 10;
								GetComponent<Scene_mode_base>().seqFadeOut(true);
								// Returning skips the click raycast for this frame.
								return; //フラグがたっているので何かを抜けるしかない
							}

						}

						// 通常
						if (Input.GetMouseButtonDown (0)) {
							Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
							
							// Limiting the ray to rayRange means that during a fade, with a range
							// of 10, only objects within 10 units can be hit.
							if (Physics.Raycast (ray, out hit, rayRange)) {
								targetMatch(hit);
								
							} else {
							}
						}
					} else if (tutorialClick && !compClick){				// 解説実行
						// Steps run 0 → 1 → 11 → 2 → 3 → 4 when the reader accepts, or 0 → 1 → 3 →
						// 4 when they decline; step 4 clears tutorialClick, so no later step is
						// reached.
						switch (tutorialMode) {
						case 0:												// 解説を読むか
							display = TextUtil.getTargetString("mode02.解説を読む？");
							GetComponent<Scene_mode_base>().seqDialogProcess(2, 0, -1, -1, display, 1);
							rayRange = 70;									// 小さめに
							tutorialMode++;
							break;
						case 1:
							if (!GetComponent<Scene_mode_base>().Dialog_active()) {
								// A true status closes the dialog and moves to showing the
								// tutorial, and a false one jumps straight to the closing message
								// of step 3.
								if (GetComponent<Scene_mode_base>().Dialog_GetStatus()){
									GetComponent<Scene_mode_base>().seqDialogClose ();
									tutorialMode = 11;
								} else {
									display = TextUtil.getTargetString("mode02.後で読む");			// 締めの言葉
									tutorialMode = 3;
								}
							}
							break;
						case 11:
							if (!GetComponent<Scene_mode_base> ().Dialog_active ()) {
								GetComponent<seqToTutorial>().tutorial_push (2, 0f);			// 解説表示
								AbMobManager.getInstance().stopBannerView ();
								tutorialMode = 2;
							}
							break;
						case 2:
							// The banner stopped in step 11 is shown again here, and display is
							// set for the closing dialog that step 3 opens.
							if (!GetComponent<seqToTutorial>().tutorial_active()){			// 終了待ち
								AbMobManager.getInstance().showBannerView ();
								display = TextUtil.getTargetString("mode02.再度読む");
								tutorialMode++;
							}
							break;
						case 3:												// 後で読む
							GetComponent<Scene_mode_base>().seqDialogProcess(2, 2, -1, -1, display);
							tutorialMode++;
							break;
						case 4:
							if (!GetComponent<Scene_mode_base>().Dialog_active()){
								// Restores normal play: page state is refreshed, the full ray
								// range is restored and backButtonFlg is cleared so Escape works
								// again.
								gameData.setGameFlagAtIndex(3, 1);						// 操作法確認
								GetComponent<Scene_mode02>().dialogEventOnFlg = false;
								GetComponent<Scene_mode02>().updatePageNow();
								GetComponent<Scene_mode02>().tutorialInFlg = true;
								rayRange = 1000;
								backButtonFlg = false;
								tutorialClick = false;
								tutorialMode++;
							}
							break;
						}
					
					} else if (compClick) {									// 遷移中
						if (Input.GetMouseButtonDown (0)) {
							Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
							
							if (Physics.Raycast (ray, out hit, 1000)) {
								compMatch(hit);
								
							} else {
							}
						}

						if (!GetComponent<Scene_mode_base>().Dialog_active()) {
							// Escape here saves and loads the title scene directly, without any
							// fade-out.
							if (Input.GetKey (KeyCode.Escape) && !backButtonFlg) {					// Androidの戻る
								backButtonFlg = true;
								
								dataSave.readGameData();
								dataSave.save();
								AbMobManager.getInstance().stopBannerView();
								
								Resources.UnloadUnusedAssets();
								Application.LoadLevel("Scene_titleS");			// タイトル画面
								return;
							}
						}
					}
				}
			}


		}	// !fadeon
	}

	/*
	 * オブジェクトが判断しているかどうか
	 */
	private void targetMatch(RaycastHit hit) {
		// モード
		foreach (string targetName in mouseTargetMode) {
			// All four tables are checked and every name in them is different, so a click fires at
			// most one event.
			if (hit.collider.gameObject.name.Equals(targetName)) {
				selectMouseEvent (targetName);
			}
		}
		// 矢印キー
		foreach (string targetName in mouseTargetArrows) {
			if (hit.collider.gameObject.name.Equals(targetName)) {
				selectMouseEvent (targetName);
			}
		}
		// 戻る
		foreach (string targetName in mouseTargetBackButton) {
			if (hit.collider.gameObject.name.Equals(targetName)) {
				selectMouseEvent (targetName);
			}
		}
		// サムネイル
		foreach (string targetName in mouseTargetThumbnail) {
			if (hit.collider.gameObject.name.Equals(targetName)) {
				selectMouseEvent (targetName);
			}
		}

	}

	/*
	 * 実際にイベント選択
	 */
	private void selectMouseEvent(string targetName){
		// "・図鑑:有効" is in mouseTargetMode but has no case here, so clicking it does nothing.
		switch (targetName) {
		
		case "・お店:有効":
			modeChange(SCENE_MODE01_NUM);
			break;
		case "・栽培:有効":
			modeChange(SCENE_MODE00_NUM);
			break;
		case "・解説:有効":
			modeChange(SCENE_MODE03_NUM);
			break;
		case "・←:有効":
			onLeftArrowClick();
			break;
		case "・→:有効":
			onRightArrowClick();
			break;
		case "・戻る:有効":
			onBackButtonClick();
			break;
		case "※なめこ_1":
			onThumbnailClick(0);
			break;
		case "※なめこ_2":
			onThumbnailClick(1);
			break;
		case "※なめこ_3":
			onThumbnailClick(2);
			break;
		case "※なめこ_4":
			onThumbnailClick(3);
			break;
		case "※なめこ_5":
			onThumbnailClick(4);
			break;
		case "※なめこ_6":
			onThumbnailClick(5);
			break;
		}
	}

	/*
	 * 左矢印ボタンが押されたイベント
	 */
	private void onLeftArrowClick() {
		// arrowBusyFlag blocks further arrow and thumbnail clicks; within this class it is only
		// cleared in Start, so another component must reset it through its public setter.
		if (!arrowBusyFlag) {
			SoundUtil.soundPlayOnShotNamekoSE (2);

			arrowBusyFlag = true;									// 画像を動かす時に一時的なもの
			GetComponent<Scene_mode02>().leftArrowFlg = true;
		}
	}

	/*
	 * 右矢印ボタンが押されたイベント
	 */
	private void onRightArrowClick() {
		if (!arrowBusyFlag) {
			SoundUtil.soundPlayOnShotNamekoSE (2);

			arrowBusyFlag = true;									// 画像を動かす時に一時的なもの
			GetComponent<Scene_mode02>().rightArrowFlg = true;
		}
	}

	/*
	 * 戻るボタンが押されたイベント
	 */
	private void onBackButtonClick(){
		SoundUtil.soundPlayOnShotNamekoSE (1);

		Thumbnail_Click_Sound = true;
		// Setting Thumbnail_Click_Sound again lets the next thumbnail click open a detail.
		GetComponent<Scene_mode02>().onBackButtonClick();
	}

	/*
	 * サムネイルが押されたイベント
	 */
	private void onThumbnailClick(int number){
		// Ignored while a detail is open or arrows are moving; otherwise the slot must be active
		// in pageActive and the gate still open.
		if (GetComponent<Scene_mode02>().detailFlg) {
			return;											// 画面移動中は終了
		}

		if (arrowBusyFlag) {
			return;
		}

		if (GetComponent<Scene_mode02>().pageActive [number] && Thumbnail_Click_Sound) {
			SoundUtil.soundPlayOnShotNamekoSE (2);
			Thumbnail_Click_Sound = false;
			GetComponent<Scene_mode02>().thumbnailClickFlag = false;
			GetComponent<Scene_mode02>().selectedTagId = number;						// id選択
			GetComponent<Scene_mode02>().detailFlg = true;
		}
	}

	/*
	 * シーン遷移で使用
	 */
	public void rayOff () {
		// A range of 10 leaves hardly anything within reach of the ray.
		rayRange = 10;
	}

	/*
	 * シーン遷移で使用
	 */
	public void rayOn() {
		rayRange = 1000;
	}

	/// <summary>
	/// Update enters the tutorial branch on a later frame, but only while mouseClickOn is true and
	/// compClick is false.
	/// </summary>
	public void startTutorial() {
		tutorialClick = true;
		tutorialMode = 0;
	}

	/*
	 * オブジェクトが判断しているかどうか
	 */
	public void eventSelect(int eventNum, bool returnFlg){
		// Only confirmed results (returnFlg true) are handled, and every handled case clears
		// backButtonFlg so Escape works again.
		if (!returnFlg) {		// Nextはでない
			return;
		}

		switch (eventNum) {
		case 0:
			tutorialClick = true;
			// Sets tutorialClick without resetting tutorialMode, so Update resumes at whatever
			// step tutorialMode currently holds.
			setColliderTarget(mouseTargetBack);					// 解説
			gameData.setGameFlagAtIndex(3, 1);						// 操作法確認
			AbMobManager.getInstance().stopBannerView();			// 広告表示を止める
			backButtonFlg = false;						// trueの次にokが続くことはない
			break;

		case 1:
			setColliderTarget(mouseTargetComp);			// 遷移		
			backButtonFlg = false;
			break;
		case 2:
			TextUtil.setDefoultParam(GameObject.Find("textGui"));
			GetComponent<Scene_mode_base>().seqDialogProcess(2, 2, 11, 2, TextUtil.getTargetString("mode02.再見"));
			backButtonFlg = false;						// trueの次にokが続くことはない
			break;
		case 10:										// 解説の終了ボタン
			GetComponent<Scene_mode02>().dialogEventOnFlg = false;
			GetComponent<Scene_mode02>().updatePageNow();
			rayRange = 1000;
			
			backButtonFlg = false;
			break;
		case 11:
			GetComponent<Scene_mode02>().dialogEventOnFlg = false;
			GetComponent<Scene_mode02>().updatePageNow();
			rayRange = 1000;
			// Clearing compClick returns Update to the normal click state.
			compClick = false;
			backButtonFlg = false;
			break;
		}
		
	}

	/*
	 * 遷移するのでコンプリートのみできる
	 */
	private void compMatch (RaycastHit hit) {
		// The first matching name wins, and the method returns at once.
		foreach (string targetName in mouseTargetComp) {
			if (hit.collider.gameObject.name.Equals(targetName)) {
				selectCompEvent (targetName);
				return;
			}
		}
		foreach (string targetName in mouseTargetComp2) {
			if (hit.collider.gameObject.name.Equals(targetName)) {
				selectCompEvent (targetName);
				return;
			}
		}
		return;
	}

	/*
	 * 実際にイベント選択
	 */
	private void selectCompEvent(string targetName){
		// Each branch removes the colliders of its whole table before calling compModeNext, so the
		// same target cannot fire twice; the banner passes 1 and the close button passes 3 to
		// compClickNum.
		if ("・コンプリート" == targetName) {
			removeColliderTarget(mouseTargetComp);							// 有効解除
			SoundUtil.soundPlayOnShotNamekoSE (2);

			GetComponent<Scene_mode02> ().compModeNext ();				// 演出
		} else if ("・図鑑クリアバナー:有効" == targetName){
			removeColliderTarget(mouseTargetComp2);				// 有効解除
			SoundUtil.soundPlayOnShotNamekoSE (2);
			GetComponent<Scene_mode02> ().compModeNext ();				// 演出
			GetComponent<Scene_mode02> ().compClickNum (1);				// 図鑑クリアバナー
		}
		if ("・フルコンブ戻る選択" == targetName){
			removeColliderTarget(mouseTargetComp2);				// 有効解除
			SoundUtil.soundPlayOnShotNamekoSE (2);
			GetComponent<Scene_mode02> ().compModeNext ();				// 演出
			GetComponent<Scene_mode02> ().compClickNum (3);				// とじるボタン
		}
	}

	/*
	 * クリック範囲をONに設定
	 */
	public void compClickOn(){
		compClick = true;
	}

	/*
	 * クリック範囲をOFFに設定
	 */
	public void compClickOff(){
		compClick = false;
	}

	/*
	 * モード変更
	 */
	private void modeChange(int num){
		// Mode changes are ignored while a dialog or tutorial is active, and whenever the screen
		// is not in a portrait orientation.
		if (GetComponent<Scene_mode_base>().Dialog_active()) {
			return;
		}

		if (GetComponent<seqToTutorial>().tutorial_active()) {
			return;
		}

		bool portraitFlag = (ScreenOrientation.Portrait == Screen.orientation || ScreenOrientation.PortraitUpsideDown == Screen.orientation);
		if (!portraitFlag) {
			return;
		}

		SoundUtil.soundPlayOnShotNamekoSE (2);
		// Cutting the range blocks further clicks during the fade. The MouseClick_MenuChange
		// instance receives both mode names and the node list before its sprite method runs.
		rayRange = 10;
		m_change = new MouseClick_MenuChange ();
		m_change.currentModeSelected = currentModeSelected;					// 現在のモード
		m_change.currentModeStands = currentModeStands;						// 次のモード
		m_change.nodeObjectArray = nodeObjectArray;
	
		switch (num) {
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
			nextSceneName = "Scene_mode03S";			// 解説のときのシーン名
			break;
		}
		
		// Only the fade starts here; Update loads nextSceneName once Scene_mode_base reports the
		// fade-out and nextFlg is set.
		GetComponent<Scene_mode_base>().seqFadeOut(true);
		
	}

	/*
	 * オブジェクトにBoxColliderを追加
	 */
	private void setColliderTarget(string[] targetArray){
		// A collider is added only when the renderer is enabled, and calling this again adds
		// another BoxCollider to the same object.
		foreach (string targetName in targetArray) {
			GameObject obj = GameObject.Find (targetName);

			if (obj.GetComponent<Renderer>().enabled) {
				obj.AddComponent<BoxCollider> ();
			}
		}
	}
	
	/*
	 * オブジェクトにBoxColliderを追加
	 */
	private void setColliderTargetWithIndex(string[] targetArray, int index){
		// Same as setColliderTarget, but looks the object up in nodeObjectArray and uses its
		// visible flag instead of the renderer state.
		string targetName = targetArray [index];
			nodeObject = ArrayUtil.getNodeObject(nodeObjectArray, targetName);
			if (nodeObject.visible) {
				nodeObject.self.AddComponent<BoxCollider>();
			}
	}
	
	/*
	 * オブジェクトのBoxColliderを削除
	 */
	private void removeColliderTarget(string[] targetArray){
		foreach (string targetName in targetArray) {
			GameObject obj = GameObject.Find(targetName);
			// GetComponent returns a single BoxCollider, so each call destroys one collider per
			// object.
			Destroy (obj.GetComponent<BoxCollider> ());
		}
	}
	
	/*
	 * オブジェクトのBoxColliderを削除
	 */
	private void removeColliderTargetWithIndex(string[] targetArray, int index){
		string targetName = targetArray [index];
			nodeObject = ArrayUtil.getNodeObject(nodeObjectArray, targetName);
			Destroy (nodeObject.self.GetComponent<BoxCollider>());
	}

	/*
	 * モードのみ有効
	 */
	public void setColliderMode(){
		setColliderTarget(mouseTargetMode);
	}

	/*
	 * モードのみ無効
	 */
	public void removeColliderMode(){
		removeColliderTarget(mouseTargetMode);
	}

	/*
	 * 矢印のみ有効
	 */
	public void setColliderArrows(){
		setColliderTarget(mouseTargetArrows);
	}

	/*
	 * 矢印のみ無効
	 */
	public void removeColliderArrows(){
		removeColliderTarget(mouseTargetArrows);
	}

	/*
	 * 戻るのみ有効
	 */
	public void setColliderBackButton(){
		setColliderTarget(mouseTargetBackButton);
	}
	
	/*
	 * 戻るのみ無効
	 */
	public void removeColliderBackButton(){
		removeColliderTarget(mouseTargetBackButton);
	}

	/*
	 * コンプリートのみ有効
	 */
	public void setColliderMouseTargetComp(){
		setColliderTarget(mouseTargetComp);
	}
	
	/*
	 * コンプリートのみ無効
	 */
	public void removeColliderMouseTargetComp(){
		removeColliderTarget(mouseTargetComp);
	}

	/*
	 * コンプリートのみ有効
	 */
	public void setColliderMouseTargetComp2(){
		setColliderTarget(mouseTargetComp2);
		
		// The close button gets a collider even when its renderer is disabled, unlike the other
		// names in this table; when it shows, setColliderTarget gave it one already.
		GameObject obj = GameObject.Find ("・フルコンブ戻る選択");
		if (!obj.GetComponent<Renderer>().enabled) {
			obj.AddComponent<BoxCollider> ();
		}
	}
	
	/*
	 * コンプリートのみ無効
	 */
	public void removeColliderMouseTargetComp2(){
		removeColliderTarget(mouseTargetComp2);
	}

	/*
	 * サムネイルの当たり判定の大きさを調整
	 */
	public void setColliderThumbnail(){
		foreach (string targetName in mouseTargetThumbnail) {
			GameObject obj = GameObject.Find(targetName);
			// The size is in the object's local units, 128 by 160 with zero depth; calling this
			// again adds another collider to each thumbnail.
			BoxCollider bc = obj.AddComponent<BoxCollider>();
			bc.size = new Vector3(128.0f, 160.0f,0.0f);
		}
	}

	/*
	 * サムネイルの当たり判定の大きさを戻す
	 */
	public void removeColliderThumbnail(){
		// Destroys one collider per thumbnail, matching the single one added by
		// setColliderThumbnail.
		removeColliderTarget(mouseTargetThumbnail);
	}
}
