using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// The curves of one bound object (bindName is the object's name).
public class MotionJoint{
	
	public string bindName;
	public List<MotionCurve> curves = new List<MotionCurve>();
	
	public MotionJoint clone(){
		MotionJoint joint = new MotionJoint();
		joint.bindName = bindName;
		foreach(MotionCurve curve in curves){
			joint.curves.Add(curve.clone());
		}
		return joint;
	}
}
