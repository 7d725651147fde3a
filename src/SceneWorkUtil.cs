/*
 * Builds a layout's sprite hierarchy from a layout XML and attaches motion playback to it.
 * autoXmlParser turns the XML into nested Hashtables keyed by model name. createGameObjectAuto
 * walks one model's entries and creates a NodeObject and GameObject for each root, node or cell
 * entry, appending every NodeObject to nodeObjectArray and recursing into sub-models named by node
 * entries. appliesHierarchy must run afterwards to parent each node by name. The motion methods
 * build one MotionControl per joint of a MotionModel and keep timer state in that model's first
 * MotionValue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System;

public class SceneWorkUtil{
	
	/// NodeObject
	string objectName;
	/// <summary>
	/// These fields are scratch storage: each typeCellCreate, typeRootCreate or typeNodeCreate call
	/// overwrites them, so they only hold the most recent entry's values, and the created
	/// NodeObject receives the same references.
	/// </summary>
	string type;
	string parent;
	int indexNum;
	float[] rectAngle;
	float[] translation;
	float[] size;
	GameObject textureObj;
	bool visible;
	
	ArrayList texturePath;
	
	/// <summary>
	/// Collects every NodeObject created by the type*Create methods, in creation order.
	/// appliesHierarchy and the parent lookups search this list, and init replaces it with a new
	/// empty list.
	/// </summary>
	public ArrayList nodeObjectArray{get;private set;}
	
	public SceneWorkUtil(){
		init();
	}
	
	private void init(){
		objectName 	= string.Empty;
		type 		= string.Empty;
		parent 		= string.Empty;
		indexNum 	= 0;
		rectAngle 	= null;
		translation = null;
		size 		= null;
		texturePath = null;
		textureObj 	= null;
		visible 	= false;
	
		nodeObjectArray 	= new ArrayList();
	}
	
	/// <summary>
	/// Parses the XML file and lets splitLayoutModel fill a new table whose entries are keyed by
	/// model name. When flg is set, the table is also dumped through ObjectDumper.Parse_kai into a
	/// local StringBuilder. The table is what createGameObjectAuto and getImagePath read.
	/// </summary>
	public Hashtable autoXmlParser(string imageFolderName, string xmlFileName, bool flg){
		ReadProcessXml readXml = new ReadProcessXml();
		XmlElement xmlNode = readXml.parseXml(xmlFileName);
		
		Hashtable spriteHt = new Hashtable();
		readXml.splitLayoutModel(imageFolderName, spriteHt, xmlNode);
		
		if (flg){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			ObjectDumper.Parse_kai(spriteHt, sb, 0, string.Empty);
		}
		return spriteHt;
	}
	
	// hashtable 
	public Hashtable getHashtableValue(Hashtable thisHt,string keyOne){
		// A missing key gives null, since a Hashtable indexer returns null for an absent key and
		// casting null to Hashtable succeeds.
		Hashtable tableSet = (Hashtable)thisHt[keyOne];
		return tableSet;
	}
	
	/// <summary>
	/// Only the last key may be missing, which gives null. If an earlier key is missing, the next
	/// indexer is applied to null and throws NullReferenceException. The three-key overload below
	/// follows the same rule.
	/// </summary>
	public Hashtable getHashtableValue(Hashtable thisHt,string keyOne,string keyTwo){
		Hashtable tableSet = (Hashtable)((Hashtable)thisHt[keyOne])[keyTwo];
		return tableSet;
	}
	
	public Hashtable getHashtableValue(Hashtable thisHt,string keyOne,string keyTwo,string keyThr){
		Hashtable tableSet = (Hashtable)((Hashtable)((Hashtable)thisHt[keyOne])[keyTwo])[keyThr];
		return tableSet;
	}
	
	/// <summary>
	/// The "path" list of a model holds its texture paths. typeCellCreate indexes it with each
	/// cell's "index" value.
	/// </summary>
	public ArrayList getImagePath(Hashtable thisHt,string keyOne){
		ArrayList texturePath = (ArrayList)((Hashtable)thisHt[keyOne])["path"];
		return texturePath;
	}

    /// <summary>
    /// Creates a 940 by 1260 sprite centred at z -700 through CreateTextureObject.createSprite. It
    /// then gives the sprite a new material on the UnlitTransparent/RGBA shader with opaque black
    /// colour.
    /// </summary>
    public GameObject createBlackSprite(){

        // Blackの板の中央座標
        float[] fSetPos = new float[]
        {
			0,  	// x = 横
			0,  	// y = 縦
			-700.0f // z = 奥
        };
        
        // Spriteの大きさ
        GameObject blackSprite    = CreateTextureObject.createSprite("blackSpriteFade", 940.0f, 1260.0f, fSetPos);

		//メッシュレンダラなどの設定
		Shader uShader = Shader.Find( "UnlitTransparent/RGBA" );
		Material uMat =  new Material( uShader );
		Color uColor = new Color(0.0f, 0.0f, 0.0f, 1.0f);
		uMat.color = uColor;
		blackSprite.GetComponent<Renderer>().material = uMat;
    
        return blackSprite;
    }//end createBlackSprite()


    /// <summary>
    /// Builds a mesh of two black bands, one on each side of x = 0, and adds a BoxCollider for each
    /// band. The object is placed at z -700, like createBlackSprite.
    /// </summary>
    public GameObject createBlackMatSprite(){

		//ここからGameObject生成
        GameObject newSprObject = new GameObject("blackSpriteMat");
		newSprObject.transform.localPosition = new Vector3(0,0,-700);

		//各コンポーネント（MeshFilter、MeshRendere）を作成
		MeshFilter newMeshFilter = (MeshFilter)newSprObject.AddComponent(typeof(MeshFilter));
		newSprObject.AddComponent(typeof(MeshRenderer));

		// Worked values: StartX -320 and EndX -960 make the left band, StartX2 320 and EndX2 960
		// make the right band, and EndY 1120 and EndY2 -1120 give each band its top and bottom.
		// StartY and StartY2 only feed those two values.
		float StartX = -320;
		float EndX = StartX-640;

		float StartX2 = 320;
		float EndX2 = StartX2+640;

		float StartY = 480;
		float EndY = StartY+640;

		float StartY2 = -480;
		float EndY2 = StartY2-640;

		//各項目にVector3を作成
		Vector3[] uVertices = new Vector3[16];
		//TopLeft
		uVertices[4] = new Vector3(EndX, EndY, 0);
		// Each band's corners go top-left, top-right, bottom-left, bottom-right. For the left band
		// that is (-960,1120), (-320,1120), (-960,-1120), (-320,-1120), and the right band
		// occupies slots 8 to 11 the same way.
		uVertices[5] = new Vector3(StartX, EndY, 0);
		uVertices[6] = new Vector3(EndX, EndY2, 0);
		uVertices[7] = new Vector3(StartX, EndY2, 0);
		
		//TopRight
		uVertices[8] = new Vector3(StartX2, EndY, 0);
		uVertices[9] = new Vector3(EndX2, EndY, 0);
		uVertices[10] = new Vector3(StartX2, EndY2, 0);
		uVertices[11] = new Vector3(EndX2, EndY2, 0);

		//TextureのVector2を作成
		Vector2[] uUVs = new Vector2[16];
		// Every UV is zero, so the material colour alone decides what is drawn.
		for(int index=0; index < 16; index++){
			uUVs[index] = Vector2.zero;
		}

		//ポリゴンを作成
		int StartIndex = 0;
		// Four groups of four vertices each get six indices, 24 in all. Starting from s, they are
		// (s, s+3, s+2) and (s+3, s, s+1); for s = 4 that gives 4,7,6 and 7,4,5. Slots 0 to 3 and
		// 12 to 15 keep the default Vector3.zero.
		int planeNum = 4;
		int totalNum = 6*planeNum;
		int[] TriangleIndexs = new int[totalNum];
		for(int i=0; i < planeNum; i++){
			TriangleIndexs[i*6]   = StartIndex;
			TriangleIndexs[i*6+1] = StartIndex+3;
			TriangleIndexs[i*6+2] = StartIndex+2;
			TriangleIndexs[i*6+3] = StartIndex+3;
			TriangleIndexs[i*6+4] = StartIndex;
			TriangleIndexs[i*6+5] = StartIndex+1;
			StartIndex += 4;
		}

		Mesh mesh = new Mesh();
		mesh.name = newSprObject.name;
		mesh.vertices = uVertices;
		mesh.uv = uUVs;
		mesh.triangles = TriangleIndexs;
		
		newMeshFilter.sharedMesh = mesh;

		//メッシュレンダラなどの設定
		Shader uShader = Shader.Find( "UnlitTransparent/RGBACutoff" );
		Material uMat =  new Material( uShader );
		uMat.color = Color.black;
		newSprObject.GetComponent<Renderer>().material = uMat;

		var boxCollider = newSprObject.AddComponent<BoxCollider>();

		// Worked values: the first collider's centre x is (EndX-StartX)-20 = -640-20 = -660, and
		// its size is EndX-StartX = -640 by EndY-EndY2 = 2240. The second collider's centre x is
		// 640+20 = 660, and its size x is StartX2-EndX2 = -640.
		boxCollider.center = new Vector3((EndX-StartX)-20, 0, 0);
		boxCollider.size = new Vector3(EndX-StartX, EndY-EndY2,0);

		var boxCollider2 = newSprObject.AddComponent<BoxCollider>();
		boxCollider2.center = new Vector3((EndX2-StartX2)+20, 0, 0);
		boxCollider2.size = new Vector3(StartX2-EndX2,EndY-EndY2,0);

        return newSprObject;
    }//end createBlackMatSprite()

	/// <summary>
	/// Does a linear scan and returns the first model whose modelName equals motionName, or null
	/// when there is none.
	/// </summary>
	public MotionModel searchMotionItems(ArrayList motionItems, string motionName){
		foreach(MotionModel motionModel in motionItems){
			if(motionModel.modelName == motionName){
				return motionModel; 
			}
		}
		return null;
	}

	/// <summary>
	/// Returns a clone of the first match, or null when no match exists.
	/// </summary>
	public MotionModel searchAndCloneMotionItems(ArrayList motionItems, string motionName){
		MotionModel motionModel = searchMotionItems(motionItems, motionName);
		if(motionModel != null){
			return motionModel.clone();
		}
		return null;
	}

	/// <summary>
	/// Returns the first node whose objectName equals seatchName, or null when there is none. Later
	/// nodes with the same name are never returned.
	/// </summary>
	public NodeObject seatchNodeObject(ArrayList nodeObjectArray, string seatchName){
		foreach(NodeObject uNodeObject in nodeObjectArray){
			if(uNodeObject.objectName.Equals(seatchName)){
				return uNodeObject;
			}
		}
		
		return null;
	}

	/// <summary>
	/// Creates a textured node for a "cell" entry. The node goes into nodeObjectArray before any
	/// field is filled. It reads translation, rotation, type, rectangle, index, size, parent, name
	/// and visible from currentHt, then builds the GameObject through
	/// CreateGameObject.createObjectAuto.
	/// </summary>
	public void typeCellCreate(Hashtable spriteHt, Hashtable currentHt, string modelName, bool visibleFlg){
		
		NodeObject node 		= new NodeObject();
		nodeObjectArray.Add(node);
		
		// テクスチャ
		texturePath	= getImagePath(spriteHt, modelName);
		node.texturePath = texturePath;
		
		// translation
		translation 			= (float[])currentHt["translation"];
		node.translation 		= translation;
		node.setTranslationGameObject();
		
		//rotation
		float fRota = (int)currentHt["rotation"];
		// fRota came from unboxing the "rotation" entry as int. That entry must therefore be a
		// boxed int, or the cast throws InvalidCastException, and the whole number is then widened
		// to float.
		node.rotation = fRota;
		
		// type
		type					= (string)currentHt["type"];
		node.type 				= type;
		
		// center rectangle
		rectAngle				= (float[])currentHt["rectangle"];
		node.rectangle			= rectAngle; // center
		
		// index
		indexNum				= (int)currentHt["index"];
		node.index				= indexNum;
		
		// 表示サイズ
		size					= (float[])currentHt["size"];
		node.size = size;
		
		//親
		parent					= (string)currentHt["parent"];
		// This parent name is prefixed with the entry's modelName, in the same way as the cell
		// names below. The prefixed parent still matches the prefixed object name that
		// appliesHierarchy looks up.
		if(parent=="・商品枠"){
			parent = (string)currentHt["modelName"]+":"+parent;
		}
		node.parent = parent;
		
		node.rootDisting = modelName;
		
		//object name
		objectName 				= (string)currentHt["name"];
		
		// Prefixing these object names with the entry's modelName and ":" makes each GameObject
		// name specific to its model. GameObject.Find and seatchNodeObject both resolve parents by
		// name.
		if(objectName=="有効" || objectName=="選択"){
			objectName = (string)currentHt["modelName"]+":"+objectName;
		}
		if(objectName=="本体" || objectName=="胞子" ){
			objectName = (string)currentHt["modelName"]+":"+objectName;
		}
		if(objectName=="・商品枠" || objectName=="・商品" || objectName=="※金額枠" || objectName=="・購入済み" || objectName=="・ロック" || objectName=="・使用中"){
			objectName = (string)currentHt["modelName"]+":"+objectName;
		}
		node.objectName			= objectName;
		
		// The texture path comes from the model's "path" list at this cell's index. rectangle
		// needs at least four entries, passed in the order 2, 3, then 0, 1. size also needs four
		// entries.
		textureObj = CreateGameObject.createObjectAuto(objectName, (string)texturePath[indexNum], visibleFlg, rectAngle[2], rectAngle[3], 0f,
		                                                    rectAngle[0], rectAngle[1], size[0], size[1], size[2], size[3],
		                                                    translation, fRota);
		
		node.self = textureObj;
		// The returned object is renamed to the prefixed objectName so that name lookups find it.
		node.self.name = objectName;
		
		// visible
		visible = (bool)currentHt["visible"];
		node.visible 			= visible;
		node.addVisible();

		// A hidden node also hides its children through childVisibleSet(false), after addVisible
		// has recorded the flag.
		if(!node.visible){
			node.childVisibleSet(false);
		}
		
	}//typeCellCreate
	
	// rootのとき
	public void typeRootCreate(Hashtable spriteHt, Hashtable currentHt, string modelName){
		
		// The name gets ":" and modelName appended. When the entry's name is "root", the result
		// equals the "root:" + rootDisting key that appliesHierarchy builds.
		objectName 				= (string)currentHt["name"]+":"+modelName;
		
		// This local shadows the textureObj field, which this method leaves unchanged. The object
		// starts empty apart from a MeshRenderer.
		GameObject textureObj 	= new GameObject();
		NodeObject node 		= new NodeObject();
		textureObj.AddComponent(typeof(MeshRenderer));
		
		nodeObjectArray.Add(node); // nodeArray
		
		node.self 				= textureObj;
		node.objectName 		= objectName;
		node.setObjectNameGameObject();
		
		// translation
		translation 			= (float[])currentHt["translation"];
		node.translation 		= translation;
		node.setTranslationGameObject();
		
		// type
		type					= (string)currentHt["type"];
		node.type 				= type;
		
		// visible
		visible = (bool)currentHt["visible"];
		node.visible = visible;
		node.addVisible();
		
		//visible false
		if(!node.visible){
			node.childVisibleSet(false);
		}
		
		// center rectangle
		rectAngle				= (float[])currentHt["rectangle"];
		node.rectangle			= rectAngle; // center
		
		// root parent
		parent					= (string)currentHt["parent"];
		node.parent				= parent;
		
		// A sub-model's root is attached to the GameObject whose name is the model name with "・"
		// replaced by "※". typeNodeCreate gives node objects names of that form, so a root of a
		// sub-model reached by recursion finds the node that references it.
		string textureName		= modelName.Replace("・", "※");
		GameObject gameObjetc = GameObject.Find(textureName);
		
		// どの親モデルかチェック
		if(gameObjetc==null)return;

			// rootDisting is set only when that object exists. The node passes itself as the
			// NodeObject argument to addChild.
			node.rootDisting		= modelName;
			node.addChild(gameObjetc, node);

	}//typeRootCreate
	
	
	/// <summary>
	/// Creates an empty, untextured grouping node for a "node" entry. Only "※金額枠" gets the
	/// modelName prefix, matching the prefixed names in typeCellCreate.
	/// </summary>
	public void typeNodeCreate(Hashtable spriteHt, Hashtable currentHt, string modelName){
		
		objectName 				= (string)currentHt["name"];
		if(objectName=="※金額枠"){
			objectName = (string)currentHt["modelName"]+":"+objectName;
		}
				
		GameObject textureObj 	= new GameObject();
		NodeObject node 		= new NodeObject();
		textureObj.AddComponent(typeof(MeshRenderer));
		
		nodeObjectArray.Add(node); // nodeArray
		
		node.self 				= textureObj;
		node.objectName 		= objectName;
		node.self.name 			= objectName;
		
		// translation
		translation 			= (float[])currentHt["translation"];
		node.translation 		= translation;
		node.setTranslationGameObject();
		
		// type
		type					= (string)currentHt["type"];
		node.type 				= type;
		
		// visible
		visible = (bool)currentHt["visible"];
		node.visible = visible;
		node.addVisible();
		
		//visible false
		if(!node.visible){
			node.childVisibleSet(false);
		}
		
		// center rectangle
		rectAngle				= (float[])currentHt["rectangle"];
		node.rectangle			= rectAngle;
		
		// parent
		parent					= (string)currentHt["parent"];
		
		if(parent=="・商品枠"){
			parent = (string)currentHt["modelName"]+":"+parent;
		}
		node.parent 			= parent;
		
		node.rootDisting		= modelName;
	}//typeNodeCreate

	/// <summary>
	/// Dispatches every Hashtable-valued entry of one model by its "type" value to the root, node
	/// or cell builder. Each such value needs a non-null "type", because ToString on null throws.
	/// Hashtable enumeration order is not defined, so parenting is left to appliesHierarchy.
	/// </summary>
	public void createGameObjectAuto(Hashtable spriteHt, string modelName, bool visibleFlg){

		Hashtable currentHt = null;
		
		currentHt = getHashtableValue(spriteHt, modelName);
		
		foreach(var a in currentHt){
			if (a.GetType() == typeof(System.Collections.DictionaryEntry))
			{
				DictionaryEntry item = (System.Collections.DictionaryEntry)a;
				// Entries whose value is not a Hashtable, such as the "path" list, are skipped.
				if (item.Value.GetType() == typeof(System.Collections.Hashtable))
				{
					Hashtable currentNameHt = (System.Collections.Hashtable)item.Value;
					
					// 中身がroot,node,cellの場合
					if(currentNameHt["type"].ToString().Equals("root")){
						typeRootCreate(spriteHt, currentNameHt, modelName);
						
					}else if(currentNameHt["type"].ToString().Equals("node")){
						
						typeNodeCreate(spriteHt, currentNameHt, modelName);
						
						// 名前のサフィックスの違うmodelNameを解決するための処理
						var modelNameTmp = currentNameHt["name"].ToString().Replace("※", "・");
						if (HashtableUtil.getHastableValue(spriteHt, modelNameTmp))
							createGameObjectAuto(spriteHt, modelNameTmp, visibleFlg);

					}else if(currentNameHt["type"].ToString().Equals("cell")){
						typeCellCreate(spriteHt, currentNameHt, modelName, visibleFlg);
					}
					
				}
			}
			
		}
		
	}//createGameObjectAuto

	// 親子関係の適用
	public void appliesHierarchy(ArrayList nodeObjectHt){
		// Parents each node in the given list. Parent nodes are always searched in this instance's
		// nodeObjectArray, and parent GameObjects through GameObject.Find. Nodes whose parent is
		// null or "noParent" are left alone.
		foreach(object item in nodeObjectHt){
			NodeObject node = (NodeObject)item;
			if(node.parent != "noParent" && node.parent != null){
				if(node.parent == "root"){
					// Worked value: a node of model "・A" whose parent is "root" is attached to
					// "root:・A", the name typeRootCreate gave that model's root.
					string rootName = node.parent + ":" + node.rootDisting;
					GameObject parentObj = GameObject.Find(rootName);
					NodeObject parentNode = seatchNodeObject(nodeObjectArray, rootName);
					node.addChild(parentObj, parentNode);
				}else{
					GameObject parentObj = GameObject.Find(node.parent);
					NodeObject parentNode = seatchNodeObject(nodeObjectArray, node.parent);
					node.addChild(parentObj, parentNode);
				}
			}
		}
	}//appliesHierarchy

	/// <summary>
	/// Installs a new list of controls on the model's first MotionValue, so m_ValueArray must hold
	/// at least one element. An active timer, marked by an index other than -1, is removed first.
	/// The frame position then goes back to 0 and a new timer starts.
	/// </summary>
	private void setMoveMotionsToMotionModel(MotionModel motionModel, List<MotionControl> moveMotions){
		MotionValue motionValue = motionModel.m_ValueArray[0];
		
		// もし戻し用MotionControlのリストがのこっているなら消す
		if(motionValue.index != -1){
			motionValue.removeMotionTimer(motionValue.index);
		}
		motionValue.moveMotions = moveMotions;
		motionValue.framePosition = 0.0f;
		
		// デフォ画像からコマ送り調整
		
		motionValue.setMotionTimer();
	}

	/// <summary>
	/// Creates one MotionControl for each non-null joint. Every control is bound to newBindName
	/// instead of the joint's own bindName and shares the model's m_ValueArray. setMotion runs on
	/// each control, then the list is installed and its timer restarted; the same list is returned.
	/// </summary>
	public List<MotionControl> setMotionGameObjectWithNewBindName(MotionModel motionModel,ArrayList nodeObjectArray, string newBindName){

		// 新規バインドネーム
		string newBind = newBindName;
		List<MotionControl> moveMotions = new List<MotionControl>();
		
		foreach(MotionJoint motionJoint in motionModel.m_JointArray){
			if(motionJoint != null){
				MotionControl motionControl = new MotionControl();
				
				motionControl.m_Value = motionModel.m_ValueArray;
				
				// Every control gets the same bind name, so all joints of this motion drive the
				// same target.
				motionControl.bindName 			= newBind;
				motionControl.modelName			= motionModel.modelName;
				motionControl.curves 			= motionJoint.curves;
				
				motionControl.nodeObjectArray = nodeObjectArray;
				
				// 【ニャー】アゲチュン・骨格取得用の処理
				motionControl.AotoChangFlg = true;
				
				// セットする
				motionControl.setMotion();
				
				// リストに詰める
				moveMotions.Add(motionControl);
			}
		}

		setMoveMotionsToMotionModel(motionModel, moveMotions);
		return moveMotions;
	}

	/// <summary>
	/// Works like setMotionGameObjectWithNewBindName, but each control also receives the size array
	/// of the node named "NEW".
	/// </summary>
	public List<MotionControl> setMotionGameObjectWithSize(MotionModel motionModel, ArrayList nodeObjectArray, string newBindName){
		
		// 新規バインドネーム
		string newBind = newBindName;
		List<MotionControl> moveMotions = new List<MotionControl>();
		
		foreach(MotionJoint motionJoint in motionModel.m_JointArray){
			if(motionJoint != null){
				MotionControl motionControl = new MotionControl();
				
				motionControl.m_Value = motionModel.m_ValueArray;
				
				motionControl.bindName 			= newBind;
				motionControl.modelName			= motionModel.modelName;
				motionControl.curves 			= motionJoint.curves;
				
				motionControl.nodeObjectArray = nodeObjectArray;
				
				// vs size
				NodeObject vsSizeNode =  ArrayUtil.getNodeObject(nodeObjectArray, "NEW");
				// The lookup runs inside the loop, so every control gets the same node's size
				// array.
				motionControl.sizeArray = vsSizeNode.size;
				
				// 【ニャー】アゲチュン・骨格取得用の処理
				motionControl.AotoChangFlg = true;
				
				// セットする
				motionControl.setMotion();
				
				// リストに詰める
				moveMotions.Add(motionControl);
			}
		}
		
		setMoveMotionsToMotionModel(motionModel, moveMotions);
		return moveMotions;
	}

	/// <summary>
	/// Restarts playback from frame 0 with an empty time buffer and sets movedFlg to true. No
	/// controls are rebuilt.
	/// </summary>
	public void setMotionTimer(MotionModel motionModel){
		MotionValue motionValue = motionModel.m_ValueArray [0];
		motionValue.framePosition = 0.0f;
		motionValue.timeBuf = 0.0f;
		motionValue.setMotionTimer();
		
		motionValue.movedFlg = true;
	}
	
	/// <summary>
	/// Stops the timer stored at the first MotionValue's index and sets movedFlg to false.
	/// </summary>
	public void removeMotionTimer(MotionModel motionModel){
		MotionValue motionValue = motionModel.m_ValueArray [0];
		motionValue.removeMotionTimer(motionValue.index);
		
		motionValue.movedFlg = false;
	}
	
	/// <summary>
	/// Builds one control per non-null joint using each joint's own bindName. Unlike the other
	/// builders, it does not call setMotion, set modelName or touch the timer.
	/// </summary>
	public void createMotionControl(MotionModel motionModel, ArrayList nodeObjectArray){
		
		List<MotionControl> moveMotions = new List<MotionControl>();
		
		// 動かす物の数
		foreach(MotionJoint motionJoint in motionModel.m_JointArray){
			if(motionJoint != null){
				MotionControl motionControl = new MotionControl();
				
				motionControl.m_Value = motionModel.m_ValueArray;
				
				motionControl.bindName 			= motionJoint.bindName;
				motionControl.curves 			= motionJoint.curves;
				
				motionControl.nodeObjectArray = nodeObjectArray;
				
				// リストに詰める
				moveMotions.Add(motionControl);
			}
		}
		
		MotionValue motionValue = motionModel.m_ValueArray [0];
		motionValue.moveMotions = moveMotions;
	}//アゲチュン用のMotionControlの作成

	/// <summary>
	/// Same as createMotionControl, except setMotion runs on each control before it is stored. The
	/// timer is still left unchanged.
	/// </summary>
	public void createMotionControlWithSetMotion(MotionModel motionModel, ArrayList nodeObjectArray){
		
		List<MotionControl> moveMotions = new List<MotionControl>();
		
		// 動かす物の数
		foreach(MotionJoint motionJoint in motionModel.m_JointArray){
			if(motionJoint != null){
				MotionControl motionControl = new MotionControl();
				
				motionControl.m_Value = motionModel.m_ValueArray;
				
				motionControl.bindName 			= motionJoint.bindName;
				motionControl.curves 			= motionJoint.curves;
				
				motionControl.nodeObjectArray = nodeObjectArray;
				motionControl.setMotion();
				// リストに詰める
				moveMotions.Add(motionControl);
			}
		}
		
		MotionValue motionValue = motionModel.m_ValueArray [0];
		motionValue.moveMotions = moveMotions;
	}//アゲチュン用のMotionControlの作成

}//SceneWorkUtil
