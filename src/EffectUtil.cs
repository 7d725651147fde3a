/*
 * Fades a GameObject's Renderer material alpha, in white or black. Time-based instance methods
 * store a start time in fields and compute progress as elapsed time over fadeTime (0.6 s);
 * firstFlg marks that the next call starts a new fade. When a fade passes its threshold (alpha
 * above 0.9 or below 0.1), alpha snaps to 1 or 0 and firstFlg is set back to true. The FixLate
 * methods and the static GameObject methods instead step the material's current alpha by a fixed
 * amount per call. A separate wait timer keeps its ticks in static fields shared by all instances.
 */
using UnityEngine;

public class EffectUtil{
	/// <summary>
	/// Elapsed time used on a fade's first call, giving a starting progress of 0.02 / 0.6, about
	/// 0.033.
	/// </summary>
	private float firstPassTime = 0.02f;
	private float fadeTime = 0.6f;
	private float fadeLate;
	private float maxRange = 1f;
	private float startTime;
	private float passTime;
	private float advancePers;
	private bool firstFlg = true;
	private int lagCount;

	private static long stTime;
	private static long tgTime;
	private static long Tdelta = 0L;
	
	// 特定のゲームObjectに対して親密したスペクトル透明化処理を行う。
	public void fadeIn(GameObject targetObject, float nowTime){
		if( firstFlg ){
			startTime = nowTime;
			passTime = firstPassTime;
		}else{
			passTime = nowTime - startTime;
		}
		firstFlg = false;
		advancePers = passTime/fadeTime;
		fadeLate = maxRange * advancePers;

		upDateFadeOutBlack(targetObject, fadeLate);
	}

	/// <summary>
	/// Drives upDateFadeInBlack, so the black alpha equals progress and snaps to 1 once more than
	/// 0.54 s have passed.
	/// </summary>
	public void fadeOut(GameObject targetObject, float nowTime){
		if( firstFlg ){
			startTime = nowTime;
			passTime = firstPassTime;
		}else{
			passTime = nowTime - startTime;
		}
		firstFlg = false;
		advancePers = passTime/fadeTime;
		fadeLate = maxRange * advancePers;
		
		upDateFadeInBlack(targetObject, fadeLate);
	}

	// 特定のゲームオブジェクトに対して親密したスペクトル透明化処理を行う。
	public void upDateFadeIn(NodeObject targetObject, float nowTime){
		if( firstFlg ){
			startTime = nowTime;
			passTime = firstPassTime;
			nowTime = Time.fixedTime;
			lagCount ++;
			if(lagCount == 1){
				firstFlg = false;
				lagCount = 0;
			}
		}else{
			passTime = nowTime - startTime;
		}
		advancePers = passTime/fadeTime;
		fadeLate = maxRange * advancePers;

		Color oldColor = new Color (1f, 1f, 1f, fadeLate);
		targetObject.self.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.self.GetComponent<Renderer>().material.color.a > 0.9f){
			Color newColor = new Color (1f, 1f, 1f, 1f);
			targetObject.self.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}
	
	/// <summary>
	/// Alpha is 1 minus progress, so it ends at 0 once elapsed time exceeds 0.54 s.
	/// </summary>
	public void upDateFadeOut(NodeObject targetObject, float nowTime){
		if( firstFlg ){
			startTime = nowTime;
			passTime = firstPassTime;
			nowTime = Time.fixedTime;
		}else{
			passTime = nowTime - startTime;
		}
		firstFlg = false;
		advancePers = passTime/fadeTime;
		fadeLate = maxRange * (1f - advancePers);
		
		Color oldColor = new Color (1f, 1f, 1f, fadeLate);
		targetObject.self.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.self.GetComponent<Renderer>().material.color.a < 0.1f){
			Color newColor = new Color (1f, 1f, 1f, 0f);
			targetObject.self.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}
	// 特定のゲームオブジェクトに対して親密したスペクトル透明化処理を行う。
	public static void upDateFadeInGameObject(GameObject targetObject, float late){
		float oldLate = targetObject.GetComponent<Renderer>().material.color.a;
		Color oldColor = new Color (1f, 1f, 1f, oldLate+late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a > 0.9f){
			Color newColor = new Color (1f, 1f, 1f, 1f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
		}
	}
	
	public static void upDateFadeOutGameObject(GameObject targetObject, float late){
		float oldLate = targetObject.GetComponent<Renderer>().material.color.a;
		Color oldColor = new Color (1f, 1f, 1f, oldLate-late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a < 0.1f){
			Color newColor = new Color (1f, 1f, 1f, 0f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
		}
	}
	
	// 特定のゲームオブジェクトに対して親密したスペクトル透明化処理を行う。黒色を使う
	public void upDateFadeInBlack(GameObject targetObject, float late){
		Color oldColor = new Color (0f, 0f, 0f, late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a > 0.9f){
			Color newColor = new Color (0f, 0f, 0f, 1f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}
	
	/// <summary>
	/// Inverts late, so a late of 0.95 gives an alpha of 0.05, which snaps to 0.
	/// </summary>
	public void upDateFadeOutBlack(GameObject targetObject, float late){
		float newLate = 1f - late;
		Color oldColor = new Color (0f, 0f, 0f, newLate);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a < 0.1f){
			Color newColor = new Color (0f, 0f, 0f, 0f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}
	// こっちは毎回引数で決める二
	public void fadeInFixLateBlack(GameObject targetObject, float late){
		float oldLate = targetObject.GetComponent<Renderer>().material.color.a;
		Color oldColor = new Color (0f, 0f, 0f, oldLate+late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a > 0.9f){
			Color newColor = new Color (0f, 0f, 0f, 1f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}
	
	public void fadeOutFixLateBlack(GameObject targetObject, float late){
		float oldLate = targetObject.GetComponent<Renderer>().material.color.a;
		Color oldColor = new Color (0f, 0f, 0f, oldLate-late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a < 0.1f){
			Color newColor = new Color (0f, 0f, 0f, 0f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}

	// こっちは毎回引数で決める二
	public void fadeInFixLate(GameObject targetObject, float late){
		float oldLate = targetObject.GetComponent<Renderer>().material.color.a;
		Color oldColor = new Color (1f, 1f, 1f, oldLate+late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a > 0.9f){
			Color newColor = new Color (1f, 1f, 1f, 1f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}
	
	public void fadeOutFixLate(GameObject targetObject, float late){
		float oldLate = targetObject.GetComponent<Renderer>().material.color.a;
		Color oldColor = new Color (1f, 1f, 1f, oldLate-late);
		targetObject.GetComponent<Renderer>().material.color = oldColor;
		if( targetObject.GetComponent<Renderer>().material.color.a < 0.1f){
			Color newColor = new Color (1f, 1f, 1f, 0f);
			targetObject.GetComponent<Renderer>().material.color = newColor;
			firstFlg = true;
		}
	}

	// 黒のアルファ値を直接指定する
	public void fadeSetAlphaLevelBlack(GameObject targetObject, float lev){
		if( lev > 1f ){
			lev = 1f;
		}
		if( lev < 0f ){
			lev = 0f;
		}
		Color newColor = new Color (0f, 0f, 0f, lev);
		targetObject.GetComponent<Renderer>().material.color = newColor;
	}

	// 秒数指定で待ち時間を設定する
	public void pushWaitWithSecond(float f){
		Tdelta = (long)(10000000f * f);
		stTime = System.DateTime.Now.Ticks;
		tgTime = stTime + Tdelta;
	}

	/// <summary>
	/// Returns true only once the target has been strictly passed.
	/// </summary>
	public bool checkWaitWithSecond(){
		long nowTicks = System.DateTime.Now.Ticks;
		if( nowTicks > tgTime ){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns the fraction of the wait already elapsed; 0.75 s into a 1.5 s wait returns 0.5, and
	/// from the target time on it returns 1.
	/// </summary>
	public float advanceWaitWithSecond(){
		long nowTicks = System.DateTime.Now.Ticks;
		if( nowTicks >= tgTime ){
			return 1f;
		}
		long passTicks = nowTicks - stTime;
		return (float)passTicks / Tdelta;
	}
}
