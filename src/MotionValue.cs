using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Play state of a motion. While registered with MotionTimer (index != -1) the frame advances 30
/// per second and moveMotions are applied; it stops at maxPositon, or goes back to minPositon when
/// loopFlg is set.
/// </summary>
public class MotionValue{
	
	public float framePosition;
	public float minPositon;
	public float maxPositon;
	public bool loopFlg;
	public float timeBuf;
	public bool movedFlg;
	public int index = -1;
	public List<MotionControl> moveMotions = new List<MotionControl>();
	
	public void setMotionTimer(){
		if(!MotionTimer.isEntry(this, index)){
			index = MotionTimer.entry(this);
		}
	}
	
	public void removeMotionTimer(int timerIndex){
		MotionTimer.remove(this, timerIndex);
		index = -1;
	}
	
	public MotionValue clone(){
		MotionValue value = (MotionValue)MemberwiseClone();
		value.index = -1;
		value.movedFlg = false;
		value.moveMotions = new List<MotionControl>();
		return value;
	}
}
