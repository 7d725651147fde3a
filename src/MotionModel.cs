using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One motion of a layout: its joints and its play state (m_ValueArray[0]).
/// </summary>
public class MotionModel{
	
	public string modelName;
	public List<MotionJoint> m_JointArray = new List<MotionJoint>();
	public List<MotionValue> m_ValueArray = new List<MotionValue>();
	
	// Keys and frame of the copy are its own; it starts unregistered and without controls.
	public MotionModel clone(){
		MotionModel model = new MotionModel();
		model.modelName = modelName;
		foreach(MotionJoint joint in m_JointArray){
			model.m_JointArray.Add(joint.clone());
		}
		foreach(MotionValue value in m_ValueArray){
			model.m_ValueArray.Add(value.clone());
		}
		return model;
	}
}
