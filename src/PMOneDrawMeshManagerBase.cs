/*
 * Holds a body object at a base Z and grows per-texture vertex, color and UV buffers in blocks of
 * four vertices per quad. A derived class reserves the first block with _addSpriteBuffer.
 * _createSpriteMeshParams then pops quad indices from the free stack, growing the buffers by the
 * step count whenever the stack is empty. destroy removes the body and its children.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// テクスチャ毎に１メッシュで描画するマネージャの基底
/// </summary>
public class PMOneDrawMeshManagerBase {
	#region 定数

	/// <summary>
	/// レイヤー間の深度の差
	/// </summary>
	protected const float Z_STEP = 0.01f;

	#endregion

	#region 変数

	protected GameObject	m_Body = null;

	private int	m_FirstSpriteNum;
	private int	m_StepSpriteNum;

	#endregion

	#region 関数

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_Name">オブジェクト名</param>
	/// <param name="i_fZ">基本Z座標</param>
	/// <param name="i_FirstSpriteNum">最初に確保するスプライト数</param>
	/// <param name="i_StepSpriteNum">足りなくなった時に追加するスプライト数</param>
	public PMOneDrawMeshManagerBase( string i_Name, float i_fZ, int i_FirstSpriteNum, int i_StepSpriteNum ) {
		m_Body = new GameObject( i_Name );
		m_Body.transform.position = new Vector3( 0f, 0f, i_fZ );
		m_FirstSpriteNum = i_FirstSpriteNum;
		m_StepSpriteNum = i_StepSpriteNum;
	}

	#endregion

	#region メソッド

	/// <summary>
	/// スプライト数を追加（初回は FIRST、以降は STEP）
	/// </summary>
	protected void _addSpriteBuffer( AnimObjData io_AnimObjData ) {
		int oldNum = 0;
		if( io_AnimObjData.vertices == null ) {
			io_AnimObjData.vertices = new Vector3[0];
			io_AnimObjData.colors = new Color[0];
			io_AnimObjData.UVs = new Vector2[0];
			io_AnimObjData.freeSpriteIndex = new Stack<int>();
		} else {
			// Four vertices per quad, so 108 vertices mean 27 quads.
			oldNum = io_AnimObjData.vertices.Length >> 2;
		}
		// Example with 27 and 9: the first call makes 27 quads, the next 36, then 45.
		int newNum = oldNum + ( ( oldNum == 0 ) ? m_FirstSpriteNum : m_StepSpriteNum );

		Vector3[] vertices = io_AnimObjData.vertices;
		Color[] colors = io_AnimObjData.colors;
		Vector2[] uvs = io_AnimObjData.UVs;
		// Array.Resize copies the existing entries, so quads already written survive; only the new
		// colors are set to white.
		System.Array.Resize( ref vertices, newNum << 2 );
		System.Array.Resize( ref colors, newNum << 2 );
		System.Array.Resize( ref uvs, newNum << 2 );
		for( int i = oldNum << 2 ; i < colors.Length ; ++i ) {
			colors[i] = Color.white;
		}
		io_AnimObjData.vertices = vertices;
		io_AnimObjData.colors = colors;
		io_AnimObjData.UVs = uvs;

		// 若い番号から使われるように逆順で積む
		for( int i = newNum - 1 ; i >= oldNum ; --i ) {
			io_AnimObjData.freeSpriteIndex.Push( i );
		}
	}

	/// <summary>
	/// １再生分（レイヤー数分）のスプライトを空きから取得
	/// </summary>
	protected SpriteMeshParam[] _createSpriteMeshParams( AnimObjData io_AnimObjData ) {
		// One quad per layer of the anim data, or a single quad when there is none.
		int layerNum = ( io_AnimObjData.animData != null ) ? io_AnimObjData.animData.layerNum : 1;
		SpriteMeshParam[] spmParams = new SpriteMeshParam[layerNum];
		for( int i = 0 ; i < layerNum ; ++i ) {
			// The check runs per quad, so one request can grow the buffers more than once.
			if( io_AnimObjData.freeSpriteIndex.Count <= 0 ) {
				this._addSpriteBuffer( io_AnimObjData );
			}
			SpriteMeshParam param = new SpriteMeshParam();
			param.spriteIndex = io_AnimObjData.freeSpriteIndex.Pop();
			// Starts disabled; the caller decides when the quad is drawn.
			param.isEnable = false;
			// 左上, 右上, 左下 / 右上, 右下, 左下
			int v = param.spriteIndex << 2;
			param.triangles = new int[] { v, v + 1, v + 2, v + 1, v + 3, v + 2 };
			spmParams[i] = param;
		}
		return spmParams;
	}

	/// <summary>
	/// 破棄用
	/// </summary>
	public virtual void destroy() {
		// The null check lets destroy run twice without error.
		if( m_Body != null ) {
			GameObject.Destroy( m_Body );
			m_Body = null;
		}
	}

	#endregion
};
