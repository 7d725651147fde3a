/*
 * Handles touch and mouse input on the mode-03 menu screen. At start it adds box colliders to the
 * named menu objects that are visible, then raycasts each left click and dispatches on the hit
 * object's name. A click can change to another mode scene, switch submenus, open a tutorial
 * window, back up or restore data, or open an external page. Clicked entries are highlighted by
 * hiding the normal renderer and showing its paired selected renderer. The fields rayRange,
 * mouseClickOn and onButtonNum gate input between these paths. While the fade-out runs with
 * nextFlg set, Update saves game data and loads nextSceneName.
 */
using UnityEngine;
using System.Collections;

public class Scene_mode03_MouseClick : MonoBehaviour
{
	/// <summary>
	/// Mode numbers passed to ChangeMode; its switch also accepts Scene_mode_base.TITLE_SECENE_NUM.
	/// </summary>
	const int	SCENE_MODE00_NUM = 0;
	const int	SCENE_MODE01_NUM = 1;
	const int	SCENE_MODE02_NUM = 2;
	const int	SCENE_MODE03_NUM = 3;

	/// <summary>
	/// Indices into both menu name arrays, matching each entry's position; for example
	/// MENU_BACKUP_BGS_SAVE = 7 selects "・BGS_Save:有効" and "・BGS_Save:選択".
	/// </summary>
	const int	MENU_MAIN_TUTORIAL = 0;
	const int	MENU_MAIN_BACKUP = 1;
	const int	MENU_MAIN_LINK = 2;

	const int	MENU_TUTORIAL_SAIBAI = 3;
	const int	MENU_TUTORIAL_JII = 4;
	const int	MENU_TUTORIAL_ZUKAN = 5;
	const int	MENU_TUTORIAL_TSUUKA = 6;

	const int	MENU_BACKUP_BGS_SAVE = 7;
	const int	MENU_BACKUP_BGS_RESTORE = 8;

	const int	MENU_LINK_NAMEPARA = 9;
	const int	MENU_LINK_NAMEKO_TWITTER = 10;
	const int	MENU_LINK_BW_TWITTER = 11;
	const int	MENU_LINK_BW_FACEBOOK = 12;

	/// <summary>
	/// Scene object names; targetMatch compares collider object names to these exactly, so renaming
	/// an object in the scene makes its button unresponsive.
	/// </summary>
	string[] mouseTargetMode = { "・栽培:有効", "・お店:有効", "・図鑑:有効", "・解説:有効" };
	string[] mouseTargetMainMenu = { "・あそびかた:有効", "・BGS_Backup:有効", "・リンク:有効", "・栽培の説明:有効",
		"・じいの説明:有効", "・図鑑の説明:有効", "・通貨の説明:有効", "・BGS_Save:有効", "・BGS_Restore:有効",
		"・なめぱら:有効", "・Nameko_Twitter:有効", "・BW_Twitter:有効", "・BW_Facebook:有効" };
	/// <summary>
	/// Parallel to mouseTargetMainMenu in the same order, so index i in both arrays is one button,
	/// shown either normally or as selected.
	/// </summary>
	string[] mouseTargetMainMenuSelected = { "・あそびかた:選択", "・BGS_Backup:選択", "・リンク:選択", "・栽培の説明:選択",
		"・じいの説明:選択", "・図鑑の説明:選択", "・通貨の説明:選択", "・BGS_Save:選択", "・BGS_Restore:選択",
		"・なめぱら:選択", "・Nameko_Twitter:選択", "・BW_Twitter:選択", "・BW_Facebook:選択" };
	/// <summary>
	/// Taken from the Scene_mode03 component on "Main Camera" in Start and handed to
	/// MouseClick_MenuChange.
	/// </summary>
	ArrayList nodeObjectArray;
	MouseClick_MenuChange m_change;
	private RaycastHit hit;
	private string currentModeSelected;
	private string currentModeStands;
	/// <summary>
	/// -1 while no tutorial window is open; otherwise the menu index of the open tutorial entry,
	/// which prvCloseWindow uses to restore it.
	/// </summary>
	private int onButtonNum;
	private DataSave dataSave;

	private string nextSceneName;
	/// <summary>
	/// Update ignores input until this reaches 0.5; init sets it to 1.0, so no delay applies at
	/// first.
	/// </summary>
	private float timeWait;

	private NodeObject nodeObject;

	/// <summary>
	/// Replaced in Start by a new ButtonCtrl, so any value assigned beforehand is discarded.
	/// </summary>
	public ButtonCtrl	m_MenuBackButton;

	public  ButtonCtrl	GetMenuBackButton()
	{
		return	m_MenuBackButton;
	}
	
	// レイの長さ
	public int rayRange{private get; set;}
	// マウスクリック可能か否か
	public bool mouseClickOn{get;set;}
	// 画面遷移等フラグ
	public bool nextFlg{get;set;}
	public bool backButtonFlg{get;set;}

	/// <summary>
	/// init must run first because it nulls nodeObjectArray, which is then filled; GameObject.Find
	/// needs every named object to exist and be active here.
	/// </summary>
	void Start()
	{
		init ();
		nodeObjectArray = GameObject.Find ("Main Camera").GetComponent<Scene_mode03> ().nodeObjectArray;
		onButtonNum = -1;
		setColliderTarget (mouseTargetMode);
		setColliderTarget (mouseTargetMainMenu);
		
		m_MenuBackButton = new ButtonCtrl();
		m_MenuBackButton.Initialize("・メニュー戻る");
		m_MenuBackButton.ShowParent( false );
	}
	
	void init()
	{
		nodeObjectArray = null;
		currentModeSelected = "・解説:選択";
		currentModeStands = "・解説:有効";
		mouseClickOn = false;
		nextFlg = false;
		rayRange = 1000;
		dataSave = new DataSave ();

		backButtonFlg = false;

		timeWait = 1.0f;
	}

	void OnApplicationPause(bool pause)
	{
		// A false argument means the application resumed, so input is blocked again for about 0.5
		// seconds.
		if( pause == false )
		{
			timeWait = 0.0f;
		}
	}

	void	Update()
	{
		// No input is handled during the fade-out; once nextFlg is true, data is read back, saved
		// and the next scene loaded.
		if( GetComponent<Scene_mode_base>().IsExecFadeOut() )
		{
			if( nextFlg == true )
			{
				dataSave.readGameData ();
				
				dataSave.save ();
				
				Resources.UnloadUnusedAssets ();
				Application.LoadLevel (nextSceneName);
			}
			return;
		}
		else
		{
			// Example: after a resume timeWait is 0, so frames skip input until about half a
			// second of deltaTime has accumulated.
			if( 0.5f > timeWait )
			{
				timeWait += Time.deltaTime;
				return;
			}

			// Escape counts only when no back transition has started and clicks are enabled;
			// backButtonFlg stops a held key from restarting the fade.
			if( ( backButtonFlg == false )&&( mouseClickOn == true ) )
			{
				if( Input.GetKey(KeyCode.Escape) )
				{
					// With a tutorial window open, Escape is ignored.
					if( onButtonNum == -1 )
					{
						backButtonFlg = true;
						
						nextSceneName = "Scene_mode00S";
						
						// The ray length becomes 10, so only colliders within 10 units can be hit
						// while the scene fades out.
						rayRange = 10;
						
						GetComponent<Scene_mode_base>().seqFadeOut (true);
						return;
					}
				}
			}
			
			if (Input.GetMouseButtonDown (0)&&mouseClickOn) {
				// A ray is cast from the main camera through the pointer and limited by rayRange.
				Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
				
				if (Physics.Raycast (ray, out hit, rayRange)) {
					targetMatch (hit);
				}
			}
		}

		//チュートリアルから戻した場合、広告表示を元に戻す
		if(onButtonNum != -1  && GetComponent<seqToTutorial>().tutorial_active() == false)
		{
			// Reached when a tutorial window was opened and the tutorial has since closed; it
			// restores the entry and the banner and resets onButtonNum, so this runs once.
			prvCloseWindow();
		}
	}
	
	/// <summary>
	/// Mode names are checked first, then menu names, then the back button; the first match wins.
	/// </summary>
	void targetMatch(RaycastHit hit)
	{
		foreach(string str in mouseTargetMode)
		{
			if(hit.collider.gameObject.name.Equals(str)==true){
				selectMouseEvent(str);
				return;
			}
		}
		foreach(string str in mouseTargetMainMenu)
		{
			if(hit.collider.gameObject.name.Equals(str)==true){
				selectMouseEvent(str);
				return;
			}
		}

		if(m_MenuBackButton.IsHit(hit)==true)
		{
			// The back button returns to the main menu inside this scene instead of changing
			// scenes.
			SoundUtil.soundPlayOnShotNamekoSE(1);
			
			m_MenuBackButton.ChangeSelected();
			GetComponent<Scene_mode03>().ChangeToMainMenu();
			
			return;
		}
	}
	
	/// <summary>
	/// Only objects whose renderer is enabled at this point get a BoxCollider.
	/// </summary>
	void setColliderTarget(string[] targetArray)
	{
		foreach(string str in targetArray)
		{
			GameObject obj = GameObject.Find(str);
			if (obj.GetComponent<Renderer>().enabled == true)
			{
				obj.AddComponent<BoxCollider>();
			}
		}
	}
	
	void selectMouseEvent(string targetName)
	{
		// A name with no case, such as "・解説:有効", falls through and does nothing.
		switch (targetName){
		case "・栽培:有効":
			prvChangeMode(SCENE_MODE00_NUM);
			break;
		case "・お店:有効":
			prvChangeMode(SCENE_MODE01_NUM);
			break;
		case "・図鑑:有効":
			prvChangeMode(SCENE_MODE02_NUM);
			break;
			
		case "・あそびかた:有効":
			prvChangeToTutorialMenu();
			break;
		case "・BGS_Backup:有効":
			prvChangeToBackupMenu();
			break;
		case "・リンク:有効":
			prvChangeToLinkMenu();
			break;

		case "・栽培の説明:有効":
			// The first argument is the menu index (3 to 6) and the second is the tutorial number
			// (0 to 3).
			prvOpenWindow(MENU_TUTORIAL_SAIBAI, 0);
			break;
		case "・じいの説明:有効":
			prvOpenWindow(MENU_TUTORIAL_JII, 1);
			break;
		case "・図鑑の説明:有効":
			prvOpenWindow(MENU_TUTORIAL_ZUKAN, 2);
			break;
		case "・通貨の説明:有効":
			prvOpenWindow(MENU_TUTORIAL_TSUUKA, 3);
			break;

		case "・BGS_Save:有効":
			prvSaveBGS();
			break;
		case "・BGS_Restore:有効":
			prvRestoreBGS();
			break;

		case "・なめぱら:有効":
			prvLinkNamekoParadise();
			break;
		case "・Nameko_Twitter:有効":
			prvLinkNamekoTwitter();
			break;
		case "・BW_Twitter:有効":
			prvLinkBWTwitter();
			break;
		case "・BW_Facebook:有効":
			prvLinkBWFacebook();
			break;
		}
		
	}
	
	void prvChangeMode(int num)
	{
		// ChangeMode repeats this check, so callers from outside this component are guarded as
		// well; here it also keeps the sound from playing.
		if( ( GetComponent<Scene_mode_base>().Dialog_active () == true )||( GetComponent<seqToTutorial>().tutorial_active() == true ) )
		{
			return;
		}
		SoundUtil.soundPlayOnShotNamekoSE(2);

		ChangeMode( num );
	}
	
	/// <summary>
	/// Disables clicks, copies the current mode state into a new MouseClick_MenuChange to swap
	/// sprites, picks the target scene and starts the fade-out that Update completes.
	/// </summary>
	public	void	ChangeMode( int num )
	{
		if( ( GetComponent<Scene_mode_base>().Dialog_active () == true )||( GetComponent<seqToTutorial>().tutorial_active() == true ) )
		{
			return;
		}

		// A short ray keeps far-off menu colliders from being hit while the fade-out runs.
		rayRange = 10;
		mouseClickOn = false;

		m_change = new MouseClick_MenuChange ();
		m_change.currentModeSelected=currentModeSelected;
		m_change.currentModeStands=currentModeStands;
		m_change.nodeObjectArray=nodeObjectArray;
		switch (num) {
		case SCENE_MODE00_NUM:
			m_change.onSaibaiSpriteChange();
			nextSceneName="Scene_mode00S";
			break;
			
		case SCENE_MODE01_NUM:
			m_change.onOmiseSpriteChange();
			nextSceneName="Scene_mode01S";
			break;
			
		case SCENE_MODE02_NUM:
			m_change.onZukanSpriteChange();
			nextSceneName="Scene_mode02S";
			break;
			
		case SCENE_MODE03_NUM:
			m_change.onKaisetuSpriteChange();
			nextSceneName="Scene_mode03S";
			break;
			
		// The title scene is reached without changing any mode sprite.
		case Scene_mode_base.TITLE_SECENE_NUM:
			nextSceneName="Scene_titleS";
			break;
		}
		GetComponent<Scene_mode_base>().seqFadeOut (true);
	}
	
	/// <summary>
	/// Highlights the entry, shortens the ray and shows tutorial i_TutNo with no delay while hiding
	/// the banner; Update calls prvCloseWindow when the tutorial ends.
	/// </summary>
	void prvOpenWindow(int num , int i_TutNo)
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		onButtonNum = num;
		rayRange = 10;
		
		GameObject obj = GameObject.Find(mouseTargetMainMenu[onButtonNum]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[onButtonNum]);
		objSelected.GetComponent<Renderer>().enabled = true;

		GetComponent<seqToTutorial>().tutorial_push( i_TutNo , 0.0f );
		AbMobManager.getInstance().stopBannerView();
	}
	
	/// <summary>
	/// Reverses prvOpenWindow; onButtonNum is used as an index before it is reset to -1.
	/// </summary>
	void prvCloseWindow()
	{
		rayRange = 1000;
		
		GameObject obj = GameObject.Find(mouseTargetMainMenu[onButtonNum]);
		obj.GetComponent<Renderer>().enabled = true;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[onButtonNum]);
		objSelected.GetComponent<Renderer>().enabled = false;
		
		onButtonNum = -1;
		
		AbMobManager.getInstance().showBannerView();
	}

	/// <summary>
	/// Each handler from here on plays the sound, marks its entry as selected, then delegates to
	/// Scene_mode03; none clears the highlight, and ResetButtonEnabled does that for every entry.
	/// </summary>
	void prvChangeToTutorialMenu()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_MAIN_TUTORIAL]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_MAIN_TUTORIAL]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().ChangeToTutorialMenu();
	}

	void prvChangeToBackupMenu()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_MAIN_BACKUP]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_MAIN_BACKUP]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().ChangeToBackupMenu();
	}

	void prvChangeToLinkMenu()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_MAIN_LINK]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_MAIN_LINK]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().ChangeToLinkMenu();
	}

	/// <summary>
	/// Backup save and restore themselves are done by Scene_mode03.
	/// </summary>
	void prvSaveBGS()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_BACKUP_BGS_SAVE]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_BACKUP_BGS_SAVE]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().SaveToBGS();
	}

	void prvRestoreBGS()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_BACKUP_BGS_RESTORE]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_BACKUP_BGS_RESTORE]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().RestoreFromBGS();
	}

	/// <summary>
	/// The four link handlers differ only in the menu index and the page handed to OpenURL.
	/// </summary>
	void prvLinkNamekoParadise()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_LINK_NAMEPARA]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_LINK_NAMEPARA]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().OpenURL("http://game-portal.example/?utm_source=seasonsHD_a&utm_medium=app&utm_campaign=seasonsHD_a");
	}

	void prvLinkNamekoTwitter()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_LINK_NAMEKO_TWITTER]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_LINK_NAMEKO_TWITTER]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().OpenURL("https://twitter.com/example_game");
	}

	void prvLinkBWTwitter()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_LINK_BW_TWITTER]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_LINK_BW_TWITTER]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().OpenURL("https://twitter.com/example_studio");
	}

	void prvLinkBWFacebook()
	{
		SoundUtil.soundPlayOnShotNamekoSE(2);

		GameObject obj = GameObject.Find(mouseTargetMainMenu[MENU_LINK_BW_FACEBOOK]);
		obj.GetComponent<Renderer>().enabled = false;
		GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[MENU_LINK_BW_FACEBOOK]);
		objSelected.GetComponent<Renderer>().enabled = true;
		
		GetComponent<Scene_mode03>().OpenURL("https://www.facebook.com/example_studio");
	}

	/// <summary>
	/// Returns all 13 menu entries to their normal look; the mode buttons in mouseTargetMode are
	/// left as they are.
	/// </summary>
	public void ResetButtonEnabled()
	{
		int max = mouseTargetMainMenu.Length;
		for(int i = 0; i < max ; i++)
		{
			GameObject obj = GameObject.Find(mouseTargetMainMenu[i]);
			obj.GetComponent<Renderer>().enabled = true;
			GameObject objSelected = GameObject.Find(mouseTargetMainMenuSelected[i]);
			objSelected.GetComponent<Renderer>().enabled = false;
		}
	}
}
