/*
 * Checks motions read from layout XML: keys interpolated at a frame position, the shared
 * MotionTimer carrying a one-shot motion to its end and wrapping a looping one, and clones that
 * keep their edits to themselves. Read parses a fragment and Node builds a named object with a
 * material, so colour and transform can be read back. Control then joins the first joint's curves
 * to that object and registers the control with the motion's value, which is what lets the timer
 * drive it. The tests that use the engine or the timer call Engine.Reset first.
 */
using System.Collections;
using UnityEngine;
using Xunit;

// Motions: keys between frames, the timer's end and loop, clones.
public class MotionTests
{
	/// <summary>
	/// The reader takes a whole layout asset, so the fragment is wrapped in a layout root and only
	/// the first model parsed is returned.
	/// </summary>
	static MotionModel Read(string motionXml)
	{
		ReadProcessXml reader = new ReadProcessXml();
		return (MotionModel)reader.readMotionModelTextAsset(new TextAsset("<layout>" + motionXml + "</layout>"))[0];
	}

	static NodeObject Node(string name)
	{
		NodeObject node = new NodeObject();
		node.objectName = name;
		node.self = new GameObject(name);
		// The material is needed because curve 0 drives the renderer's colour alpha, which the
		// first test reads back.
		node.self.AddComponent<MeshRenderer>().material = new Material(Shader.Find("UnlitTransparent/RGBA"));
		return node;
	}

	static MotionControl Control(MotionModel motion, NodeObject node)
	{
		MotionControl control = new MotionControl();
		control.m_Value = motion.m_ValueArray;
		// Only joint 0 is bound, so each test's XML carries a single joint.
		control.bindName = motion.m_JointArray[0].bindName;
		control.curves = motion.m_JointArray[0].curves;
		control.nodeObjectArray = new ArrayList { node };
		// Adding the control to the first value's moveMotions is what lets setMotionTimer and the
		// timer move the node; without it only a direct setMotion call would touch it.
		motion.m_ValueArray[0].moveMotions.Add(control);
		return control;
	}

	[Fact]
	public void KeysAreInterpolatedPerChannel()
	{
		Engine.Reset();
		MotionModel motion = Read(@"<motion name='収穫' max='60'><joint bind='※なめこ_01'>
			<curve id='0'><key frame='0' value='1'/><key frame='30' value='0'/></curve>
			<curve id='5'><key frame='10' value='100'/><key frame='20' value='200'/>
				<key frame='0' value='0' curve='3'/><key frame='40' value='90' curve='3'/></curve>
			</joint></motion>");
		NodeObject node = Node("※なめこ_01");
		MotionControl control = Control(motion, node);

		// At frame 15 curve 0 runs from 1 at frame 0 to 0 at frame 30, giving alpha 0.5. Curve 5's
		// unmarked keys (100 at frame 10, 200 at frame 20) give y 150. The keys marked curve='3'
		// form their own channel, read as z rotation: 15/40 of 90 is 33.75.
		motion.m_ValueArray[0].framePosition = 15;
		control.setMotion();
		Assert.Equal(0.5f, node.self.GetComponent<Renderer>().material.color.a, 3);
		Assert.Equal(150f, node.self.transform.position.y, 3);
		Assert.Equal(33.75f, node.self.transform.eulerAngles.z, 2);

		// Frame 5 lies before the first unmarked key at frame 10, so y holds that key's 100 rather
		// than extending the line down to 50.
		motion.m_ValueArray[0].framePosition = 5;
		control.setMotion();
		Assert.Equal(100f, node.self.transform.position.y, 3);
	}

	[Fact]
	public void TimerStopsAtTheEndOrLoops()
	{
		Engine.Reset();
		// The timer lives on an object named Main Camera, and init runs before any value registers
		// with it.
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<MotionTimer>().init();
		MotionModel once = Read("<motion name='登場' max='10'><joint bind='a'><curve id='1'><key frame='0' value='0'/><key frame='10' value='1'/></curve></joint></motion>");
		MotionModel loop = Read("<motion name='点滅' min='0' max='30' loop='true'><joint bind='b'><curve id='0'><key frame='0' value='1'/></curve></joint></motion>");
		NodeObject node = Node("a");
		Control(once, node);
		once.m_ValueArray[0].setMotionTimer();
		loop.m_ValueArray[0].setMotionTimer();

		// Twenty ticks of 1/30 s move each motion 20 frames. The one-shot motion stops at its max
		// of 10, and its curve 1 (0 to 1) leaves scale x at 1; the looping one, with max 30, is
		// simply at 20.
		for (int i = 0; i < 20; i++) Engine.Frame(1f / 30f);
		Assert.Equal(10f, once.m_ValueArray[0].framePosition, 3);
		Assert.Equal(1f, node.self.transform.localScale.x, 3);
		Assert.Equal(20f, loop.m_ValueArray[0].framePosition, 3);

		// Fifteen more ticks take the loop to 35, which wraps past max 30 to 5, while the one-shot
		// stays parked at 10.
		for (int i = 0; i < 15; i++) Engine.Frame(1f / 30f);
		Assert.Equal(10f, once.m_ValueArray[0].framePosition, 3);
		Assert.Equal(5f, loop.m_ValueArray[0].framePosition, 3);

		// Once its timer entry is removed by the value's own index, a frame no longer moves the
		// value, so a rewind to 0 stays at 0.
		once.m_ValueArray[0].removeMotionTimer(once.m_ValueArray[0].index);
		once.m_ValueArray[0].framePosition = 0;
		Engine.Frame(1f / 30f);
		Assert.Equal(0f, once.m_ValueArray[0].framePosition);
	}

	[Fact]
	public void CloneChangesStayInTheClone()
	{
		MotionModel template = Read("<motion name='収穫' max='60'><joint bind='本体'><curve id='4'><key frame='0' value='0'/></curve></joint></motion>");
		// The asserts below require the clone's keys, joint bind name and value frame position to
		// be separate from the template's.
		MotionModel clone = template.clone();
		clone.m_JointArray[0].curves[0].keys[0].paramValue = 50;
		clone.m_JointArray[0].bindName = "※なめこ_02";
		clone.m_ValueArray[0].framePosition = 30;

		Assert.Equal(0f, template.m_JointArray[0].curves[0].keys[0].paramValue);
		Assert.Equal("本体", template.m_JointArray[0].bindName);
		Assert.Equal(0f, template.m_ValueArray[0].framePosition);
	}
}
