using UnityEngine;
using System.Collections;

public static class MathUtil{
	
	static System.Random random = new System.Random();
	
	/// <summary>
	/// Distance from the camera's centre to the top (topFlg) or bottom edge of the 960-high layout,
	/// past the visible half height; 88 on a 640x1136 screen.
	/// </summary>
	public static float calcCameraOffsetY(Camera camera, bool topFlg){
		float offset = camera.orthographicSize - 480.0f;
		return topFlg ? offset : -offset;
	}
	
	// 0 to max - 1.
	public static int generateRandumInt(int max){
		return random.Next(max);
	}
	
	// min to max - 1.
	public static int generateRandumInt(int min, int max){
		return random.Next(min, max);
	}
	
	public static bool safeEquals(float a, float b, float eps){
		return System.Math.Abs(a - b) <= eps;
	}
}
