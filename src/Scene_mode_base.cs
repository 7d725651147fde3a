/*
 * Runs one modal dialog at a time over a scene, and also provides a full-screen black fade and a
 * helper that lays out scene objects by screen height. Awake builds the dialog objects from the
 * layout XML, records the default button positions and adds every button to the "登場" and "退場"
 * motions. A caller starts a dialog with seqDialogProcess, and Update then drives upDateFrame
 * through numbered steps: build the window and text, play the entry motion, wait for a click or
 * the back key, play the exit motion, and tear down. At the end, the stored event number and
 * returnFlg go to eventSelect on a sibling scene component chosen by the scene number.
 * Close-continue mode keeps the window up so that the next dialog replaces only its text and
 * buttons, until seqDialogClose plays the exit motion.
 */
using UnityEngine;
using System.Collections;
using System.Xml;

public class Scene_mode_base : MonoBehaviour
{
	/// <summary>
	/// Parts that prvSetupDialogPartsTree looks up by name and moves under the chosen window; a
	/// name not found in the scene is skipped.
	/// </summary>
	private readonly string[] dialogParts = { "※はい", "※いいえ", "※メール", "※とじる", "※確認", "※テキスト", "※ＯＫ", "※戻る／ダイアログ" };
	/// <summary>
	/// Button objects that raycast hits are matched against. The ":有効" objects get BoxColliders
	/// while a dialog waits for input. Index 1 is the onYesClick button and index 0 is the
	/// onNoClick one, and Awake relies on that order.
	/// </summary>
	private readonly string[] mouseTargetSelect = { "・いいえ:有効", "・はい:有効" };
	private readonly string[] mouseTargetBack = { "・戻る／ダイアログ:有効" };
	private readonly string[] mouseTargetOK = { "・ＯＫ:有効" };
	private readonly string[] mouseTargetMail = { "・メール:有効", "・とじる:有効" };
	/// <summary>
	/// Pressed-look counterparts of the arrays above. A click handler shows the ":選択" object and
	/// hides the matching ":有効" one, and the dialog steps hide them again.
	/// </summary>
	private readonly string[] mouseTargetSelect_Clicked = { "・いいえ:選択", "・はい:選択" };
	private readonly string[] mouseTargetBack_Clicked = { "・戻る／ダイアログ:選択" };
	private readonly string[] mouseTargetOK_Clicked = { "・ＯＫ:選択" };
	private readonly string[] mouseTargetMail_Clicked = { "・メール:選択", "・とじる:選択" };

	/// <summary>
	/// Scratch slot reused by Awake and by the visibility and collider helpers; it carries no state
	/// from one call to the next.
	/// </summary>
	private NodeObject nodeObject;
	/// <summary>
	/// Node of the window for the current size, looked up in step 0 and made visible in step 1.
	/// </summary>
	NodeObject dialogObject;
	private SceneWorkUtil sceneWork;
	Hashtable baseHt;
	public string dialogName;
	/// <summary>
	/// Motion models read from the layout; "登場" is played on the window at open and "退場" at close.
	/// </summary>
	ArrayList motionItemsDialog;
	ArrayList nodeObjectArrayDialog;
	float fms;
	/// <summary>
	/// Result passed to eventSelect: true from onYesClick, onBackClick, onOkClick and
	/// manualClickYes; false from onNoClick, onCloseClick and seqDialogClose. onMailClick leaves it
	/// as it was.
	/// </summary>
	bool returnFlg;
	/// <summary>
	/// Request stored by seqDialogProcess. Size 0 to 4 picks the window. Type picks the buttons: 0,
	/// 4 and 9 use the "・はい"/"・いいえ" pair, 1 back, 2 OK, 3 mail and close, and 10 a progress bar
	/// with no buttons. The scene mode picks who gets the result.
	/// </summary>
	int nowDialogSize;
	int nowDialogType;
	int nowSceneMode;
	string nowDispString;
	/// <summary>
	/// Type of the last finished dialog; a continued dialog uses it to hide the previous buttons.
	/// </summary>
	int oldDialogType;
	RaycastHit hit;
	int waitCount;
	/// <summary>
	/// Set by every click handler and by manualClickYes; step 20 waits for it before closing.
	/// </summary>
	bool countFlg;
	/// <summary>
	/// Step of upDateFrame: -1 idle, 0 setup, 1 show and start entry, 10 entry running, 11 enable
	/// input, 20 wait for a click, 30 stay or close after a short wait, 31 exit running, 40 tear
	/// down and report.
	/// </summary>
	int nowMode;
	int eventNum;
	/// <summary>
	/// Layout positions of the "・はい:有効", "・いいえ:有効" and "・ＯＫ:有効" buttons, read once in Awake and
	/// used by moveClickBox as baselines.
	/// </summary>
	Vector3 defaultPosYes;
	Vector3 defaultPosNo;
	Vector3 defaultPosCenter;
	bool textFadeFlg;
	/// <summary>
	/// Window object found in step 0 and kept afterwards; a continued dialog reuses it without
	/// looking it up again.
	/// </summary>
	GameObject window;
	/// <summary>
	/// Seconds counted since a resume. It starts at 1.0, so no wait happens after Awake.
	/// </summary>
	float timeWait;
	private EffectUtil effect;
	/// <summary>
	/// Full-screen sprite used by both fades; Awake makes it opaque, so the scene starts black
	/// until seqFadeIn runs.
	/// </summary>
	private GameObject blackSprite;
	/// <summary>
	/// Step counters for seqFadeIn and seqFadeOut; 0 means not armed.
	/// </summary>
	private int statusFi;
	private int statusFo;
	/// <summary>
	/// While false, the back key is honoured once. Step 11 clears it. One back-key action, or the
	/// close in step 30, sets it again, so holding the key fires only once.
	/// </summary>
	private bool backButtonFlg;
	/// <summary>
	/// dModeCloseContinue ends a dialog without the exit motion and without removing the window,
	/// text or buttons.
	/// </summary>
	public enum dMode
	{
		dMOdeNormal = 0,
		dModeCloseContinue = 1,
	}
	/// <summary>
	/// Mode asked for the running dialog. Step 40 copies it into nowdialogMode. The close-continue
	/// checks in steps 0 and 1 and in seqDialogClose read nowdialogMode, which is the mode the
	/// previous dialog ended with.
	/// </summary>
	private int dialogMode;
	private int nowdialogMode;
	/// <summary>
	/// Set only by onMailClick; step 30 then re-arms the buttons instead of closing.
	/// </summary>
	private bool bNoCloseWindow;
	private bool bSelectSendMail;
	
	/// <summary>
	/// Exists only while a type 9 dialog is open: created in step 0 and destroyed when the exit
	/// motion ends.
	/// </summary>
	private BgsInputParts m_BgsInputParts;
	/// <summary>
	/// Exists only while a type 10 dialog is open, with the same lifetime as m_BgsInputParts.
	/// </summary>
	private ProgressBarController m_ProgressBarCtrl;

	GameObject m_textWork;
	/// <summary>
	/// Text canvas of the current dialog, created in step 0 and parented to the window.
	/// </summary>
	GameObject m_textDialog;
	int tctr;
	
	/// <summary>
	/// Update runs upDateFrame only while this is true. seqDialogProcess and seqDialogClose set it,
	/// and step 40 clears it.
	/// </summary>
	public bool startFlg { get;set;}
	/// <summary>
	/// True from dialog setup in step 0 until the result is reported in step 40.
	/// </summary>
	public bool dialogEventFlg { get;set;}
	/// <summary>
	/// True from step 11 until step 30 closes the dialog, the span in which buttons accept input.
	/// </summary>
	public bool dialogWaitFlg { get; private set; }
	/// <summary>
	/// Frame time copied by Update after the resume wait.
	/// </summary>
	public float deltaPosition{ get;set;}
	/// <summary>
	/// Filled by onYesClick from the input parts of a type 9 dialog; it is still readable after the
	/// dialog closes.
	/// </summary>
	public StructBgsUidAndPassword bgsUidAndPwd { get; private set; }

	/// <summary>
	/// Scene number that routes the result to Scene_title in step 40; 1 and 2 route to the mode01
	/// and mode02 click components.
	/// </summary>
	public const int TITLE_SECENE_NUM = 10;
	/// <summary>
	/// Type 4 behaves like type 0 except that the back key counts as onYesClick rather than
	/// onNoClick.
	/// </summary>
	public const int DIALOG_TYPE_YESNO_ANDOROID_BACKKEY_YES = 4;
	// What seqFadeIn and seqFadeOut return when the fade is done.
	public const int SEQ_FADE_STATE_END = 3;
	// Dialog size 4: the progress window "・プログレス".
	public const int DIALOG4P_YESNO_PROGRESS = 4;
	// Dialog sizes by use; yes-no uses size 2 ("・大") as every other yes-no dialog does.
	public enum Select_num
	{
		YESNO = 2,
	}
	
	/// <summary>
	/// Prepares everything a dialog needs before one can open. The lookups of the three default
	/// positions assume those button objects exist in the layout.
	/// </summary>
	void Awake() {
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		sceneWork = new SceneWorkUtil();
		baseHt = null;
		motionItemsDialog = null;
		nowMode = -1;
		dialogName = "";
		nowSceneMode = 0;
		deltaPosition = 0.0f;
		startFlg = false;
		countFlg = false;
		waitCount = 0;
		bNoCloseWindow = false;
		bSelectSendMail = false;
		eventNum = 0;
		defaultPosYes = new Vector3();
		defaultPosNo = new Vector3();
		defaultPosCenter = new Vector3();
		m_textWork = null;
		m_textDialog = null;
		m_BgsInputParts = null;
		m_ProgressBarCtrl = null;
		dialogEventFlg = false;
		timeWait = 1.0f;
		backButtonFlg = true;
		dialogMode = (int)dMode.dMOdeNormal;
		oldDialogType = 0;
		nowdialogMode = (int)dMode.dMOdeNormal;

		// In development builds a single persistent debug object is made; the Find check stops a
		// second copy after a scene load.
		if (Debug.isDebugBuild && (null == GameObject.Find("__DebugObject__"))) {
			GameObject go = new GameObject("__DebugObject__");
			go.AddComponent<DebugUtil>();
			DontDestroyOnLoad(go);
		}
		
		// シーンワーククラス生成
		sceneWork = new SceneWorkUtil();
		
		// 効果クラス生成
		this.effect = new EffectUtil();
		
		this.blackSprite = sceneWork.createBlackSprite();
		this.effect.fadeSetAlphaLevelBlack(this.blackSprite, 1.0f);

		this.statusFi = 0;
		this.statusFo = 0;

		// The parsed layout fills baseHt and motionItemsDialog. createGameObjectAuto then builds
		// the "ダイアログ" objects, whose nodes stay in nodeObjectArrayDialog for every later name
		// lookup.
		ReadProcessXml readProcessXml = new ReadProcessXml();
		XmlElement layout = readProcessXml.parseXml("layout/layout_dialog");
		baseHt = new Hashtable();
		readProcessXml.splitLayoutModel("common/", baseHt, layout);
		motionItemsDialog = readProcessXml.motionItems;

		// 共通の背景を生成
		sceneWork.createGameObjectAuto(baseHt, "ダイアログ", true);
		nodeObjectArrayDialog = sceneWork.nodeObjectArray;
		sceneWork.appliesHierarchy(nodeObjectArrayDialog);

		// オブジェクト情報取得
		nodeObject = sceneWork.seatchNodeObject(nodeObjectArrayDialog, mouseTargetSelect[1]);
		defaultPosYes = nodeObject.self.transform.position;
		nodeObject = sceneWork.seatchNodeObject(nodeObjectArrayDialog, mouseTargetSelect[0]);
		defaultPosNo = nodeObject.self.transform.position;
		nodeObject = sceneWork.seatchNodeObject(nodeObjectArrayDialog, mouseTargetOK[0]);
		defaultPosCenter = nodeObject.self.transform.position;

		// クリック生成
		setJointIntoArrayList(motionItemsDialog, "登場", mouseTargetSelect[1]);
		setJointIntoArrayList(motionItemsDialog, "登場", mouseTargetSelect[0]);
		setJointIntoArrayList(motionItemsDialog, "退場", mouseTargetSelect[1]);
		setJointIntoArrayList(motionItemsDialog, "退場", mouseTargetSelect[0]);
		setJointIntoArrayList(motionItemsDialog, "登場", "・いいえ:選択");
		setJointIntoArrayList(motionItemsDialog, "退場", "・いいえ:選択");
		setJointIntoArrayList(motionItemsDialog, "登場", "・はい:選択");
		setJointIntoArrayList(motionItemsDialog, "退場", "・はい:選択");

		setJointIntoArrayList(motionItemsDialog, "登場", mouseTargetBack[0]);
		setJointIntoArrayList(motionItemsDialog, "退場", mouseTargetBack[0]);
		setJointIntoArrayList(motionItemsDialog, "登場", "・戻る／ダイアログ:選択");
		setJointIntoArrayList(motionItemsDialog, "退場", "・戻る／ダイアログ:選択");
		
		setJointIntoArrayList(motionItemsDialog, "登場", mouseTargetOK[0]);
		setJointIntoArrayList(motionItemsDialog, "退場", mouseTargetOK[0]);
		setJointIntoArrayList(motionItemsDialog, "登場", "・ＯＫ:選択");
		setJointIntoArrayList(motionItemsDialog, "退場", "・ＯＫ:選択");

		setJointIntoArrayList(motionItemsDialog, "登場", mouseTargetMail[1]);
		setJointIntoArrayList(motionItemsDialog, "登場", mouseTargetMail[0]);
		setJointIntoArrayList(motionItemsDialog, "退場", mouseTargetMail[1]);
		setJointIntoArrayList(motionItemsDialog, "退場", mouseTargetMail[0]);
		setJointIntoArrayList(motionItemsDialog, "登場", "・メール:選択");
		setJointIntoArrayList(motionItemsDialog, "退場", "・メール:選択");
		setJointIntoArrayList(motionItemsDialog, "登場", "・とじる:選択");
		setJointIntoArrayList(motionItemsDialog, "退場", "・とじる:選択");

		// The event system is made once and kept across scene loads; a later scene finds it by
		// name and skips this.
		if (null == GameObject.Find("StaticEventSystem"))
		{
			GameObject canvasEventSystem = Instantiate(Resources.Load("prefabs/EventSystem/EventSystem")) as GameObject;
			canvasEventSystem.name = "StaticEventSystem";
			DontDestroyOnLoad(canvasEventSystem);
		}

		// A throwaway text canvas is shown here far back at z 10000 and destroyed in Start; the
		// reason is in the note there.
		m_textWork = Instantiate(Resources.Load("prefabs/Canvas/Canvas")) as GameObject;
		TextUtil.setupTextCanvas(m_textWork);
		TextUtil.setCanvasText(m_textWork, "　");
		m_textWork.transform.position = new Vector3(0, 0, 10000.0f);
	}
	
	/// <summary>
	/// On resume, timeWait goes back to 0, so Update skips dialog and input handling for the next
	/// 0.5 s of frame time, about 30 frames at 60 fps.
	/// </summary>
	void OnApplicationPause(bool pause){
		if (pause) {
		} else {
			//一時停止から復帰した時に実行する処理
			timeWait = 0.0f;
		}
	}

	// Use this for initialization
	void Start () {
		if (null != m_textWork)
		{
			// テキストアセットの場合はじめの１回目がうまく表示されないので、事前にダミー表示を行う
			Destroy(m_textWork);
			m_textWork = null;
		}
	}
	
	// Update is called once per frame
	void Update () {
		SoundUtil.update();

		// Sound updates on every frame; everything below waits out the 0.5 s after a resume.
		if (0.5f > timeWait)
		{
			timeWait += Time.deltaTime;
			return;
		}

		deltaPosition = Time.deltaTime;
		if (startFlg) {
			upDateFrame();
		}

		if (null != m_ProgressBarCtrl)
		{
			m_ProgressBarCtrl.Update();
		}

		// A left click casts a ray of up to 1000 units; targetMatch ignores any hit whose name is
		// not a button name.
		if(Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 1000.0f)) {
				targetMatch(hit);
			}
		}
		
		// 端末のバックキーチェック
		if (Input.GetKey(KeyCode.Escape))
		{
			// GetKey is true on every frame the key is held, and backButtonFlg limits it to one
			// action per wait. Type 4 maps the key to onYesClick; the others go to
			// onEscepeButtonEvent, which does nothing for type 10.
			if (false == backButtonFlg)
			{
				switch( nowDialogType )
				{
				case DIALOG_TYPE_YESNO_ANDOROID_BACKKEY_YES:
					onYesClick();
					break;
				default:
					onEscepeButtonEvent();
					break;
				}
				backButtonFlg = true;
			}
		}
	}
	/// <summary>
	/// Compares the hit object's name with every button name. A match calls selectMouseEvent, which
	/// drops that set's colliders before anything else, so one hit fires one handler. Only the mail
	/// loop returns early.
	/// </summary>
	void targetMatch(RaycastHit hit) {
		foreach (string data in mouseTargetSelect) {
			
			if (hit.collider.gameObject.name.Equals(data)) {
				selectMouseEvent(data);
			}
		}
		
		foreach (string data in mouseTargetBack) {
			
			if (hit.collider.gameObject.name.Equals(data)) {
				selectMouseEvent(data);
			}
		}
		foreach (string data in mouseTargetOK) {
			
			if (hit.collider.gameObject.name.Equals(data)) {
				selectMouseEvent(data);
			}
		}
		foreach (string data in mouseTargetMail) {
			
			if (hit.collider.gameObject.name.Equals(data)) {
				selectMouseEvent(data);
				return;
			}
		}
	}

	/// <summary>
	/// Maps a button name to its handler after removing the colliders of the whole set, so the
	/// other button of a pair cannot be clicked while the dialog closes. Other names do nothing.
	/// </summary>
	void selectMouseEvent(string targetName) {
		switch (targetName) {
		case "・いいえ:有効":
			removeColliderTarget (mouseTargetSelect);
			onNoClick ();
			break;
		case "・はい:有効":
			removeColliderTarget (mouseTargetSelect);
			onYesClick ();
			break;
		case "・戻る／ダイアログ:有効":
			removeColliderTarget (mouseTargetBack);
			onBackClick ();
			break;
		case "・ＯＫ:有効":
			removeColliderTarget (mouseTargetOK);
			onOkClick ();
			break;
		case "・メール:有効":
			removeColliderTarget (mouseTargetMail);
			onMailClick ();
			break;
		case "・とじる:有効":
			removeColliderTarget (mouseTargetMail);
			onCloseClick ();
			break;
		}
	}

	/// <summary>
	/// Ends the dialog with a true result from code, with no sound and no button change. Step 20
	/// picks up countFlg whenever it next runs, so a call made before that point closes the dialog
	/// right after it opens.
	/// </summary>
	public void manualClickYes()
	{
		countFlg = true;
		returnFlg = true;
	}

	/// <summary>
	/// Replaces the text of the dialog; m_textDialog is created in step 0 of each dialog.
	/// </summary>
	public void manualChangeText( string i_Text )
	{
		TextUtil.setCanvasText( m_textDialog, i_Text );
	}

	/// <summary>
	/// Shows the pressed "・いいえ" object, hides the idle one and sets countFlg with a false result;
	/// step 20 then starts the close. The other handlers follow the same pattern with their own
	/// button and result.
	/// </summary>
	void onNoClick(){
		SoundUtil.soundPlayOnShotNamekoSE(1);// クリック音再生
		NodeObject temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・いいえ:選択");
		if (!temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = true;
		}
		temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・いいえ:有効");
		if (temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = false;
		}
		countFlg = true;
		returnFlg = false;
	}

	void onYesClick(){
		SoundUtil.soundPlayOnShotNamekoSE(1);// クリック音再生
		NodeObject temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・はい:選択");
		if (!temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = true;
		}
		temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・はい:有効");
		if (temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = false;
		}
		if (null != m_BgsInputParts)
		{
			// Reads the user id and password before step 31 destroys the input parts at the end of
			// the exit motion.
			bgsUidAndPwd = m_BgsInputParts.CreateUidAndPassword();
		}

		countFlg = true;
		returnFlg = true;
	}

	void onBackClick(){
		SoundUtil.soundPlayOnShotNamekoSE(1);// クリック音再生
		NodeObject temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・戻る／ダイアログ:選択");
		if (!temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = true;
		}
		temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・戻る／ダイアログ:有効");
		if (temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = false;
		}		
		countFlg = true;
		returnFlg = true;
	}


	
	void onOkClick(){
		SoundUtil.soundPlayOnShotNamekoSE(1);// クリック音再生
		NodeObject temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・ＯＫ:選択");
		if (!temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = true;
		}
		temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・ＯＫ:有効");
		if (temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = false;
		}		
		countFlg = true;
		returnFlg = true;
	}

	/// <summary>
	/// Shows the pressed mail button but sets bNoCloseWindow, so step 30 re-arms the dialog instead
	/// of closing it. returnFlg is untouched, and the caller learns of the press through
	/// CheckSelectedSendMailAndDisableFlag.
	/// </summary>
	void onMailClick(){
		SoundUtil.soundPlayOnShotNamekoSE(1);// クリック音再生
		NodeObject temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・メール:選択");
		if (!temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = true;
		}
		temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・メール:有効");
		if (temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = false;
		}
		countFlg = true;
		bNoCloseWindow = true;
		bSelectSendMail = true;
	}

	void onCloseClick(){
		SoundUtil.soundPlayOnShotNamekoSE(1);// クリック音再生
		NodeObject temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・とじる:選択");
		if (!temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = true;
		}
		temp = sceneWork.seatchNodeObject(nodeObjectArrayDialog, "・とじる:有効");
		if (temp.self.GetComponent<Renderer>().enabled) {
			temp.self.GetComponent<Renderer>().enabled = false;
		}
		countFlg = true;
		returnFlg = false;
	}
	
	/// <summary>
	/// Puts one button at its default x and z, with y equal to the "・はい" default y plus point. Box
	/// type 0 uses the はい position, 1 the いいえ position and 2 the ＯＫ position; other types leave the
	/// button alone. Example: a default y of -100 and a point of 20 give y -80 for all three types.
	/// </summary>
	void moveClickBox(NodeObject nodeObject, float point, int boxType){
		Vector3 position = new Vector3();
		switch (boxType) {
			case 0:
				position = defaultPosYes;
				position.x = defaultPosYes.x;
				position.y = defaultPosYes.y + point;
				position.z = defaultPosYes.z;
				nodeObject.self.transform.position = position;
				break;
			
			case 1:
				position = defaultPosNo;
				position.x = defaultPosNo.x;
				position.z = defaultPosNo.z;
				position.y = defaultPosYes.y + point;
				nodeObject.self.transform.position = position;
				break;
			
			case 2:
				position = defaultPosCenter;
				position.x = defaultPosCenter.x;
				position.y = defaultPosYes.y + point;
				nodeObject.self.transform.position = position;
				break;
			default:
				break;
		}
	}
	
	/// <summary>
	/// Picks the box type from the name: a name containing "はい" gets 0, one containing "いいえ" gets
	/// 1, and anything else gets 2. "・いいえ:有効" has no "はい" in it, so it gets 1.
	/// </summary>
	void modeClickBoxWithArray(string[] mouseTarget, float point){
		foreach (string data in mouseTarget) {
			NodeObject target = sceneWork.seatchNodeObject (nodeObjectArrayDialog, data);
			int mojiIndex = data.IndexOf ("はい");
			int mojiIndex2 = data.IndexOf ("いいえ");
			if (mojiIndex >= 0) {
				moveClickBox (target, point, 0);
			} else if (mojiIndex2 >= 0) {
				moveClickBox (target, point, 1);
			} else {
				moveClickBox (target, point, 2);
			}
		}
	}
	/// <summary>
	/// Starts a dialog in normal mode; see the six-argument overload.
	/// </summary>
	public void seqDialogProcess(int dialogSize, int dialogType, int eventNumber, int nowScene, string dispString) {
		seqDialogProcess (dialogSize, dialogType, eventNumber, nowScene, dispString, (int)dMode.dMOdeNormal );
	}
	/// <summary>
	/// Reports whether the mail button was pressed since the last call and clears the flag, so each
	/// press is reported once.
	/// </summary>
	public bool CheckSelectedSendMailAndDisableFlag()
	{
		bool bSelect = bSelectSendMail;
		bSelectSendMail = false;
		return bSelect;
	}
	/// <summary>
	/// Stores the request and sets startFlg; the dialog is built over the following frames by
	/// upDateFrame. A call made while a dialog runs restarts the steps at 0 with the new values.
	/// </summary>
	public void seqDialogProcess(int dialogSize, int dialogType, int eventNumber, int nowScene, string dispString, int mode) {
		nowMode = 0;
		nowDialogSize = dialogSize;
		nowDialogType = dialogType;
		eventNum = eventNumber;
		nowSceneMode = nowScene;
		nowDispString = dispString;
		dialogMode = mode;
		startFlg = true;
	}
	
	/// <summary>
	/// Closes a continued dialog without a report, because scene -1 matches no case in step 40.
	/// </summary>
	public bool seqDialogClose() {
		return seqDialogClose (-1, -1);
	}
	
	/// <summary>
	/// Acts only when the last dialog ended in close-continue mode. It then switches to normal mode
	/// and jumps to step 30 after a 0.1 s wait, so the exit motion plays on the kept window. Step
	/// 40 then removes the text and buttons and reports eventNumber with a false result. In any
	/// other case it does nothing and returns false.
	/// </summary>
	public bool seqDialogClose(int eventNumber, int nowScene) {
		if ((int)dMode.dModeCloseContinue == nowdialogMode) {
			dialogMode = (int)dMode.dMOdeNormal;
			effect.pushWaitWithSecond(0.1f);
			nowMode = 30;
			nowSceneMode = nowScene;
			eventNum = eventNumber;
			returnFlg = false;
			startFlg = true;
			
			return true;
		}
		return false;
	}

	/// <summary>
	/// Runs one step per frame, called from Update while startFlg is true; the steps are listed at
	/// nowMode.
	/// </summary>
	void upDateFrame() {
		switch (nowMode) {
		case 0:
			// Clears any input carried over from the frame that opened the dialog.
			Input.ResetInputAxes();
			nowMode++;
			// When continuing, the old window is kept, so nowDialogSize is ignored. Only the old
			// text is destroyed and the old buttons, chosen by oldDialogType, are hidden.
			if ((int)dMode.dModeCloseContinue == nowdialogMode) {

				Destroy(m_textDialog);
				m_textDialog = null;
				
				switch (oldDialogType) {
				case 0:
				case 4:
					setvisibleFalse(mouseTargetSelect);
					setvisibleFalse(mouseTargetSelect_Clicked);
					break;
				case 1:
					setvisibleFalse(mouseTargetBack);
					setvisibleFalse(mouseTargetBack_Clicked);
					break;
				case 2:
					setvisibleFalse(mouseTargetOK);
					setvisibleFalse(mouseTargetOK_Clicked);
					break;
				case 3:
					setvisibleFalse(mouseTargetMail);
					setvisibleFalse(mouseTargetMail_Clicked);
					break;
				case 9:
					setvisibleFalse(mouseTargetSelect);
					setvisibleFalse(mouseTargetSelect_Clicked);
					break;
				case 10:
					break;
				}
			} else {
				// Maps the size to a window name; a size outside 0 to 4 keeps the previous
				// dialogName.
				switch (nowDialogSize) {
				case 0:
					dialogName = "・小";
					break;
				case 1:
					dialogName = "・中";
					break;
				case 2:
					dialogName = "・大";
					break;
				case 3:
					dialogName = "・特大";
					break;
				case 4:
					dialogName = "・プログレス";
					break;
				}
				// The parts are moved under the window first. The window is then made transparent
				// at full scale while the text is attached.
				dialogObject = sceneWork.seatchNodeObject(nodeObjectArrayDialog,dialogName);
				prvSetupDialogPartsTree();
				window = GameObject.Find (dialogName);
				window.GetComponent<Renderer>().material.color = new Color(1,1,1,0);

				window.transform.localScale = new Vector3(1, 1, 1);
			}
			// A new text canvas is made for each dialog, in black, at y 12 and 100 units in front
			// of the window in z, and hidden until step 1.
			m_textDialog = Instantiate(Resources.Load("prefabs/canvas/canvas")) as GameObject;
			TextUtil.setupTextCanvas(m_textDialog);
			TextUtil.setCanvasTextColor(m_textDialog, new Color(0.0f, 0.0f, 0.0f, 1.0f));
			TextUtil.setCanvasText(m_textDialog, nowDispString);
			m_textDialog.transform.SetParent(window.transform);
			m_textDialog.transform.position = new Vector3(0, 12, window.transform.position.z - 100);
			m_textDialog.SetActive(false);
			
			// Type 9 adds input parts tied to the window. Type 10 attaches a progress bar to
			// "※プログレスBody" and switches the text to white.
			if (nowDialogType == 9) {
				m_BgsInputParts = new BgsInputParts();
				m_BgsInputParts.Initialize(GetComponent<Camera>(), dialogObject.self );
			}
			else if (nowDialogType == 10)
			{
				// プログレス
				m_ProgressBarCtrl = new ProgressBarController();
				m_ProgressBarCtrl.Initialize(GameObject.Find("※プログレスBody"));
				TextUtil.setCanvasTextColor(m_textDialog, new Color(1.0f, 1.0f, 1.0f, 1.0f));
			}

			// A new window starts at y scale 0 before the entry motion; a continued window stays
			// at full scale because step 1 skips that motion.
			if (nowdialogMode != (int)dMode.dModeCloseContinue )
			{
				window.transform.localScale = new Vector3(1, 0, 1);
			}
			else
			{
				window.transform.localScale = new Vector3(1, 1, 1);
			}
			
			window.GetComponent<Renderer>().material.color = new Color(1,1,1,1);
			dialogEventFlg = true;
			break;
		case 1:
			// The text canvas is turned off and on again here, and on every frame of step 10.
			m_textDialog.SetActive(false);
			m_textDialog.SetActive(true);
			nowMode = 10;
			// Pressed-look objects are hidden before the motion starts.
			switch (nowDialogType) {
			case 0:
			case 4:
				setvisibleFalse(mouseTargetSelect_Clicked);
				break;
			case 1:
				setvisibleFalse(mouseTargetBack_Clicked);
				break;
			case 2:
				setvisibleFalse(mouseTargetOK_Clicked);
				break;
			case 3:
				setvisibleFalse(mouseTargetMail_Clicked);
				break;
			case 9:
				setvisibleFalse(mouseTargetSelect_Clicked);
				break;
			case 10:
				m_ProgressBarCtrl.Show(true, false); 
				break;
			default:
				break;
				
			}
			
			MotionModel motionModel;
			MotionValue motionValue;
			// Joint 0 of the entry motion is bound to the chosen window and the motion is started
			// unless it is already moving. A continued dialog skips this and goes to step 11,
			// getting its buttons at once.
			if (nowdialogMode != (int)dMode.dModeCloseContinue )
			{
				motionModel = sceneWork.searchMotionItems(motionItemsDialog, "登場");
				motionModel.m_JointArray[0].bindName = dialogName;
				sceneWork.createMotionControlWithSetMotion(motionModel, nodeObjectArrayDialog);
				motionValue = motionModel.m_ValueArray[0];
				if (!motionValue.movedFlg) {
					sceneWork.setMotionTimer(motionModel);
				}
			}
			else
			{
				nowMode = 11;
			}

			// Shows the idle buttons of the new type. Type 10 shows none, so it has nothing to
			// click and the back key does nothing.
			switch (nowDialogType) {
			case 0:
			case 4:
				setvisibleTrue(mouseTargetSelect);
				setvisibleFalse(mouseTargetSelect_Clicked);
				break;
			case 1:
				setvisibleTrue(mouseTargetBack);
				setvisibleFalse(mouseTargetBack_Clicked);
				break;
			case 2:
				setvisibleTrue(mouseTargetOK);
				setvisibleFalse(mouseTargetOK_Clicked);
				break;
			case 3:
				setvisibleTrue(mouseTargetMail);
				setvisibleFalse(mouseTargetMail_Clicked);
				break;
			case 9:
				setvisibleTrue(mouseTargetSelect);
				setvisibleFalse(mouseTargetSelect_Clicked);
				break;
			case 10:
				break;
			default:
				break;
				
			}
			if (!dialogObject.self.GetComponent<Renderer>().enabled) {
				dialogObject.visible = true;
				dialogObject.self.GetComponent<Renderer>().enabled = true;
			}
			break;
		// Polls the entry motion until framePosition reaches maxPositon, keeping the input parts'
		// scale in step with the window. It then sets them to full scale, stops the timer and
		// moves to step 11.
		case 10:
			m_textDialog.SetActive(false);
			m_textDialog.SetActive(true);
			if (null != m_BgsInputParts)
			{
				m_BgsInputParts.UpdateScale(dialogObject.self.transform.localScale);
			}
			motionModel = sceneWork.searchMotionItems(motionItemsDialog, "登場");
			motionModel.m_JointArray[0].bindName = dialogName;
			if(motionModel.m_ValueArray[0].framePosition >= motionModel.m_ValueArray[0].maxPositon){
				if (null != m_BgsInputParts)
				{
					m_BgsInputParts.UpdateScale(new Vector3(1,1,1));
				}
				sceneWork.removeMotionTimer(motionModel);
				nowMode++;
			}
			break;
		// Input turns on only after the entry motion: colliders on visible buttons, the back key
		// and dialogWaitFlg.
		case 11:
			nowMode = 20;
			selectMouseClickON( nowDialogType );
			backButtonFlg = false;
			dialogWaitFlg = true;
			break;
		// Once a handler sets countFlg, the dialog holds for 0.1 s with the pressed button shown
		// before step 30 acts.
		case 20:
			if (countFlg) {
				effect.pushWaitWithSecond(0.1f);
				nowMode = 30;
			}
			break;
		case 30:
			if (effect.checkWaitWithSecond()) {

				if (bNoCloseWindow)
				{
					// クローズしない
					countFlg = false;
					// Back to step 20 with the colliders re-added and only the idle buttons shown,
					// so the dialog can take another click.
					bNoCloseWindow = false;
					selectMouseClickON( nowDialogType );
					showButtons( true, false );
					nowMode = 20;

				}
				else
				{
					// クローズする
					if (dialogMode != (int)dMode.dModeCloseContinue) {
						// A normal close plays the exit motion and goes to step 31; close-continue
						// skips it and goes straight to step 40, leaving the window up.
						motionModel = sceneWork.searchMotionItems(motionItemsDialog, "退場");
						motionModel.m_JointArray[0].bindName = dialogName;
						sceneWork.createMotionControlWithSetMotion(motionModel, nodeObjectArrayDialog);
						motionValue = motionModel.m_ValueArray[0];
						if (!motionValue.movedFlg) {
							sceneWork.setMotionTimer(motionModel);
						}
						nowMode++;
					} else {
						nowMode = 40;
					}
					
					// In both branches the flags are cleared and the colliders removed, so no
					// click or back key reaches the dialog while it closes.
					countFlg = false;
					bNoCloseWindow = false;
					bSelectSendMail = false;
					dialogWaitFlg = false;
					
					selectMouseClickOFF( nowDialogType );
					backButtonFlg = true;
				}
			}
			break;
		case 31:
			// Polls the exit motion. When it ends, the input parts are shrunk to zero and
			// destroyed, and the progress bar is destroyed too.
			if (null != m_BgsInputParts)
			{
				m_BgsInputParts.UpdateScale(dialogObject.self.transform.localScale);
			}
			motionModel = sceneWork.searchMotionItems(motionItemsDialog, "退場");
			motionModel.m_JointArray[0].bindName = dialogName;
			if(motionModel.m_ValueArray[0].framePosition >= motionModel.m_ValueArray[0].maxPositon){
				if (null != m_BgsInputParts)
				{
					m_BgsInputParts.UpdateScale(new Vector3(0,0,0));
				}
				if (null != m_BgsInputParts)
				{
					m_BgsInputParts.Destroy();
					m_BgsInputParts = null;
				}
				if (null != m_ProgressBarCtrl)
				{
					m_ProgressBarCtrl.Destroy();
					m_ProgressBarCtrl = null;
				}
				sceneWork.removeMotionTimer(motionModel);
				nowMode = 40;
			}
			break;
		case 40:
			// A normal close destroys the text and hides the buttons. Close-continue leaves both
			// for the next dialog's step 0 or for seqDialogClose.
			if (dialogMode != (int)dMode.dModeCloseContinue) {
				Destroy(m_textDialog);
				switch (nowDialogType) {
				case 0:
				case 4:
					setvisibleFalse(mouseTargetSelect);
					setvisibleFalse(mouseTargetSelect_Clicked);
					break;
				case 1:
					setvisibleFalse(mouseTargetBack);
					setvisibleFalse(mouseTargetBack_Clicked);
					break;
				case 2:
					setvisibleFalse(mouseTargetOK);
					setvisibleFalse(mouseTargetOK_Clicked);
					break;
				case 3:
					setvisibleFalse(mouseTargetMail);
					setvisibleFalse(mouseTargetMail_Clicked);
					break;
				case 9:
					setvisibleFalse(mouseTargetSelect);
					setvisibleFalse(mouseTargetSelect_Clicked);
					break;
				}
			}
			// The finished type and mode are kept for the next dialog, and the steps return to
			// idle before the result is sent. eventSelect can therefore open a new dialog from
			// inside the call without it being reset.
			oldDialogType = nowDialogType;
			nowdialogMode = dialogMode;
			startFlg = false;
			nowMode = -1;
			dialogEventFlg = false;
			// Scenes 1 and 2 go to the mode01 and mode02 components and TITLE_SECENE_NUM goes to
			// Scene_title; any other value, such as -1, sends nothing. The matching component must
			// be on this GameObject.
			switch (nowSceneMode) {
			case 1:
				GetComponent<Scene_mode01_MouseClick>().eventSelect(eventNum, returnFlg);
				break;
			case 2:
				GetComponent<Scene_mode02_MouseClick>().eventSelect(eventNum, returnFlg);
				break;
			case TITLE_SECENE_NUM:
				GetComponent<Scene_title>().eventSelect(eventNum, returnFlg);
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Moves each found part under the current window and sets its world y by size: 0 gives -32, 1
	/// gives -90, 2 gives -136, 3 gives -222 and 4 gives 0. The window is held at scale 1 during
	/// the moves and restored after. Each part's local scale is set back after SetParent, so it
	/// keeps its own scale value under the window.
	/// </summary>
	void prvSetupDialogPartsTree(  ) {
		int numOfDialogParts = dialogParts.Length;
		int index = 0;
		GameObject parentObject = null;
		GameObject childObject = null;
		Vector3 saveScale;
		Vector3 saveChildScale;
		Vector3 savePosition;
		float posY = 0;
		switch (nowDialogSize) {
		case 0:
			posY = -32f;
			break;
		case 1:
			posY = -90f;
			break;
		case 2:
			posY = -136f;
			break;
		case 3:
			posY = -222f;
			break;
		case 4:
			posY = 0f;
			break;
		}
		
		// 親オブジェクト情報を確保
		parentObject = GameObject.Find(dialogName);
		saveScale = parentObject.transform.localScale;
		parentObject.transform.localScale = new Vector3(1, 1, 1);
		
		// 親オブジェクトの子供たちを調整する
		for (index = 0; index < numOfDialogParts; index++) {
			// GameObject.Find returns null for a missing or inactive object, and such parts are
			// skipped.
			childObject = GameObject.Find(dialogParts[index]);
			if (null == childObject) {
				continue;
			}
			// スケール調整
			saveChildScale = childObject.transform.localScale;
			childObject.transform.localScale = new Vector3(1, 1, 1);
			
			// 親オブジェクトの子供に登録（スケール調整は１のままで変更しない）
			childObject.transform.SetParent(parentObject.transform);
			childObject.transform.localScale = saveChildScale;
			
			// 位置調整
			savePosition = childObject.transform.position;
			childObject.transform.position = new Vector3(savePosition.x, posY, savePosition.z);
		}
		
		// 親オブジェクトのスケールを戻す
		parentObject.transform.localScale = saveScale;
	}
	
	/// <summary>
	/// Appends to the motion named motionName a joint bound to targetName with the curves of its
	/// first joint. Joint 0 stays the window joint that steps 1, 10 and 30 rebind to dialogName.
	/// </summary>
	void setJointIntoArrayList(ArrayList motionItemsDialog, string motionName, string targetName){
		MotionModel motionModel = sceneWork.searchMotionItems(motionItemsDialog, motionName);
		MotionJoint motionJoint = motionModel.m_JointArray [0];
		MotionJoint motionClick = new MotionJoint ();
		motionClick.curves = motionJoint.curves;
		motionClick.bindName = targetName;
		motionModel.m_JointArray.Add (motionClick);
	}
	
	/// <summary>
	/// Builds one MotionControl for each non-null joint of the model, each given the model's value
	/// array and the node list, and calls setMotion on each.
	/// </summary>
	ArrayList createMotionControl(MotionModel motionModel, ArrayList nodeObjectArray) {
		ArrayList list = new ArrayList();
		
		foreach (MotionJoint motionJoint in motionModel.m_JointArray) {
			if (null == motionJoint) {
				continue;
			}
			MotionControl motionControl = new MotionControl();
			motionControl.m_Value = motionModel.m_ValueArray;
			motionControl.bindName = motionJoint.bindName;
			motionControl.curves = motionJoint.curves;
			motionControl.nodeObjectArray = nodeObjectArray;
			motionControl.setMotion();
			list.Add(motionControl);
		}
		return list;
	}
	
	/// <summary>
	/// Back-key action: the negative or only button of each set, with type 3 using onCloseClick.
	/// Type 10 and unknown types do nothing. Colliders are removed first, as for a click.
	/// </summary>
	public void onEscepeButtonEvent() {
		switch (nowDialogType) {
		case 0:
		case 4:
			removeColliderTarget(mouseTargetSelect);
			onNoClick();
			break;
		case 1:
			removeColliderTarget(mouseTargetBack);
			onBackClick();
			break;
		case 2:
			removeColliderTarget(mouseTargetOK);
			onOkClick();
			break;
		case 3:
			removeColliderTarget(mouseTargetMail);
			onCloseClick();
			break;
		case 9:
			removeColliderTarget(mouseTargetSelect);
			onNoClick();
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Adds colliders to the idle buttons of the given type; setColliderTarget skips nodes not
	/// marked visible, so step 1 must show them first.
	/// </summary>
	void selectMouseClickON( int nowDialogType )
	{
		switch (nowDialogType) {
		case 0:
		case 4:
			setColliderTarget(mouseTargetSelect);
			break;
		case 1:
			setColliderTarget(mouseTargetBack);
			break;
		case 2:
			setColliderTarget(mouseTargetOK);
			break;
		case 3:
			setColliderTarget(mouseTargetMail);
			break;
		case 9:
			setColliderTarget(mouseTargetSelect);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Removes the colliders of the given type's buttons; unknown types do nothing.
	/// </summary>
	void selectMouseClickOFF( int nowDialogType )
	{
		switch (nowDialogType) {
		case 0:
		case 4:
			removeColliderTarget(mouseTargetSelect);
			break;
		case 1:
			removeColliderTarget(mouseTargetBack);
			break;
		case 2:
			removeColliderTarget(mouseTargetOK);
			break;
		case 3:
			removeColliderTarget(mouseTargetMail);
			break;
		case 9:
			removeColliderTarget(mouseTargetSelect);
			break;
		default:
			break;
		}

	}

	/// <summary>
	/// Shows or hides the idle and pressed sets of the current type separately; type 10 and unknown
	/// types have no sets, so nothing changes.
	/// </summary>
	void showButtons( bool i_bShowNormal, bool i_bShowSelect )
	{
		string[] kTargetNormal = null;
		string[] kTargetSelect = null;
		switch (nowDialogType) {
		case 0:
		case 4:
			kTargetNormal = mouseTargetSelect;
			kTargetSelect = mouseTargetSelect_Clicked;
			break;
		case 1:
			kTargetNormal = mouseTargetBack;
			kTargetSelect = mouseTargetBack_Clicked;
			break;
		case 2:
			kTargetNormal = mouseTargetOK;
			kTargetSelect = mouseTargetOK_Clicked;
			break;
		case 3:
			kTargetNormal = mouseTargetMail;
			kTargetSelect = mouseTargetMail_Clicked;
			break;
		case 9:
			kTargetNormal = mouseTargetSelect;
			kTargetSelect = mouseTargetSelect_Clicked;
			break;
		default:
			break;
		}

		// 非アクティブ状態
		if ( null != kTargetNormal )
		{
			if ( true == i_bShowNormal )
			{
				setvisibleTrue(kTargetNormal);
			}
			else
			{
				setvisibleFalse(kTargetNormal);
			}
		}

		// 選択状態
		if ( null != kTargetSelect )
		{
			if ( true == i_bShowSelect )
			{
				setvisibleTrue(kTargetSelect);
			}
			else
			{
				setvisibleFalse(kTargetSelect);
			}
		}
	}

	/// <summary>
	/// Clears both the node's visible flag, which setColliderTarget checks, and its renderer.
	/// </summary>
	void setvisibleFalse(string[] targetArray) {
		foreach (string data in targetArray) {
			nodeObject = ArrayUtil.getNodeObject (nodeObjectArrayDialog, data);
			nodeObject.visible = false;
			nodeObject.self.GetComponent<Renderer>().enabled = false;
		}
	}
	
	void setvisibleTrue(string[] targetArray) {
		foreach (string data in targetArray) {
			nodeObject = ArrayUtil.getNodeObject (nodeObjectArrayDialog, data);
			nodeObject.visible = true;

			nodeObject.self.GetComponent<Renderer>().enabled = true;
		}
	}

	/// <summary>
	/// True from a dialog request until its result is reported.
	/// </summary>
	public bool Dialog_active() {
		return startFlg;
	}
	/// <summary>
	/// Last result; it is final only once Dialog_active has gone false.
	/// </summary>
	public bool Dialog_GetStatus() {
		return returnFlg;
	}
	/// <summary>
	/// Mode the last finished dialog ended with; close-continue means the window is still up.
	/// </summary>
	public int Dialog_ModeStatus() {
		return nowdialogMode;
	}
	
	
	
	/// <summary>
	/// One BoxCollider per visible button makes that button hittable by the raycast in Update.
	/// </summary>
	void setColliderTarget(string[] targetArray) {
		foreach (string data in targetArray) {
			nodeObject = ArrayUtil.getNodeObject (nodeObjectArrayDialog, data);
			if (nodeObject.visible) {
				nodeObject.self.AddComponent<BoxCollider>();
			}
		}
	}
	
	
	void setColliderTargetWithIndex(string[] targetArray, int index) {
	
		string data = targetArray [index];
		nodeObject = ArrayUtil.getNodeObject (nodeObjectArrayDialog, data);
		if (nodeObject.visible) {
			nodeObject.self.AddComponent<BoxCollider>();
		}
		
	}
	/// <summary>
	/// Destroy acts at the end of the frame, after which these buttons can no longer be hit.
	/// </summary>
	void removeColliderTarget(string[] targetArray) {
		foreach (string data in targetArray) {
			nodeObject = ArrayUtil.getNodeObject(nodeObjectArrayDialog, data);
			Destroy(nodeObject.self.GetComponent<BoxCollider>());
		}
	}
	
	void removeColliderTargetWithIndex(string[] targetArray, int index) {

		string data = targetArray [index];
		nodeObject = ArrayUtil.getNodeObject(nodeObjectArrayDialog, data);
		Destroy(nodeObject.self.GetComponent<BoxCollider>());
	}

	/// <summary>
	/// Call once with true to arm it, then with false on each frame. Step 1 makes the screen fully
	/// black and starts a 0.26 s wait. Step 2 sets alpha to 0.5 minus advanceWaitWithSecond(), so a
	/// return of 0.2 gives 0.3, until alpha reaches 0. It then returns SEQ_FADE_STATE_END once
	/// before going back to 0.
	/// </summary>
	public int seqFadeIn(bool ini)
	{
		if (ini)
		{
			this.statusFi = 1;
			return this.statusFi;
		}
		
		switch (this.statusFi)
		{
		case 0:
			break;
		case 1:
			this.effect.fadeSetAlphaLevelBlack(this.blackSprite, 1.0f);
			this.effect.pushWaitWithSecond(0.26f);
			this.statusFi++;
			break;
		case 2:
			this.effect.fadeSetAlphaLevelBlack(this.blackSprite, 0.5f - this.effect.advanceWaitWithSecond());
			if (this.blackSprite.GetComponent<Renderer>().material.color.a <= 0)
			{
				this.effect.fadeSetAlphaLevelBlack(this.blackSprite, 0.0f);
				this.statusFi++;
			}
			break;
		case 3:
			this.statusFi = 0;
			break;
		}
		
		return this.statusFi;
	}
	
	/**
	 * フェードアウト
	 */
	public int seqFadeOut(bool ini)
	{
		// Mirrors seqFadeIn from clear to black: in step 2 alpha is twice advanceWaitWithSecond(),
		// so 0.3 gives 0.6, until it reaches 1. Once at step 3 it stays there on later calls until
		// armed again.
		if (ini)
		{
			this.statusFo = 1;
			return this.statusFo;
		}
		
		switch (this.statusFo)
		{
		case 0:
			break;
		case 1:
			this.effect.fadeSetAlphaLevelBlack(this.blackSprite, 0.0f);
			this.effect.pushWaitWithSecond(0.26f);
			this.statusFo++;
			break;
		case 2:
			this.effect.fadeSetAlphaLevelBlack(this.blackSprite, this.effect.advanceWaitWithSecond() * 2);
			if (this.blackSprite.GetComponent<Renderer>().material.color.a >= 1)
			{
				this.effect.fadeSetAlphaLevelBlack(this.blackSprite, 1.0f);
				this.statusFo++;
			}
			break;
		case 3:
			break;
		}
		
		return this.statusFo;
	}
	
	/**
	 * フェードアウト実行中か
	 * @return	boolean		true:実行中 false:以外
	 */
	public bool IsExecFadeOut() {
		// Because seqFadeOut holds step 3 once done, this stays true after a finished fade-out as
		// well as during one.
		return (0 != this.statusFo);
	}
	
	/// <summary>
	/// Alpha of the black sprite: 1 right after Awake and 0 after a finished fade-in.
	/// </summary>
	public  float getFadeAlpha()
	{
		return this.blackSprite.GetComponent<Renderer>().material.color.a;
	}

	/// <summary>
	/// Passes the rate to the progress bar of an open type 10 dialog; ignored when none is open.
	/// </summary>
	public void SetProgressRate( float i_Rate )
	{
		if ( null != m_ProgressBarCtrl )
		{
			m_ProgressBarCtrl.SetBarRate( i_Rate );
		}
	}

	/// <summary>
	/// Places named scene objects by depth and by screen height. "・背景画像" goes to z 100, and "・加湿器",
	/// "・保温器" and "・照明器" go to z 80. The ads frame is put at the bottom edge and "・モード" at the top
	/// edge. "・フード" goes on top of the ads frame, and up to four NP frames go above the highest of
	/// these.
	/// </summary>
	public void AdjustPositionSomeObject(Camera i_Camera, ArrayList i_NodeObjectArray, bool i_bMode00)
	{
		GameObject objBackPic = GameObject.Find("・背景画像");
		if (null != objBackPic)
		{
			Vector3 position = objBackPic.transform.position;
			position.z = 100.0f;
			objBackPic.transform.position = position;
		}
		GameObject humObj = GameObject.Find("・加湿器");
		GameObject heaterObj = GameObject.Find("・保温器");
		GameObject lightObj = GameObject.Find("・照明器");
		if (null != humObj)
		{
			Vector3 position = humObj.transform.position;
			position.z = 80.0f;
			humObj.transform.position = position;
		}
		if (null != heaterObj)
		{
			Vector3 position = heaterObj.transform.position;
			position.z = 80.0f;
			heaterObj.transform.position = position;
		}
		if (null != lightObj)
		{
			Vector3 position = lightObj.transform.position;
			position.z = 80.0f;
			lightObj.transform.position = position;
		}
		
		
		// rectangle[3] is used as the frame height throughout this method.
		NodeObject adsframe = sceneWork.seatchNodeObject(i_NodeObjectArray, "・広告枠");
		// 広告枠の高さを保存
		float adsFrameSizeY = adsframe.rectangle [3];
		
		// 広告枠の底面を画面端へ移動
		GameObject adsframeObj = GameObject.Find("・広告枠");
		Vector3 aPos = adsframeObj.transform.position;

		// vSize is the view height used below. When checkAspect passes, 1136 / 640 = 1.775 and
		// vSize = 640 × 1.775 = 1136. Otherwise a 1080×1920 screen gives 640 / 1080 × 1920 ≈
		// 1137.8.
		float vSize = 0f;
		float hSize = Screen.height;
		if (GameData.checkAspect(i_Camera.aspect)) {
			hSize = 1136;
			float newScale = hSize / 640f;
			vSize = 640 * newScale;
		} else {
			float saveScale = 640f / Screen.width;
			vSize = saveScale * hSize;
		}

		// Puts the frame centre half its height above the bottom edge, 1 unit lower. Example:
		// vSize 1136, height 100 and camera y 0 give -568 + 50 - 1 = -519, so vtx1Point becomes
		// -469.
		aPos.y = -(vSize / 2f) + adsFrameSizeY / 2f + i_Camera.transform.position.y - 1f;
		
		// 広告枠を下端と密着
		adsframeObj.transform.position = aPos;
		
		// 広告枠の頂点を保存
		float vtx1Point = aPos.y + adsFrameSizeY / 2f;
		
		////////////////////////////////
		// モードの位置調整
		NodeObject modeFrame = sceneWork.seatchNodeObject(i_NodeObjectArray, "※お店");
		// The height is read from "※お店" but applied to "・モード", whose centre goes half that height
		// below the top edge, 1 unit higher.
		float modeFramePointB = modeFrame.rectangle[3];
		// モードの上面を画面端へ移動
		GameObject modegameObj = GameObject.Find("・モード");
		Vector3 modePos = modegameObj.transform.position;
		
		modePos.y = vSize / 2f - modeFramePointB / 2f + i_Camera.transform.position.y + 1f;
		// ｚ座標はカメラカリング対象からはずすことがあるので、Zで表示順をいじる
		modePos.z = -300.0f;
		
		// モードを上端と密着
		modegameObj.transform.position = modePos;
		
		////////////////////////////////
		// フードの位置調整
		NodeObject frameFood = sceneWork.seatchNodeObject(i_NodeObjectArray, "※フード_1");
		// When present, the food frame sits right on the ads frame, and vtx1Point moves up to the
		// food frame's top edge.
		if ( null != frameFood )
		{
			float foodFramePointB = frameFood.rectangle[3];
			float adsYPos = GameObject.Find("・広告枠").transform.position.y;
			GameObject foodGameObj = GameObject.Find("・フード");
			Vector3 foodPos = foodGameObj.transform.position;
			
			foodPos.y = adsYPos + (adsFrameSizeY / 2f) + (foodFramePointB / 2f);
			
			foodGameObj.transform.position = foodPos;
			
			vtx1Point = foodPos.y + foodFramePointB / 2f;
		}
		
		////////////////////////////////
		// NP枠の位置調整
		NodeObject frameNP = null;
		// Checks "・NP枠_1" to "・NP枠_4". Each one found is centred half its height above vtx1Point
		// plus 8, and 20 more when i_bMode00 is set. Example: vtx1Point -469, height 60 and
		// i_bMode00 give -469 + 30 + 8 + 20 = -411.
		for (int npFrameIndex = 0; npFrameIndex < 4; ++npFrameIndex)
		{
			frameNP = sceneWork.seatchNodeObject(i_NodeObjectArray, "・NP枠_"+(npFrameIndex+1));
			if ( null != frameNP )
			{
				float npFramePointB = frameNP.rectangle[3];
				
				GameObject npGameObj = GameObject.Find("・NP枠_" + (npFrameIndex + 1));
				Vector3 npPos = npGameObj.transform.position;
				
				npPos.y = vtx1Point + (npFramePointB / 2f) + 8.0f + ( (true == i_bMode00) ? 20.0f : 0.0f );
				
				npGameObj.transform.position = npPos;
			}
			
		}
	}
}
