using UnityEngine;
using System.Collections;

/// <summary>
/// Input of the title screen. A tap on the touch prompt starts the fade-out; once Scene_title sets
/// NextFlg at its end the game is saved and the growing screen is loaded. Taps on Info, MoreGames
/// and Review, and on Close and Back of the open info page, call the matching Scene_title handler,
/// which turns the buttons off with setUseButton until its action is done.
/// </summary>
public class Scene_title_MouseClick : MonoBehaviour {
	private string[] mouseTargetTitle = { "・タッチ", "・Info:有効", "・MoreGames:有効", "・Review:有効" };
	private string[] mouseTargetWebView = { "・Close:有効", "・Back:有効" };
	private string[] webViewParts = { "・ウェブビュー枠", "・Close:有効", "・Back:有効" };
	private RaycastHit hit;
	private bool useButton;

	public bool MouseClickOn { get; set; }					// Scene_title turns input on after the fade-in
	public bool NextFlg { get; set; }						// the fade-out is over: save and go on

	void Start () {
		MouseClickOn = false;
		NextFlg = false;
		useButton = true;
		// The touch prompt is hidden until loading ends; MouseClickOn stays off until then.
		setColliderTarget(mouseTargetTitle);
	}

	void Update () {
		if (NextFlg) {
			NextFlg = false;
			DataSave dataSave = new DataSave();
			dataSave.readGameData();
			dataSave.save();
			Application.LoadLevel("Scene_mode00S");
			return;
		}
		Scene_mode_base modeBase = GetComponent<Scene_mode_base>();
		if (!MouseClickOn || !useButton || modeBase.IsExecFadeOut() || modeBase.Dialog_active()) {
			return;
		}
		if (Input.GetMouseButtonDown(0)) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray, out hit, 1000.0f)) {
				selectMouseEvent(hit.collider.gameObject.name);
			}
		}
	}

	private void selectMouseEvent(string targetName) {
		Scene_title title = GetComponent<Scene_title>();
		switch (targetName) {
		case "・タッチ":
			SoundUtil.soundPlayOnShotNamekoSE(1);
			GetComponent<Scene_mode_base>().seqFadeOut(true);
			break;
		case "・Info:有効":
			showSelected("・Info");
			title.onInfoButton();
			break;
		case "・MoreGames:有効":
			showSelected("・MoreGames");
			title.onMoreGames();
			break;
		case "・Review:有効":
			showSelected("・Review");
			title.onReview();
			break;
		case "・Close:有効":
			showSelected("・Close");
			title.onClose();
			break;
		case "・Back:有効":
			showSelected("・Back");
			title.onBack();
			break;
		}
	}

	// The pressed look: ":選択" in place of ":有効" until Scene_title resets it.
	private void showSelected(string buttonName) {
		SoundUtil.soundPlayOnShotNamekoSE(2);
		setButtonSelected(buttonName, true);
	}

	private void setButtonSelected(string buttonName, bool selected) {
		GameObject.Find(buttonName + ":有効").GetComponent<Renderer>().enabled = !selected;
		GameObject.Find(buttonName + ":選択").GetComponent<Renderer>().enabled = selected;
	}

	public void setUseButton(bool use) {
		useButton = use;
	}

	public void resetMoreGamesEnabled() {
		setButtonSelected("・MoreGames", false);
	}

	public void resetReviewEnabled() {
		setButtonSelected("・Review", false);
	}

	/// <summary>
	/// While the info page is open only its banner takes taps: the title's colliders go, and the
	/// banner with Close and Back shows.
	/// </summary>
	public void removeAllColider() {
		removeColliderTarget(mouseTargetTitle);
		foreach (string targetName in webViewParts) {
			GameObject.Find(targetName).GetComponent<Renderer>().enabled = true;
		}
		setColliderTarget(mouseTargetWebView);
	}

	// Info is left out once it was turned off (no info page), as Find skips inactive objects.
	public void setColiderToActiveButton() {
		setColliderTarget(mouseTargetTitle);
	}

	public void hideWebViewButton() {
		removeColliderTarget(mouseTargetWebView);
		foreach (string targetName in webViewParts) {
			GameObject.Find(targetName).GetComponent<Renderer>().enabled = false;
		}
	}

	private void setColliderTarget(string[] targetArray) {
		foreach (string targetName in targetArray) {
			GameObject obj = GameObject.Find(targetName);
			if (null != obj && null == obj.GetComponent<BoxCollider>()) {
				obj.AddComponent<BoxCollider>();
			}
		}
	}

	private void removeColliderTarget(string[] targetArray) {
		foreach (string targetName in targetArray) {
			GameObject obj = GameObject.Find(targetName);
			if (null != obj) {
				Destroy(obj.GetComponent<BoxCollider>());
			}
		}
	}
}
