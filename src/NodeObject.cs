using UnityEngine;
using System.Collections;

/// <summary>
/// One part of a layout and the GameObject built for it. translation is relative to the parent
/// part (the hierarchy is applied keeping local positions).
/// </summary>
public class NodeObject{
	
	public GameObject self;
	public string objectName;
	public string type;
	public ArrayList texturePath;
	public int index;
	public float rotation;
	public float[] translation;
	public float[] rectangle;
	public float[] size;
	public string parent;
	public string rootDisting;
	public bool visible;
	
	// Cells get their position when their object is made, before self is set.
	public void setTranslationGameObject(){
		if(self == null){
			return;
		}
		self.transform.localPosition = new Vector3(translation[0], translation[1], translation[2]);
	}
	
	public void setObjectNameGameObject(){
		self.name = objectName;
	}
	
	public void addVisible(){
		self.GetComponent<Renderer>().enabled = visible;
	}
	
	// Shows or hides everything below this part.
	public void childVisibleSet(bool flg){
		foreach(Renderer renderer in self.GetComponentsInChildren<Renderer>()){
			if(renderer.gameObject != self){
				renderer.enabled = flg;
			}
		}
	}
	
	// Keeps translation as the position relative to the parent.
	public void addChild(GameObject parentObj, NodeObject parentNode){
		self.transform.SetParent(parentObj.transform, false);
	}
}
