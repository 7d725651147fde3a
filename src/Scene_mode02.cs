/*
 * Runs the collection screen. Awake builds the layout, fits the camera and, when the player
 * arrives from the new-species button, preselects that species' page and slot. Update then polls
 * public flags and fade states each frame, while handlers such as onBackButtonClick and
 * compModeNext are called from outside. Species are numbered from 1, and slot i of page p shows
 * species p*6+i+1, so pageNow, selectedTagId and those numbers must stay in step. The completion
 * sequence is driven by compStep and starts only when input is on and no dialog or detail is open.
 */
using System.Collections;
using System.Xml;
using UnityEngine;

/// <summary>
/// 図鑑モード。見つけた種類を１ページ６つのサムネイルで見せ、タップで詳細を開く。
/// 初回は解説の案内、全種類発見（gameFlag 4 が 0）ならコンプリート演出を１回行う。
/// </summary>
public class Scene_mode02 : MonoBehaviour {
	private const int PAGE_ITEM_NUM = 6;
	/// <summary>
	/// Ceiling of INSECT_MAX / 6. With INSECT_MAX 20, (20 + 5) / 6 = 4 pages, and the last page
	/// holds species 19 and 20.
	/// </summary>
	private const int PAGE_MAX = (Const.INSECT_MAX + PAGE_ITEM_NUM - 1) / PAGE_ITEM_NUM;

	private Hashtable spriteHt;
	private SceneWorkUtil sceneWork;
	private GameData gameData;

	private int pageNow;									// 現在ページ（0〜）
	private int compStep;									// コンプリート演出 0:なし 1:コンプリート 2:バナー 3:終了
	private bool startTutorialFlg;							// フェードイン後に解説の案内を出す
	private bool backKeyWait;								// 戻るキーが離れるのを待つ

	public ArrayList nodeObjectArray { get; set; }
	public bool[] pageActive { get; private set; }			// サムネイル毎に発見済みか
	public int selectedTagId { get; set; }					// 選ばれたサムネイル（0〜5）
	public bool detailFlg { get; set; }						// 詳細表示中
	public bool thumbnailClickFlag { get; set; }			// 選ばれた詳細を表示済み
	public bool leftArrowFlg { get; set; }
	public bool rightArrowFlg { get; set; }
	public bool dialogEventOnFlg { get; set; }				// 解説・コンプリートのダイアログ中
	public bool tutorialInFlg { get; set; }					// 解説の案内済み

	void Awake () {
		GetComponent<MotionTimer>().init();

		RaCameraOrthoUtil.InitParam prm = new RaCameraOrthoUtil.InitParam();
		prm.appWidth = 640;
		prm.appHeight = 960;
		prm.posAlign = RaCameraOrthoUtil.ALIGN_ENUM.A_CENTER_MIDDLE;
		// orthographicSize = max(480, 320 / aspect). On a 640x1136 screen, 320 / (640/1136) = 568
		// beats 480, so the full 640 width stays visible.
		RaCameraOrthoUtil.fit(GetComponent<Camera>(), prm);

		sceneWork = new SceneWorkUtil();
		gameData = GameData.getInstance();
		SoundUtil.createComponentAudioSource();

		sceneWork.createBlackMatSprite();//暗転用Spriteとmaterialを用意する
		// true starts the fade; Update calls it with false each frame to read its state.
		GetComponent<Scene_mode_base>().seqFadeIn(true);

		//レイアウトファイルから生成
		ReadProcessXml xmlManager = new ReadProcessXml();
		XmlElement doc = xmlManager.parseXml("layout/layout_mode02");
		spriteHt = new Hashtable();
		xmlManager.splitLayoutModel("mode02/", spriteHt, doc);
		// The name must match a model's name attribute in layout_mode02.
		sceneWork.createGameObjectAuto(spriteHt, "レイアウト", true);
		nodeObjectArray = sceneWork.nodeObjectArray;
		sceneWork.appliesHierarchy(nodeObjectArray);

		// Covers only the six slots of the current page; updatePageNow refills it.
		pageActive = new bool[PAGE_ITEM_NUM];
		pageNow = 0;
		compStep = 0;
		backKeyWait = false;

		// 新種発見ボタンから来たらその種類のページと詳細を開く
		if (gameData.isClickNewSpeciesDiscoverButton && uint.MaxValue != gameData.newSpeciesDiscoverIndex) {
			int no = (int)gameData.newSpeciesDiscoverIndex;
			// Example: species 8 gives page 7 / 6 = 1 and slot 7 % 6 = 1, and Update later opens
			// 1*6 + 1 + 1 = 8.
			pageNow = (no - 1) / PAGE_ITEM_NUM;
			selectedTagId = (no - 1) % PAGE_ITEM_NUM;
			thumbnailClickFlag = false;
			detailFlg = true;
			// Cleared so that a later visit opens normally on page 0.
			gameData.isClickNewSpeciesDiscoverButton = false;
		}
		// Must run after pageNow is chosen so that the right page is drawn.
		updatePageNow();

		// 初回は解説の案内
		tutorialInFlg = (0 != gameData.gameFlagAtIndex(3));
		// The tutorial waits until the fade-in ends; Update starts it.
		startTutorialFlg = !tutorialInFlg;

		AbMobManager.getInstance().showBannerView();
		GetComponent<Scene_mode_base>().AdjustPositionSomeObject(GetComponent<Camera>(), nodeObjectArray, false);
	}

	private void OnApplicationQuit() {
		AbMobManager.getInstance().stopBannerView();
		DataSave savedata = new DataSave();
		savedata.save();
	}

	private void OnApplicationPause(bool pause) {
		if (pause) {
			AbMobManager.getInstance().stopBannerView();
			DataSave savedata = new DataSave();
			savedata.save();
		} else {
			// The banner stays hidden on resume while the how-to pages are open.
			if (!GetComponent<seqToTutorial>().tutorial_active()) {
				AbMobManager.getInstance().showBannerView();
			}
		}
	}

	void Update () {
		gameData.secUpDate(null);
		Scene_mode02_MouseClick mouseClick = GetComponent<Scene_mode02_MouseClick>();

		// フェードインが終わったら入力を有効
		if (Scene_mode_base.SEQ_FADE_STATE_END == GetComponent<Scene_mode_base>().seqFadeIn(false)) {
			mouseClick.mouseClickOn = true;
			if (startTutorialFlg) {
				startTutorialFlg = false;
				dialogEventOnFlg = true;
				mouseClick.startTutorial();
			}
		}
		if (Scene_mode_base.SEQ_FADE_STATE_END == GetComponent<Scene_mode_base>().seqFadeOut(false)) {
			mouseClick.nextFlg = true;
		}
		// Nothing below runs during the fade-out, so no page turn, detail or completion can begin
		// mid-transition.
		if (GetComponent<Scene_mode_base>().IsExecFadeOut()) {
			return;
		}

		// 戻るキーで詳細を閉じた後、離されたら次の戻るを受け付ける
		if (backKeyWait && !Input.GetKey(KeyCode.Escape)) {
			backKeyWait = false;
			mouseClick.backButtonFlg = false;
		}

		// ページ送り（端で一周）
		if (leftArrowFlg || rightArrowFlg) {
			// Left adds PAGE_MAX-1 instead of subtracting 1, which keeps the value non-negative.
			// From page 0, (0 + PAGE_MAX-1) % PAGE_MAX gives the last page.
			pageNow = (pageNow + (rightArrowFlg ? 1 : PAGE_MAX - 1)) % PAGE_MAX;
			leftArrowFlg = false;
			rightArrowFlg = false;
			updatePageNow();
			mouseClick.arrowBusyFlag = false;
		}

		// 詳細を開く
		if (detailFlg && !thumbnailClickFlag) {
			// Set first, so the detail opens once per detailFlg. Example: page 2, slot 3 opens
			// species 2*6 + 3 + 1 = 16.
			thumbnailClickFlag = true;
			prvOpenDetail(pageNow * PAGE_ITEM_NUM + selectedTagId + 1);
		}

		// 全種類発見でコンプリート演出
		if (tutorialInFlg && !dialogEventOnFlg && !detailFlg && 0 == compStep && mouseClick.mouseClickOn &&
			0 == gameData.gameFlagAtIndex(4) && prvIsAllFound()) {
			// compModeNext moves this to 2 and then 3; any value but 0 keeps the sequence from
			// starting again.
			compStep = 1;
			dialogEventOnFlg = true;
			prvSetVisible("・コンプリート", true);
			mouseClick.compClickOn();
			// OKでコンプリートボタンが押せるようになる（イベント1）
			GetComponent<Scene_mode_base>().seqDialogProcess(2, 2, 1, 2, TextUtil.getTargetString("mode02.コンプ達成"));
		}
	}

	/// <summary>
	/// 現在ページのサムネイルを更新
	/// </summary>
	public void updatePageNow() {
		for (int i = 0; i < PAGE_ITEM_NUM; i++) {
			int no = pageNow * PAGE_ITEM_NUM + i + 1;
			pageActive[i] = (no <= Const.INSECT_MAX) && (0 != gameData.bornFlagAtIndex(no));
			prvSetVisible("・サムネイル_" + (i + 1), pageActive[i]);
			// Slots past INSECT_MAX on the last page show neither the thumbnail nor the question
			// mark.
			prvSetVisible("・はてな_" + (i + 1), !pageActive[i] && no <= Const.INSECT_MAX);
			if (pageActive[i]) {
				// "D2" pads to two digits, so species 7 loads zukan_s_07.
				CreateGameObject.changeTextur(ArrayUtil.getNodeObject(nodeObjectArray, "・サムネイル_" + (i + 1)).self, "mode02/thumbnail/zukan_s_" + no.ToString("D2"));
			}
		}
	}

	/// <summary>
	/// 詳細を閉じる
	/// </summary>
	public void onBackButtonClick() {
		if (!detailFlg) {
			return;
		}
		Scene_mode02_MouseClick mouseClick = GetComponent<Scene_mode02_MouseClick>();
		detailFlg = false;
		prvSetVisible("・詳細枠", false);
		prvSetVisible("・詳細画像", false);
		prvSetVisible("・戻る:有効", false);
		// textGui is shared by the detail and completion texts, so it is cleared and reset here.
		GameObject.Find("textGui").GetComponent<TextMesh>().text = "";
		TextUtil.setDefoultParam(GameObject.Find("textGui"));
		mouseClick.removeColliderBackButton();
		mouseClick.setColliderArrows();
		mouseClick.backButtonWaitFlg = false;
		// Update clears the back-button flag once Escape is up.
		backKeyWait = true;
	}

	/// <summary>
	/// コンプリート演出を進める
	/// </summary>
	public void compModeNext() {
		// For any other step the switch does nothing, but compStep still advances.
		switch (compStep) {
		case 1:		// コンプリート → クリアバナー
			prvSetVisible("・コンプリート", false);
			prvSetVisible("・図鑑クリアバナー:有効", true);
			GetComponent<Scene_mode02_MouseClick>().setColliderMouseTargetComp2();
			GameObject textGui = GameObject.Find("textGui");
			textGui.GetComponent<TextMesh>().text = TextUtil.getTargetString("mode02.図鑑クリア");
			textGui.transform.position = new Vector3(0f, 240f, -20f);
			break;
		case 2:		// 終了（栽培画面で告知、お店で壁紙解放）
			prvSetVisible("・図鑑クリアバナー:有効", false);
			GameObject.Find("textGui").GetComponent<TextMesh>().text = "";
			gameData.setGameFlagAtIndex(4, 1);
			break;
		}
		compStep++;
	}

	/// <summary>
	/// 押されたもの 1:図鑑クリアバナー 3:とじるボタン
	/// </summary>
	public void compClickNum(int num) {
		if (1 == num) {
			// 特典の案内の後で再見（イベント2）
			GetComponent<Scene_mode_base>().seqDialogProcess(2, 2, 2, 2, TextUtil.getTargetString("mode02.クリア特典"));
		} else {
			GetComponent<Scene_mode02_MouseClick>().eventSelect(2, true);
		}
	}

	private void prvOpenDetail(int no) {
		Scene_mode02_MouseClick mouseClick = GetComponent<Scene_mode02_MouseClick>();
		prvSetVisible("・詳細枠", true);
		prvSetVisible("・詳細画像", true);
		prvSetVisible("・戻る:有効", true);
		CreateGameObject.changeTextur(ArrayUtil.getNodeObject(nodeObjectArray, "・詳細画像").self, "mode02/detail/zukan_l_" + no.ToString("D2"));
		// 番号と収穫数
		GameObject textGui = GameObject.Find("textGui");
		// The format string receives the species number as {0} and its cropFlagAtINdex count as
		// {1}.
		textGui.GetComponent<TextMesh>().text = string.Format(TextUtil.getTargetString("mode02.詳細"), no, gameData.cropFlagAtINdex(no));
		textGui.transform.position = new Vector3(0f, -160f, -20f);
		mouseClick.Thumbnail_Click_Sound = false;
		// Arrows lose their colliders while the detail shows, so the page cannot change under it.
		mouseClick.removeColliderArrows();
		mouseClick.setColliderBackButton();
		mouseClick.backButtonWaitFlg = true;
	}

	private bool prvIsAllFound() {
		for (int i = 1; i <= Const.INSECT_MAX; i++) {
			if (0 == gameData.bornFlagAtIndex(i)) {
				return false;
			}
		}
		return true;
	}

	private void prvSetVisible(string name, bool flg) {
		NodeObject node = ArrayUtil.getNodeObject(nodeObjectArray, name);
		node.visible = flg;
		// Sets both the node's flag and its renderer, keeping them in step.
		node.self.GetComponent<Renderer>().enabled = flg;
	}
}
