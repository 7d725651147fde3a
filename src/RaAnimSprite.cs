/*
 * Wraps one GameObject: the constructor creates it by name, initialize stores the two callbacks
 * and sets its depth, and addAnim gives it an empty mesh, a renderer and a textured material. A
 * new Mesh has no vertices, so nothing shows until its geometry is filled.
 */
using UnityEngine;

/// <summary>
/// キーアニメーションを１つのメッシュで描画するスプライト
/// </summary>
public class RaAnimSprite {
	#region デリゲート

	// 再生終了
	public delegate void callbackPlayEnd( RaAnimSprite i_Sprite );
	// イベントフレーム
	public delegate void callbackEvent( RaAnimSprite i_Sprite, int i_Frame );

	#endregion

	#region 変数

	private GameObject		m_Body = null;
	private RaAnimData		m_AnimData = null;
	private callbackPlayEnd	m_CallbackPlayEnd = null;
	private callbackEvent	m_CallbackEvent = null;

	#endregion

	#region 関数

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_Name">オブジェクト名</param>
	public RaAnimSprite( string i_Name ) {
		m_Body = new GameObject( i_Name );
	}

	#endregion

	#region メソッド

	/// <summary>
	/// 初期化
	/// </summary>
	public void initialize( callbackPlayEnd i_callbackPlayEnd, callbackEvent i_callbackEvent, float i_fZ ) {
		m_CallbackPlayEnd = i_callbackPlayEnd;
		m_CallbackEvent = i_callbackEvent;
		// x and y are always reset to 0; only the depth comes from the caller.
		m_Body.transform.position = new Vector3( 0f, 0f, i_fZ );
	}

	/// <summary>
	/// アニメーション（シェーダー、データ、テクスチャ）を登録
	/// </summary>
	public void addAnim( Shader i_Shader, RaAnimData i_AnimData, Texture i_Texture ) {
		m_AnimData = i_AnimData;
		MeshFilter filter = (MeshFilter)m_Body.AddComponent( typeof( MeshFilter ) );
		// Each call builds a fresh empty Mesh, named after the body.
		filter.sharedMesh = new Mesh();
		filter.sharedMesh.name = m_Body.name;
		m_Body.AddComponent( typeof( MeshRenderer ) );
		// A new Material per sprite, so setting its texture leaves other users of the shader
		// untouched.
		Material objMat = new Material( i_Shader );
		objMat.mainTexture = i_Texture;
		m_Body.GetComponent<Renderer>().material = objMat;
	}

	#endregion
};
