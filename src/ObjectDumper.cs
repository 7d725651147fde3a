using UnityEngine;
using System.Collections;
using System.Text;

/// <summary>
/// Writes a nested table as indented "key : value" lines (each list item followed by ", ").
/// </summary>
public static class ObjectDumper{
	
	public static StringBuilder Parse_kai(Hashtable thisHt, StringBuilder sb, int level, string indent){
		foreach(DictionaryEntry item in thisHt){
			sb.Append(indent).Append(item.Key).Append(" : ");
			if(item.Value is Hashtable){
				sb.AppendLine();
				Parse_kai((Hashtable)item.Value, sb, level + 1, indent + "\t");
			}else if(item.Value is IEnumerable && !(item.Value is string)){
				foreach(object value in (IEnumerable)item.Value){
					sb.Append(value).Append(", ");
				}
				sb.AppendLine();
			}else{
				sb.Append(item.Value).AppendLine();
			}
		}
		return sb;
	}
}
