using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs the registered motion values: every frame each advances 30 frames per second, stops at
/// maxPositon (or goes back to minPositon when it loops), and its controls are applied.
/// </summary>
public class MotionTimer : MonoBehaviour{
	
	private const float FRAMES_PER_SECOND = 30.0f;
	
	// Slots of the registered values; MotionValue.index is the slot (null when free).
	static List<MotionValue> entries = new List<MotionValue>();
	
	// A new scene: values of the last one no longer move.
	public void init(){
		foreach(MotionValue value in entries){
			if(value != null){
				value.index = -1;
				value.movedFlg = false;
			}
		}
		entries.Clear();
	}
	
	public static bool isEntry(MotionValue value, int index){
		return index >= 0 && index < entries.Count && entries[index] == value;
	}
	
	public static int entry(MotionValue value){
		int index = entries.IndexOf(null);
		if(index < 0){
			index = entries.Count;
			entries.Add(value);
		}else{
			entries[index] = value;
		}
		return index;
	}
	
	public static void remove(MotionValue value, int index){
		if(isEntry(value, index)){
			entries[index] = null;
		}
	}
	
	void Update(){
		for(int i = 0; i < entries.Count; i++){
			MotionValue value = entries[i];
			if(value == null){
				continue;
			}
			value.framePosition += Time.deltaTime * FRAMES_PER_SECOND;
			if(value.framePosition >= value.maxPositon){
				if(value.loopFlg && value.maxPositon > value.minPositon){
					value.framePosition = value.minPositon + (value.framePosition - value.minPositon) % (value.maxPositon - value.minPositon);
				}else{
					value.framePosition = value.maxPositon;
				}
			}
			foreach(MotionControl control in value.moveMotions){
				control.setMotion();
			}
		}
	}
}
