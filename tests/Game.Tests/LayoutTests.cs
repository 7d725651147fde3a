/*
 * Checks the layout and string readers on files written to temp folders. Resources.folder points
 * at them during each test and is put back in finally, together with Engine.Reset. The first test
 * reads the table that splitLayoutModel fills from parseXml, and the second looks up a key through
 * TextUtil. The third builds game objects from such a table with SceneWorkUtil, links the
 * hierarchy and plays a motion through MotionPlayer frame by frame.
 */
using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// A layout file read into the table SceneWorkUtil builds from; a text read from the string table.
public class LayoutTests
{
	const string Layout = @"<layout>
  <model name='レイアウト'>
    <path>bg.png</path><path>button.png</path>
    <part type='root' name='root' translation='0,0,0' rectangle='0,0,640,960'/>
    <part type='cell' name='有効' parent='root' modelName='・はい' translation='10,-20,-5' rotation='90'
          rectangle='0,0,64,32' index='1' size='0.5,0,0.5,0.25' visible='false'/>
  </model>
  <motion name='点滅' max='30' loop='true'>
    <joint bind='有効'><curve id='0'><key frame='0' value='1'/></curve></joint>
  </motion>
</layout>";

	[Fact]
	public void LayoutFileFillsTheTable()
	{
		string folder = Resources.folder;
		string dir = Path.Combine(Path.GetTempPath(), "layout-test");
		Directory.CreateDirectory(Path.Combine(dir, "layout"));
		File.WriteAllText(Path.Combine(dir, "layout", "layout_test.xml"), Layout);
		Engine.Reset();
		Resources.folder = dir;
		try {
			ReadProcessXml reader = new ReadProcessXml();
			// The path carries no .xml extension; the file written above is found under
			// Resources.folder.
			XmlElement root = reader.parseXml("layout/layout_test");
			Hashtable table = new Hashtable();
			reader.splitLayoutModel("title/", table, root);

			Hashtable model = (Hashtable)table["レイアウト"];
			// Each image path gets the given prefix and loses its extension.
			Assert.Equal(new ArrayList { "title/bg", "title/button" }, (ArrayList)model["path"]);
			// Parts are keyed by name, '#' and a number: 0 for the root, 1 for the cell.
			Hashtable rootPart = (Hashtable)model["root#0"];
			// Attributes the root leaves out take defaults: noParent, the model's own name,
			// visible, and a full 0,0,1,1 size.
			Assert.Equal("noParent", rootPart["parent"]);
			Assert.Equal("レイアウト", rootPart["modelName"]);
			Assert.Equal(true, rootPart["visible"]);
			Assert.Equal(new float[] { 0, 0, 1, 1 }, (float[])rootPart["size"]);
			Hashtable cell = (Hashtable)model["有効#1"];
			Assert.Equal("cell", cell["type"]);
			Assert.Equal("・はい", cell["modelName"]);
			Assert.Equal("root", cell["parent"]);
			// Comma lists become float arrays, rotation and index become ints, and visible becomes
			// a bool.
			Assert.Equal(new float[] { 10, -20, -5 }, (float[])cell["translation"]);
			Assert.Equal(90, cell["rotation"]);
			Assert.Equal(new float[] { 0, 0, 64, 32 }, (float[])cell["rectangle"]);
			Assert.Equal(1, cell["index"]);
			Assert.Equal(new float[] { 0.5f, 0, 0.5f, 0.25f }, (float[])cell["size"]);
			Assert.Equal(false, cell["visible"]);

			MotionModel motion = (MotionModel)reader.motionItems[0];
			Assert.Equal("点滅", motion.modelName);
			Assert.Equal("有効", motion.m_JointArray[0].bindName);
			Assert.True(motion.m_ValueArray[0].loopFlg);
			// The motion's max becomes its value track's end position, and loop sets loopFlg.
			Assert.Equal(30f, motion.m_ValueArray[0].maxPositon);
		} finally {
			Resources.folder = folder;
			Engine.Reset();
		}
	}

	// A key that stands inside an earlier entry's key or value still finds its own entry.
	[Fact]
	public void AStringIsFoundByItsWholeKey()
	{
		string folder = Resources.folder;
		string dir = Path.Combine(Path.GetTempPath(), "string-test", "string", LocalizeUtil.localizeSelectString());
		Directory.CreateDirectory(dir);
		// The first key begins with mode00.フード1 and the first value contains it, so only a
		// whole-key match returns the second entry's text.
		File.WriteAllText(Path.Combine(dir, "Localizable.txt"), "\"mode00.フード1_説明\" = \"mode00.フード1 の説明\";\n\"mode00.フード1\" = \"フード1をあげますか？\";\n");
		Engine.Reset();
		Resources.folder = Path.Combine(Path.GetTempPath(), "string-test");
		try {
			Assert.Equal("フード1をあげますか？", TextUtil.getTargetString("mode00.フード1"));
		} finally {
			Resources.folder = folder;
			Engine.Reset();
		}
	}

	const string Nested = @"<layout>
  <model name='レイアウト'>
    <part type='root' name='root' translation='0,0,0' rectangle='0,0,640,960'/>
    <part type='node' name='※はい' parent='root' translation='100,-200,-30' rectangle='0,0,0,0'/>
  </model>
  <model name='・はい'>
    <path>yes.png</path>
    <part type='root' name='root' translation='0,0,0' rectangle='0,0,0,0'/>
    <part type='cell' name='有効' parent='root' translation='10,5,-1' rectangle='-32,-16,64,32'/>
  </model>
  <motion name='登場' max='10'>
    <joint bind='※はい'><curve id='1'><key frame='0' value='0'/><key frame='10' value='2'/></curve></joint>
  </motion>
</layout>";

	// A node "※X" carries model "・X"; translations are relative to the parent part.
	[Fact]
	public void NestedModelFollowsItsNodeAndMotionPlaysToTheEnd()
	{
		string folder = Resources.folder;
		string dir = Path.Combine(Path.GetTempPath(), "layout-test");
		Directory.CreateDirectory(Path.Combine(dir, "layout"));
		File.WriteAllText(Path.Combine(dir, "layout", "layout_nested.xml"), Nested);
		Engine.Reset();
		Resources.folder = dir;
		try {
			// A MotionTimer on Main Camera is initialized before any layout object is built.
			new GameObject("Main Camera").AddComponent<MotionTimer>().init();
			SceneWorkUtil sceneWork = new SceneWorkUtil();
			ReadProcessXml reader = new ReadProcessXml();
			Hashtable table = new Hashtable();
			reader.splitLayoutModel("common/", table, reader.parseXml("layout/layout_nested"));
			sceneWork.createGameObjectAuto(table, "レイアウト", true);
			sceneWork.appliesHierarchy(sceneWork.nodeObjectArray);
			Assert.Equal("root:・はい", GameObject.Find("・はい:有効").transform.parent.name);
			// The cell's 10,5,-1 is added to the node's 100,-200,-30, giving 110,-195,-31.
			Assert.Equal(new Vector3(110, -195, -31), GameObject.Find("・はい:有効").transform.position);

			sceneWork.createMotionControl((MotionModel)reader.motionItems[0], sceneWork.nodeObjectArray);
			MotionPlayer player = new MotionPlayer();
			player.Initialize(sceneWork, reader.motionItems);
			player.Add(0, "登場");
			player.Play(0);
			// The loop allows at most 12 frames of 1/30 s and stops as soon as playback ends.
			for (int i = 0; i < 12 && player.IsPlaying(0); i++) {
				Engine.Frame(1f / 30f);
				player.Update();
			}
			Assert.False(player.IsPlaying(0));
			Assert.Equal(2f, GameObject.Find("※はい").transform.localScale.x, 3);
			// Curve 1 ends at 2, the node's scale, so the cell's offset of 10 doubles: 100 + 10 ×
			// 2 = 120.
			Assert.Equal(120f, GameObject.Find("・はい:有効").transform.position.x, 3);
		} finally {
			Resources.folder = folder;
			Engine.Reset();
		}
	}
}
