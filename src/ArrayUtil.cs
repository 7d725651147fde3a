using UnityEngine;
using System.Collections;

public static class ArrayUtil{
	
	// The first node with that objectName, or null.
	public static NodeObject getNodeObject(ArrayList nodeObjectArray, string objectName){
		foreach(NodeObject node in nodeObjectArray){
			if(node.objectName == objectName){
				return node;
			}
		}
		return null;
	}
}
