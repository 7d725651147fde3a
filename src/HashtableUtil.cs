using UnityEngine;
using System.Collections;

public static class HashtableUtil{
	
	// True when the table holds a table under that key (a model of that name).
	public static bool getHastableValue(Hashtable thisHt, string key){
		return thisHt[key] is Hashtable;
	}
}
