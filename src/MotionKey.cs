using UnityEngine;
using System.Collections;

/// <summary>
/// One key of a curve: the value at a frame. curveId is the channel the key drives (the curve's id,
/// or the key's own `curve` attribute).
/// </summary>
public class MotionKey{
	
	public float frame;
	public float paramValue;
	public int curveId;
	
	public MotionKey clone(){
		return (MotionKey)MemberwiseClone();
	}
}
