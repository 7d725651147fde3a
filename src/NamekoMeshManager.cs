/*
 * Draws nameko sprites with one mesh per texture, in two instances that initialize builds and
 * getInstance hands out. The constructor makes, for each named texture, a child object with its
 * own material and vertex buffers. add reserves one quad in that texture's buffer and returns a
 * handle. update writes each listed handle's quad from its cell, position and scale, then rebuilds
 * every mesh's triangles from the enabled handles. Handles index two parallel lists and keep their
 * meaning until destroy clears them.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// なめこ描画係（原木表示 = 0、フリー表示 = 1 の２インスタンス）
/// </summary>
public class NamekoMeshManager : PMOneDrawMeshManagerBase {
	#region 定数

	/// <summary>
	/// Quads each texture reserves at first, and adds whenever its free indices run out.
	/// </summary>
	private const int ADD_SPRITE_NUM_FIRST	= 27;
	private const int ADD_SPRITE_NUM_STEP	= 9;

	#endregion

	#region 変数

	/// <summary>
	/// Maps each texture name to its mesh object and buffers; a duplicate name makes Dictionary.Add
	/// throw.
	/// </summary>
	private Dictionary<string, AnimObjData>	m_AnimObjData = null;
	// ハンドル → スプライト
	private List<SpriteMeshParam>			m_SpriteList = new List<SpriteMeshParam>();
	/// <summary>
	/// Parallel to m_SpriteList: the mesh object that owns each handle's quad.
	/// </summary>
	private List<AnimObjData>				m_SpriteObjList = new List<AnimObjData>();

	/// <summary>
	/// Null until initialize runs, so getInstance called before then throws.
	/// </summary>
	private static NamekoMeshManager[]		m_Instance = null;

	#endregion

	#region 関数

	private NamekoMeshManager( string i_Name, float i_fZ, Shader i_Shader, List<InitParam> i_InitParam )
		:
		base( i_Name, i_fZ, ADD_SPRITE_NUM_FIRST, ADD_SPRITE_NUM_STEP )
	{
		// テクスチャ毎に１メッシュ
		m_AnimObjData = new Dictionary<string, AnimObjData>();
		foreach( InitParam param in i_InitParam ) {
			AnimObjData	animObjData = new AnimObjData();
			animObjData.gameObject = new GameObject( "_" + param.name );
			animObjData.meshFilter = (MeshFilter)animObjData.gameObject.AddComponent( typeof( MeshFilter ) );
			animObjData.gameObject.AddComponent( typeof( MeshRenderer ) );
			Mesh mesh = new Mesh();
			mesh.name = animObjData.gameObject.name;
			animObjData.meshFilter.sharedMesh = mesh;
			Material objMat = new Material( i_Shader );
			objMat.mainTexture = param.texture;
			animObjData.gameObject.GetComponent<Renderer>().material = objMat;
			// Positioned at the body before parenting, so the child sits at zero offset on the
			// body's base Z.
			animObjData.gameObject.transform.position = m_Body.transform.position;
			animObjData.gameObject.transform.parent = m_Body.transform;
			// Reserves the first block of quads for this texture.
			this._addSpriteBuffer( animObjData );
			m_AnimObjData.Add( param.name, animObjData );
		}
	}

	#endregion

	#region メソッド

	/// <summary>
	/// スプライトを１つ登録
	/// </summary>
	/// <returns>ハンドル（名前が見つからない時 -1）</returns>
	public int add( string i_Name ) {
		AnimObjData animObjData = null;
		if( !m_AnimObjData.TryGetValue( i_Name, out animObjData ) ) {
			return -1;
		}
		// The quad count is the anim data's layer count, or one without it; element 0 becomes the
		// handle's quad.
		SpriteMeshParam param = this._createSpriteMeshParams( animObjData )[0];
		param.isEnable = true;
		m_SpriteList.Add( param );
		m_SpriteObjList.Add( animObjData );
		// Handles count up across all textures and none is freed; destroy clears both lists, so
		// numbering restarts at 0.
		return m_SpriteList.Count - 1;
	}

	/// <summary>
	/// ハンドル毎の矩形を書き込んでメッシュを更新
	/// </summary>
	public void update( List<UpdateParam> i_ParamList ) {
		foreach( UpdateParam param in i_ParamList ) {
			AnimObjData animObjData = m_SpriteObjList[param.handle];
			Vector3[] vertices = animObjData.vertices;
			Vector2[] uvs = animObjData.UVs;
			Color[] col = animObjData.colors;
			// Four vertices per quad, so sprite index 3 starts at vertex 12.
			int iIndex = m_SpriteList[param.handle].spriteIndex << 2;
			// center はセル左上から見た基準点
			float left = param.posX - param.centerX * param.sclX;
			float right = left + param.width * param.sclX;
			float top = param.posY + param.centerY * param.sclY;
			float bottom = top - param.height * param.sclY;
			// The order LT, RT, LB, RB matches the triangle indices the base builds for each quad.
			vertices[iIndex] = new Vector3( left, top, param.posZ );
			vertices[iIndex + 1] = new Vector3( right, top, param.posZ );
			vertices[iIndex + 2] = new Vector3( left, bottom, param.posZ );
			vertices[iIndex + 3] = new Vector3( right, bottom, param.posZ );
			// Vはy反転
			uvs[iIndex] = new Vector2( param.beginU, 1f - param.beginV );
			uvs[iIndex + 1] = new Vector2( param.endU, 1f - param.beginV );
			uvs[iIndex + 2] = new Vector2( param.beginU, 1f - param.endV );
			uvs[iIndex + 3] = new Vector2( param.endU, 1f - param.endV );
			// Only alpha is set; RGB stays the white the base filled in when the buffer grew.
			col[iIndex].a = col[iIndex + 1].a = col[iIndex + 2].a = col[iIndex + 3].a = param.alpha;
		}

		// Every texture's triangles are rebuilt on each call, so a mesh with no enabled handle
		// gets an empty list.
		foreach( AnimObjData animObjData in m_AnimObjData.Values ) {
			List<int> triangles = new List<int>();
			for( int i = 0 ; i < m_SpriteList.Count ; ++i ) {
				if( m_SpriteObjList[i] == animObjData && m_SpriteList[i].isEnable ) {
					triangles.AddRange( m_SpriteList[i].triangles );
				}
			}
			Mesh mesh = animObjData.meshFilter.sharedMesh;
			// Vertices are assigned before triangles, because Unity rejects triangle indices past
			// the current vertex count.
			mesh.vertices = animObjData.vertices;
			mesh.colors = animObjData.colors;
			mesh.uv = animObjData.UVs;
			mesh.triangles = triangles.ToArray();
		}
	}

	/// <summary>
	/// 破棄用
	/// </summary>
	public override void destroy() {
		foreach( AnimObjData animObjData in m_AnimObjData.Values ) {
			GameObject.Destroy( animObjData.gameObject );
		}
		m_AnimObjData.Clear();
		m_SpriteList.Clear();
		m_SpriteObjList.Clear();
		base.destroy();
	}

	#endregion
	#region クラス

	public class InitParam {
		public string		name		{ get; set; }
		public Texture		texture		{ get; set; }
	}

	/// <summary>
	/// ハンドル１つ分の表示情報
	/// </summary>
	public class UpdateParam {
		public int			handle		{ get; set; }
		public float		beginU		{ get; set; }
		public float		endU		{ get; set; }
		public float		beginV		{ get; set; }
		public float		endV		{ get; set; }
		// セル左上から見た基準点
		public float		centerX		{ get; set; }
		public float		centerY		{ get; set; }
		public float		posX		{ get; set; }
		public float		posY		{ get; set; }
		public float		posZ		{ get; set; }
		public float		sclX		{ get; set; }
		public float		sclY		{ get; set; }
		public float		width		{ get; set; }
		public float		height		{ get; set; }
		public float		alpha		{ get; set; }
	}

	/// <summary>
	/// 種類毎のスプライトシート上のセル（UV と、セル左上から見た基準点、大きさ）
	/// </summary>
	public class MeshData {
		public float		beginU		{ get; set; }
		public float		endU		{ get; set; }
		public float		beginV		{ get; set; }
		public float		endV		{ get; set; }
		public float		centerX		{ get; set; }
		public float		centerY		{ get; set; }
		public float		width		{ get; set; }
		public float		height		{ get; set; }
	}

	#endregion
	#region static メソッド

	/// <summary>
	/// 初期化・生成（前の情報は破棄）
	/// </summary>
	/// <param name="i_fZ0">原木表示の基本Z座標</param>
	/// <param name="i_fZ1">フリー表示の基本Z座標</param>
	public static void initialize( Shader i_Shader, List<InitParam> i_InitParam, float i_fZ0, float i_fZ1 ) {
		// Both old instances are torn down before the new ones replace them.
		if( m_Instance != null ) {
			m_Instance[0].destroy();
			m_Instance[1].destroy();
		}
		m_Instance = new NamekoMeshManager[] {
			new NamekoMeshManager( "NamekoMeshManager0", i_fZ0, i_Shader, i_InitParam ),
			new NamekoMeshManager( "NamekoMeshManager1", i_fZ1, i_Shader, i_InitParam ),
		};
	}

	/// <summary>
	/// インスタンスを返す（0:原木表示 1:フリー表示）
	/// </summary>
	public static NamekoMeshManager getInstance( int i_No ) {
		return m_Instance[i_No];
	}

	#endregion
};
