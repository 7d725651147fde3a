/*
 * Routes messages to Unity's Debug.Log; log prints in every build, unlike debugLog.
 */
using UnityEngine;
using System.Collections;

public static class RaLogUtil{
	
	public static void log(string message){
		Debug.Log(message);
	}
	
	// Only debug builds print these.
	public static void debugLog(object message){
		if(Debug.isDebugBuild){
			Debug.Log(message);
		}
	}
}
