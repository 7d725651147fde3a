using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One of the 27 mushroom slots of GameData: the saved record (index to deadDate) and what the
/// growing scene uses to show it. The slot's object is the layout node "※なめこ_NN"; its motions
/// are its own copies of layout_mode00's "生える", "アイドル" and "収穫", bound to that object.
/// </summary>
public class GameDataNameko
{
	static readonly string[] MOTION_NAMES = { "生える", "アイドル", "収穫" };

	// セーブされる
	public int index;						// 枠番号 0-26
	public int image;						// メッシュ番号 0-26
	public int type;						// なめこの種類 0 = 空き
	public int mode;						// 0 生える 1 アイドル 2 収穫 3 枯れた・空き
	public int effect;						// 1 = 特別エフェクト
	public DateTime bornDate;				// 生えた日時
	public DateTime deadDate;				// 枯れる日時

	public ArrayList nodeObjectArray;
	public ArrayList namekoMotionItems;
	public GameObject self;
	public bool restart;
	public int cgid;						// 0 原木 1 育成空間
	public float sort;						// メッシュのZ
	public bool draw;
	public bool soundFlg;
	public int count;
	public float[] size;
	public float[] rectAngle;

	public int cgnum
	{
		get { return image; }
	}

	public GameDataNameko(int i_index)
	{
		index = i_index;
	}

	public static string getBindGameObjectName(int slot)
	{
		return "※なめこ_" + (slot + 1).ToString("d2");
	}

	/// <summary>
	/// Takes the slot's node from nodeObjectArray and reads its own three motions from layout_mode00.
	/// </summary>
	public void setGameObjectIntoSelf()
	{
		NodeObject node = ArrayUtil.getNodeObject(nodeObjectArray, getBindGameObjectName(index));
		self = node.self;
		size = node.size;
		rectAngle = node.rectangle;

		ReadProcessXml xml = new ReadProcessXml();
		xml.readMotionModel(xml.parseXml("layout/layout_mode00"));
		namekoMotionItems = new ArrayList();
		foreach(string name in MOTION_NAMES)
		{
			namekoMotionItems.Add(new SceneWorkUtil().searchMotionItems(xml.motionItems, name));
		}
	}

	// モーションをこの枠のオブジェクトに結び付ける（再生はしない）
	public void bindGameObject()
	{
		foreach(MotionModel model in namekoMotionItems)
		{
			List<MotionControl> moveMotions = new List<MotionControl>();
			foreach(MotionJoint joint in model.m_JointArray)
			{
				MotionControl control = new MotionControl();
				control.m_Value = model.m_ValueArray;
				control.bindName = self.name;
				control.modelName = model.modelName;
				control.curves = joint.curves;
				control.nodeObjectArray = nodeObjectArray;
				moveMotions.Add(control);
			}
			model.m_ValueArray[0].moveMotions = moveMotions;
		}
	}

	MotionModel prvMotion(string name)
	{
		return new SceneWorkUtil().searchMotionItems(namekoMotionItems, name);
	}

	public MotionValue getMotionValueWithName(string name)
	{
		return prvMotion(name).m_ValueArray[0];
	}

	public void namekoGrow() { new SceneWorkUtil().setMotionTimer(prvMotion("生える")); }
	public void namekoIdol() { new SceneWorkUtil().setMotionTimer(prvMotion("アイドル")); }
	public void namekoHarvest() { new SceneWorkUtil().setMotionTimer(prvMotion("収穫")); }
	public void removeGrowMotion() { new SceneWorkUtil().removeMotionTimer(prvMotion("生える")); }
	public void removeIdolMotion() { new SceneWorkUtil().removeMotionTimer(prvMotion("アイドル")); }
	public void removeNamekoHarvest() { new SceneWorkUtil().removeMotionTimer(prvMotion("収穫")); }

	/// <summary>
	/// Empties the slot: its motions stop, its particle in effectList (or null) is hidden, and
	/// mode 3 keeps a tap on it from starting a harvest.
	/// </summary>
	public void dead(ArrayList effectList)
	{
		if(namekoMotionItems != null)
		{
			removeGrowMotion();
			removeIdolMotion();
			removeNamekoHarvest();
		}
		if(effectList != null)
		{
			(effectList[index] as GameObject).SetActive(false);
		}
		type = 0;
		mode = 3;
		effect = 0;
	}

	// nameko/funghi は 9x6 セル: 上3段が原木、下3段がフリー（セル 32x44、基準点は下中央）
	public NamekoMeshManager.MeshData type_plant(int num)
	{
		return prvMeshData(num, 0);
	}

	public NamekoMeshManager.MeshData type_free(int num)
	{
		return prvMeshData(num, 3);
	}

	NamekoMeshManager.MeshData prvMeshData(int num, int row)
	{
		NamekoMeshManager.MeshData data = new NamekoMeshManager.MeshData();
		data.beginU = (num % 9) / 9f;
		data.endU = data.beginU + 1f / 9f;
		data.beginV = (row + num / 9) / 6f;
		data.endV = data.beginV + 1f / 6f;
		data.width = 32f;
		data.height = 44f;
		data.centerX = 16f;
		data.centerY = 44f;
		return data;
	}
}
