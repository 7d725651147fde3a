using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Binds a joint's curves to the node named bindName in nodeObjectArray; setMotion applies the
/// values at the current frame of m_Value[0] (linear between keys, held before the first and after
/// the last key of a channel).
/// </summary>
public class MotionControl{
	
	public List<MotionValue> m_Value;
	public string bindName;
	public string modelName;
	public List<MotionCurve> curves;
	public ArrayList nodeObjectArray;
	public float[] sizeArray;
	// Set when the joint is bound to another name than its own (kept for the callers).
	public bool AotoChangFlg;
	
	public void setMotion(){
		NodeObject node = ArrayUtil.getNodeObject(nodeObjectArray, bindName);
		// a joint whose object is not in this layout moves nothing
		if(node == null){
			return;
		}
		float frame = m_Value[0].framePosition;
		foreach(MotionCurve curve in curves){
			for(int i = 0; i < curve.keys.Count; i++){
				int curveId = curve.keys[i].curveId;
				if(firstKeyOf(curve.keys, curveId) == i){
					applyValue(node.self, curveId, valueAt(curve.keys, curveId, frame));
				}
			}
		}
	}
	
	private static int firstKeyOf(List<MotionKey> keys, int curveId){
		for(int i = 0; i < keys.Count; i++){
			if(keys[i].curveId == curveId){
				return i;
			}
		}
		return -1;
	}
	
	private static float valueAt(List<MotionKey> keys, int curveId, float frame){
		MotionKey prev = null;
		foreach(MotionKey key in keys){
			if(key.curveId != curveId){
				continue;
			}
			if(key.frame > frame){
				if(prev == null){
					return key.paramValue;
				}
				float rate = (frame - prev.frame) / (key.frame - prev.frame);
				return prev.paramValue + (key.paramValue - prev.paramValue) * rate;
			}
			prev = key;
		}
		return prev.paramValue;
	}
	
	private static void applyValue(GameObject target, int curveId, float value){
		Transform trans = target.transform;
		switch(curveId){
		case 0:
			Material material = target.GetComponent<Renderer>().material;
			Color color = material.color;
			material.color = new Color(color.r, color.g, color.b, value);
			break;
		case 1:
			trans.localScale = new Vector3(value, trans.localScale.y, trans.localScale.z);
			break;
		case 2:
			trans.localScale = new Vector3(trans.localScale.x, value, trans.localScale.z);
			break;
		case 3:
			Vector3 angles = trans.localEulerAngles;
			trans.localEulerAngles = new Vector3(angles.x, angles.y, value);
			break;
		case 4:
			trans.position = new Vector3(value, trans.position.y, trans.position.z);
			break;
		case 5:
			trans.position = new Vector3(trans.position.x, value, trans.position.z);
			break;
		}
	}
}
