/*
 * Checks the digit-sprite mesh that PMNumberManager builds. Init resets the engine, loads the
 * common_number data (or the given JSON) at data scale 2, initializes the manager and returns the
 * shared mesh of "_common_number". Sprites are added and update(0) writes their quads into that
 * mesh, whose vertices, texture coordinates and indices the tests read.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Digit sprites of PMNumberManager on the one-mesh base.
public class AnimTests
{
	static Mesh Init(string json)
	{
		Engine.Reset();
		PMNumberManager.InitParam p = new PMNumberManager.InitParam();
		p.name = "common_number";
		p.shader = (Shader)Resources.Load("Shader/RaTransVerCol", typeof(Shader));
		p.animData = new RaAnimData();
		p.animData.initializeFromJson(json ?? ((TextAsset)Resources.Load("common_number", typeof(TextAsset))).text, 2f);
		PMNumberManager.initialize(-50f, new List<PMNumberManager.InitParam> { p });
		return GameObject.Find("_common_number").GetComponent<MeshFilter>().sharedMesh;
	}

	[Fact]
	public void DigitIsLaidOutAtPositionAndScaleAndFlips()
	{
		Mesh mesh = Init(null);
		PMNumberManager pm = PMNumberManager.getInstance();
		Assert.True(pm.add("F_7", new Vector2(100f, 50f), 0f, 0.8f));
		pm.update(0f);
		// The first triangle index gives the sprite's left-top vertex; the right-bottom one is
		// read three vertices later.
		int lt = mesh.triangles[0];
		// 16 x 20 cell, data scale 2, add scale 0.8, y up
		Assert.Equal(87.2f, mesh.vertices[lt].x, 3);
		Assert.Equal(66f, mesh.vertices[lt].y, 3);
		Assert.Equal(112.8f, mesh.vertices[lt + 3].x, 3);
		Assert.Equal(34f, mesh.vertices[lt + 3].y, 3);
		Assert.Equal(0.701f, mesh.uv[lt].x, 3);
		Assert.Equal(0.999f, mesh.uv[lt].y, 3);

		pm.removeAll();
		// With the three trailing flags on, the same left-top vertex takes other texture
		// coordinates.
		Assert.True(pm.add("F_7", new Vector2(100f, 50f), 0f, 0.8f, true, true, true));
		pm.update(0f);
		lt = mesh.triangles[0];
		Assert.Equal(0.8f, mesh.uv[lt].x, 3);
		Assert.Equal(0.9f, mesh.uv[lt].y, 3);
	}

	[Fact]
	public void UnknownNameIsRefused()
	{
		Init(null);
		Assert.False(PMNumberManager.getInstance().add("F_x", Vector2.zero, 0f, 1f));
	}

	[Fact]
	public void RemoveAllGivesSlotsBack()
	{
		Mesh mesh = Init(null);
		PMNumberManager pm = PMNumberManager.getInstance();
		for (int i = 0; i < 51; i++) pm.add("F_1", Vector2.zero, 0f, 1f);
		pm.update(0f);
		// 50 first slots, then a step of 20
		Assert.Equal(70 * 4, mesh.vertexCount);
		pm.removeAll();
		// After removeAll, 70 sprites fit the grown slots exactly and every quad is drawn, 6
		// indices each.
		for (int i = 0; i < 70; i++) pm.add("F_1", Vector2.zero, 0f, 1f);
		pm.update(0f);
		Assert.Equal(70 * 4, mesh.vertexCount);
		Assert.Equal(70 * 6, mesh.triangles.Length);
	}

	[Fact]
	public void TrianglesHoldOnlyEnabledSprites()
	{
		string quad = "\"vertexLT\":[-1,-1],\"vertexRT\":[1,-1],\"vertexLB\":[-1,1],\"vertexRB\":[1,1],\"beginU\":0,\"endU\":1,\"beginV\":0,\"endV\":1,\"alpha\":1";
		// "A" holds two entries and the second is marked isEnable false, so only one quad's 6
		// indices reach the triangles.
		Mesh mesh = Init("{\"A\":[{\"1\":{" + quad + "}},{\"1\":{\"isEnable\":false," + quad + "}}]}");
		PMNumberManager.getInstance().add("A", Vector2.zero, 0f, 1f);
		PMNumberManager.getInstance().update(0f);
		Assert.Equal(6, mesh.triangles.Length);
	}
}
