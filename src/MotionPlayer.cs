using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Plays motions of a layout by key (int or string). A motion plays from frame 0 until it reaches
/// its last frame; Update then stops it, and IsPlaying turns false.
/// </summary>
public class MotionPlayer{
	
	private SceneWorkUtil m_SceneWork;
	private ArrayList m_MotionItems;
	private Dictionary<object, MotionModel> m_Motions = new Dictionary<object, MotionModel>();
	
	public void Initialize(SceneWorkUtil sceneWork, ArrayList motionItems){
		m_SceneWork = sceneWork;
		m_MotionItems = motionItems;
	}
	
	public void Add(object key, string motionName){
		m_Motions[key] = m_SceneWork.searchMotionItems(m_MotionItems, motionName);
	}
	
	public void Play(object key){
		m_SceneWork.setMotionTimer(m_Motions[key]);
	}
	
	public bool IsPlaying(object key){
		return m_Motions[key].m_ValueArray[0].movedFlg;
	}
	
	public void Update(){
		foreach(MotionModel motionModel in m_Motions.Values){
			MotionValue motionValue = motionModel.m_ValueArray[0];
			if(motionValue.movedFlg && motionValue.framePosition >= motionValue.maxPositon){
				m_SceneWork.removeMotionTimer(motionModel);
			}
		}
	}
	
	public void Destroy(){
		foreach(MotionModel motionModel in m_Motions.Values){
			m_SceneWork.removeMotionTimer(motionModel);
		}
		m_Motions.Clear();
	}
}
