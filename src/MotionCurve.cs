using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keys of one channel (0 alpha, 1 scale x, 2 scale y, 3 rotation z, 4 position x, 5 position y).
/// </summary>
public class MotionCurve{
	
	public int curveId;
	public List<MotionKey> keys = new List<MotionKey>();
	
	public MotionCurve clone(){
		MotionCurve curve = new MotionCurve();
		curve.curveId = curveId;
		foreach(MotionKey key in keys){
			curve.keys.Add(key.clone());
		}
		return curve;
	}
}
