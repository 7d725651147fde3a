using System.Collections;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

// A layout file read into the table SceneWorkUtil builds from.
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
			XmlElement root = reader.parseXml("layout/layout_test");
			Hashtable table = new Hashtable();
			reader.splitLayoutModel("title/", table, root);

			Hashtable model = (Hashtable)table["レイアウト"];
			Assert.Equal(new ArrayList { "title/bg", "title/button" }, (ArrayList)model["path"]);
			Hashtable rootPart = (Hashtable)model["root#0"];
			Assert.Equal("noParent", rootPart["parent"]);
			Assert.Equal("レイアウト", rootPart["modelName"]);
			Assert.Equal(true, rootPart["visible"]);
			Assert.Equal(new float[] { 0, 0, 1, 1 }, (float[])rootPart["size"]);
			Hashtable cell = (Hashtable)model["有効#1"];
			Assert.Equal("cell", cell["type"]);
			Assert.Equal("・はい", cell["modelName"]);
			Assert.Equal("root", cell["parent"]);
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
			Assert.Equal(30f, motion.m_ValueArray[0].maxPositon);
		} finally {
			Resources.folder = folder;
			Engine.Reset();
		}
	}
}
