/*
 * Layout file (src/Resources/layout/layout_*.xml, loaded as a TextAsset):
 * <layout>
 *   <model name="レイアウト">                       -> table[name], a Hashtable
 *     <path>bg.png</path>                           -> "path": ArrayList of imageFolder + "bg" (no extension)
 *     <part type="root|node|cell" name="..." parent="..." translation="x,y,z" rotation="0"
 *           rectangle="cx,cy,w,h" index="0" size="u,v,w,h" visible="true" modelName="..."/>
 *   </model>                                         -> one Hashtable per part, key name + "#" + its position
 *   <motion name="..." min="0" max="30" loop="true"> -> MotionModel (frames run at 30 per second)
 *     <joint bind="objectName">                      -> MotionJoint
 *       <curve id="0"><key frame="0" value="1"/><key frame="15" value="0" curve="3"/></curve>
 *     </joint>
 *   </motion>
 * </layout>
 * Part keys: "type", "name", "modelName" (default the model's name), "parent" (default "noParent"),
 * "translation" float[3] (relative to the parent part), "rotation" int (default 0), "rectangle" float[4]
 * (centre x, centre y, width, height), "index" int into "path" (default 0), "size" float[4]
 * (UV left, top, width, height; default 0,0,1,1), "visible" bool (default true).
 * Curve ids: 0 alpha, 1 scale x, 2 scale y, 3 rotation z (degrees), 4 position x, 5 position y (world);
 * a key's `curve` names another channel than its curve's id. min (default 0) / max are the first and
 * last frames; loop (default false) starts again at min after max, otherwise the motion stops at max.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Xml;

public class ReadProcessXml{
	
	public ArrayList motionItems{get;private set;}
	
	public ReadProcessXml(){
		motionItems = new ArrayList();
	}
	
	public XmlElement parseXml(string resourcePath){
		TextAsset textAsset = (TextAsset)Resources.Load(resourcePath, typeof(TextAsset));
		return parseText(textAsset.text);
	}
	
	private XmlElement parseText(string text){
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(text);
		return doc.DocumentElement;
	}
	
	public void splitLayoutModel(string imageFolder, Hashtable spriteHt, XmlElement root){
		readSpriteModel(imageFolder, spriteHt, root);
		readMotionModel(root);
	}
	
	public void readSpriteModel(string imageFolder, Hashtable spriteHt, XmlElement root){
		foreach(XmlElement model in root.GetElementsByTagName("model")){
			string modelName = model.GetAttribute("name");
			Hashtable modelHt = new Hashtable();
			ArrayList path = new ArrayList();
			foreach(XmlElement image in model.GetElementsByTagName("path")){
				path.Add(imageFolder + Path.ChangeExtension(image.InnerText.Trim(), null));
			}
			modelHt["path"] = path;
			
			int position = 0;
			foreach(XmlElement part in model.GetElementsByTagName("part")){
				Hashtable partHt = new Hashtable();
				partHt["type"] = part.GetAttribute("type");
				partHt["name"] = part.GetAttribute("name");
				partHt["modelName"] = attribute(part, "modelName", modelName);
				partHt["parent"] = attribute(part, "parent", "noParent");
				partHt["translation"] = toFloats(part.GetAttribute("translation"));
				partHt["rotation"] = int.Parse(attribute(part, "rotation", "0"));
				partHt["rectangle"] = toFloats(part.GetAttribute("rectangle"));
				partHt["index"] = int.Parse(attribute(part, "index", "0"));
				partHt["size"] = toFloats(attribute(part, "size", "0,0,1,1"));
				partHt["visible"] = bool.Parse(attribute(part, "visible", "true"));
				modelHt[part.GetAttribute("name") + "#" + position] = partHt;
				position++;
			}
			spriteHt[modelName] = modelHt;
		}
	}
	
	public void readMotionModel(XmlElement root){
		foreach(XmlElement motion in root.GetElementsByTagName("motion")){
			MotionModel motionModel = new MotionModel();
			motionModel.modelName = motion.GetAttribute("name");
			MotionValue motionValue = new MotionValue();
			motionValue.minPositon = toFloat(attribute(motion, "min", "0"));
			motionValue.maxPositon = toFloat(motion.GetAttribute("max"));
			motionValue.loopFlg = bool.Parse(attribute(motion, "loop", "false"));
			motionValue.framePosition = motionValue.minPositon;
			motionModel.m_ValueArray.Add(motionValue);
			
			foreach(XmlElement joint in motion.GetElementsByTagName("joint")){
				MotionJoint motionJoint = new MotionJoint();
				motionJoint.bindName = joint.GetAttribute("bind");
				foreach(XmlElement curve in joint.GetElementsByTagName("curve")){
					MotionCurve motionCurve = new MotionCurve();
					motionCurve.curveId = int.Parse(curve.GetAttribute("id"));
					foreach(XmlElement key in curve.GetElementsByTagName("key")){
						MotionKey motionKey = new MotionKey();
						motionKey.frame = toFloat(key.GetAttribute("frame"));
						motionKey.paramValue = toFloat(key.GetAttribute("value"));
						motionKey.curveId = int.Parse(attribute(key, "curve", curve.GetAttribute("id")));
						motionCurve.keys.Add(motionKey);
					}
					motionJoint.curves.Add(motionCurve);
				}
				motionModel.m_JointArray.Add(motionJoint);
			}
			motionItems.Add(motionModel);
		}
	}
	
	// The motions of a layout kept as text (the layout cache).
	public ArrayList readMotionModelTextAsset(TextAsset textAsset){
		readMotionModel(parseText(textAsset.text));
		return motionItems;
	}
	
	private static string attribute(XmlElement elem, string name, string defaultValue){
		return elem.HasAttribute(name) ? elem.GetAttribute(name) : defaultValue;
	}
	
	private static float toFloat(string text){
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
	
	private static float[] toFloats(string text){
		string[] items = text.Split(',');
		float[] values = new float[items.Length];
		for(int i = 0; i < items.Length; i++){
			values[i] = toFloat(items[i]);
		}
		return values;
	}
}
