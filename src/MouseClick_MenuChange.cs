using UnityEngine;
using System.Collections;

/// <summary>
/// 変更ハンドラ: on a mode change the menu bar shows the chosen mode's ":選択" sprite and the
/// current mode's ":有効" sprite again.
/// </summary>
public class MouseClick_MenuChange
{
	// 現在のモードの選択／有効スプライト名
	public string currentModeSelected { get; set; }
	public string currentModeStands { get; set; }
	public ArrayList nodeObjectArray { get; set; }

	// 栽培へ
	public void onSaibaiSpriteChange()
	{
		prvSpriteChange("・栽培");
	}

	// お店へ
	public void onOmiseSpriteChange()
	{
		prvSpriteChange("・お店");
	}

	// 図鑑へ
	public void onZukanSpriteChange()
	{
		prvSpriteChange("・図鑑");
	}

	// 解説へ
	public void onKaisetuSpriteChange()
	{
		prvSpriteChange("・解説");
	}

	// The current mode goes back to its ":有効" sprite first, so choosing it again leaves it selected.
	private void prvSpriteChange(string modeName)
	{
		prvSetVisible(currentModeSelected, false);
		prvSetVisible(currentModeStands, true);
		prvSetVisible(modeName + ":有効", false);
		prvSetVisible(modeName + ":選択", true);
	}

	private void prvSetVisible(string objectName, bool flg)
	{
		GameObject.Find(objectName).GetComponent<Renderer>().enabled = flg;
	}
}
