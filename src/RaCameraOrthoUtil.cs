using UnityEngine;
using System.Collections;

/// <summary>
/// Fits an orthographic camera so that the whole appWidth x appHeight layout shows, one unit per
/// pixel of an appWidth-wide screen (orthographicSize 568 on 640x1136, 480 on wider screens).
/// </summary>
public static class RaCameraOrthoUtil{
	
	public enum ALIGN_ENUM{
		A_CENTER_MIDDLE,
	}
	
	public class InitParam{
		public int appWidth;
		public int appHeight;
		public ALIGN_ENUM posAlign;
	}
	
	public static void fit(Camera camera, InitParam param){
		camera.orthographic = true;
		camera.orthographicSize = Mathf.Max(param.appHeight * 0.5f, param.appWidth * 0.5f / camera.aspect);
		// A_CENTER_MIDDLE: the layout's centre at the screen's centre
		Vector3 pos = camera.transform.position;
		camera.transform.position = new Vector3(0, 0, pos.z);
	}
}
