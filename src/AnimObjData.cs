/*
 * Per-texture mesh state: the object and filter that draw it, its vertex, color and UV arrays, and
 * a stack of reusable sprite numbers.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// テクスチャ１枚分の描画データ（１メッシュにまとめて描画）
/// </summary>
public class AnimObjData {
	public RaAnimData	animData		{ get; set; }
	public GameObject	gameObject		{ get; set; }
	public MeshFilter	meshFilter		{ get; set; }
	// スプライト１つにつき４頂点
	public Vector3[]	vertices		{ get; set; }
	public Color[]		colors			{ get; set; }
	public Vector2[]	UVs				{ get; set; }
	// 空きスプライト番号
	public Stack<int>	freeSpriteIndex	{ get; set; }
};
