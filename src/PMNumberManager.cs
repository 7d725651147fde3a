/*
 * Draws animated number sprites by batching every active playback into one shared mesh per
 * animation object. initialize builds, for each InitParam, a GameObject with MeshFilter,
 * MeshRenderer, a new Mesh and a material, then constructs the singleton, which parents those
 * objects under m_Body and calls _addSpriteBuffer for each. add finds the first animation object
 * whose RaAnimData holds the requested sequence, allocates its sprite slots, writes its first
 * frame into that object's vertex, UV and colour arrays and queues it. update rewrites every
 * queued playback's quads, then rebuilds the triangles of each object that has playbacks.
 * removeAll pushes sprite indices back onto the free stacks, and destroy frees meshes, materials
 * and GameObjects.
 */
using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// 数字表示描画係
/// </summary>
public class PMNumberManager : PMOneDrawMeshManagerBase {
	#region 定数

	/// <summary>
	/// Both sprite counts are only handed to the base constructor.
	/// </summary>
	private const int ADD_SPRITE_NUM_FIRST	= 50;
	private const int ADD_SPRITE_NUM_STEP	= 20;

	#endregion

	#region 変数

	/// <summary>
	/// Keyed by the same names as m_AnimObjData, one playback list per animation object;
	/// _updateTriangles needs a key in both maps to rebuild a mesh.
	/// </summary>
	private Dictionary<string, List<EffPlayerParam>>	m_PLayerList = null;
	private Dictionary<string, AnimObjData>				m_AnimObjData = null;

	/// <summary>
	/// Replaced by each initialize call; getInstance returns null until the first one.
	/// </summary>
	private static PMNumberManager						m_Instance = null;

	#endregion

	#region 関数

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="i_fZ">基本Z座標</param>
	/// <param name="i_AnimObjData">アニメーション描画に必要なデータ</param>
	private PMNumberManager( float i_fZ, Dictionary<string, AnimObjData> i_AnimObjData )
		:
		base( "PMNumberManager", i_fZ, ADD_SPRITE_NUM_FIRST, ADD_SPRITE_NUM_STEP )
	{
		m_PLayerList = new Dictionary<string, List<EffPlayerParam>>();

		// アニメーションオブジェクトが持つデータ分追加
		m_AnimObjData = i_AnimObjData;
		// Keys come from a Dictionary, so the Add into m_PLayerList below never meets a duplicate.
		foreach( KeyValuePair<string, AnimObjData> valPair in m_AnimObjData ) {
			// スプライト数を追加
			this._addSpriteBuffer( valPair.Value );

			// 自身の子オブジェクトにする
			GameObject obj = valPair.Value.gameObject;
			// The position is copied before parenting, and Unity keeps world position when the
			// parent changes, so each child ends up at zero local offset from m_Body.
			obj.transform.position = m_Body.transform.position;
			obj.transform.parent = m_Body.transform;

			m_PLayerList.Add( valPair.Key, new List<EffPlayerParam>() );
		}
	}

	/// <summary>
	/// デストラクタ
	/// </summary>
	~PMNumberManager() {
	}

	#endregion

	#region メソッド

	/// <summary>
	/// アニメーション名をキーにして、再生オブジェクトと再生パラメータを取得する
	/// </summary>
	private bool _findAnimPlayerParamList( out AnimObjData o_AnimObjData, out List<EffPlayerParam> o_PlayerParam, string i_AnimKey ) {
		// On failure both out values stay null, so callers must check the return value before
		// using them.
		bool	bRet = false;
		o_AnimObjData = null;
		o_PlayerParam = null;

		// アニメーションオブジェクトが持つデータ分探索		
		foreach( KeyValuePair<string, AnimObjData> valPair in m_AnimObjData ) {
			AnimObjData	animObjData = valPair.Value;
			RaAnimData	animData = animObjData.animData;
			// Enumeration stops at the first object holding the sequence, so a name present in two
			// animation objects always resolves to whichever the dictionary yields first.
			RaAnimData.AnimSeq seq = animData.getSeqData(i_AnimKey);
			if(seq != null)
			{
				// 対応する再生パラメータリストを保存
				bRet = m_PLayerList.TryGetValue( valPair.Key, out o_PlayerParam );
				if(bRet == true)
				{
					o_AnimObjData = animObjData;
				}
				break;
			}
		}

		return bRet;
	}

	/// <summary>
	/// １アニメーションのフレームを更新します。
	/// </summary>
	/// <param name="io_EffPlayerParam"></param>
	private void _updateFrame( EffPlayerParam io_EffPlayerParam )
	{
		// Writes one quad per track of the sequence into the shared arrays of the referenced
		// animation object; spmParam is read by track index, so it needs an entry for every track
		// in frameList.
		EffPlayerParam	effectParam		= io_EffPlayerParam;
		Vector2			basePos			= effectParam.basePos;
		AnimObjData		animObjdata		= effectParam.refAnimObj;
		Vector3[]		vertices		= animObjdata.vertices;
		Color[]			col				= animObjdata.colors;
		Vector2[]		uvlist			= animObjdata.UVs;
		float			fZ				= effectParam.offsetZ;
		RaAnimData.AnimSeq seq			= effectParam.seq;
		int				seqNum			= seq.frameList.Length;

		// Insets UVs inside the cell: beginU 0.25 and endU 0.5 become 0.251 and 0.499.
		float			offset = 0.001f;

		for( int iSeq = 0 ; iSeq < seqNum ; ++iSeq ) {
			Dictionary<int, RaAnimData.FrameParamBase>	frameParam = seq.frameList[iSeq];
			RaAnimData.FrameParamBase					param0 = null;
			// Tracks with no key at the current frame are skipped, so their quad keeps its earlier
			// vertices and isEnable.
			if( frameParam.TryGetValue( effectParam.frame, out param0 ) ) {
				if( param0.classType == RaAnimData.FrameParamBase.TYPE.T_MESH ) {
					// 描画情報
					RaAnimData.FrameParamMesh	param = (RaAnimData.FrameParamMesh)param0;
					SpriteMeshParam				smParam = effectParam.spmParam[iSeq];
					smParam.isEnable = param.isEnable;
					if( smParam.isEnable ) {
						// 座標・UV作成
						int iIndex = smParam.spriteIndex << 2;
						// 左下〜右上でするのでｙを反転
						vertices[iIndex].x = param.vertexLT.x;
						// Source coordinates are y-down, so y is negated for Unity's y-up space.
						vertices[iIndex].y = -param.vertexLT.y;
						vertices[iIndex + 1].x = param.vertexRT.x;
						vertices[iIndex + 1].y = -param.vertexRT.y;
						vertices[iIndex + 2].x = param.vertexLB.x;
						vertices[iIndex + 2].y = -param.vertexLB.y;
						vertices[iIndex + 3].x = param.vertexRB.x;
						vertices[iIndex + 3].y = -param.vertexRB.y;
						uvlist[iIndex].x = offset + param.beginU;
						// ここでy反転
						uvlist[iIndex].y = -offset + 1f - param.beginV;
						uvlist[iIndex + 1].x = -offset + param.endU;
						// ここでy反転
						uvlist[iIndex + 1].y = -offset + 1f - param.beginV;
						uvlist[iIndex + 2].x = offset + param.beginU;
						uvlist[iIndex + 2].y = offset + ( 1f - param.endV );
						uvlist[iIndex + 3].x = -offset + param.endU;
						uvlist[iIndex + 3].y = offset + ( 1f - param.endV );
						// Swaps left and right corners and negates x, mirroring about the
						// animation origin; this runs before scale and basePos so the mirror stays
						// centred on the sprite, not the world.
						if( effectParam.isFlipX ) {
							// X方向逆転
							Vector3 tempVec3 = vertices[iIndex];
							vertices[iIndex].x = -vertices[iIndex + 1].x;
							vertices[iIndex].y = vertices[iIndex + 1].y;
							vertices[iIndex + 1].x = -tempVec3.x;
							vertices[iIndex + 1].y = tempVec3.y;
							tempVec3 = vertices[iIndex + 2];
							vertices[iIndex + 2].x = -vertices[iIndex + 3].x;
							vertices[iIndex + 2].y = vertices[iIndex + 3].y;
							vertices[iIndex + 3].x = -tempVec3.x;
							vertices[iIndex + 3].y = tempVec3.y;
							// Only applied together with a flip, and these U values drop the 0.001
							// inset.
							if( effectParam.isUVReverse ) {
								uvlist[iIndex].x = param.endU;
								uvlist[iIndex + 1].x = param.beginU;
								uvlist[iIndex + 2].x = param.endU;
								uvlist[iIndex + 3].x = param.beginU;
							}
						}
						// Swaps top and bottom corners and negates y, the vertical counterpart of
						// the X flip.
						if( effectParam.isFlipY ) {
							// Y方向逆転
							Vector3 tempVec3 = vertices[iIndex];
							vertices[iIndex].x = vertices[iIndex + 2].x;
							vertices[iIndex].y = -vertices[iIndex + 2].y;
							vertices[iIndex + 2].x = tempVec3.x;
							vertices[iIndex + 2].y = -tempVec3.y;
							tempVec3 = vertices[iIndex + 1];
							vertices[iIndex + 1].x = vertices[iIndex + 3].x;
							vertices[iIndex + 1].y = -vertices[iIndex + 3].y;
							vertices[iIndex + 3].x = tempVec3.x;
							vertices[iIndex + 3].y = -tempVec3.y;
							if( effectParam.isUVReverse ) {
								uvlist[iIndex].y = 1f - param.endV;
								uvlist[iIndex + 1].y = 1f - param.endV;
								uvlist[iIndex + 2].y = 1f - param.beginV;
								uvlist[iIndex + 3].y = 1f - param.beginV;
							}
						}
						// Scaling after the flips and before basePos scales around the animation
						// origin: x 5 with scale 2 and basePos.x 100 ends at 110.
						vertices[iIndex].x *= effectParam.scale;
						vertices[iIndex + 1].x *= effectParam.scale;
						vertices[iIndex + 2].x *= effectParam.scale;
						vertices[iIndex + 3].x *= effectParam.scale;
						vertices[iIndex].y *= effectParam.scale;
						vertices[iIndex + 1].y *= effectParam.scale;
						vertices[iIndex + 2].y *= effectParam.scale;
						vertices[iIndex + 3].y *= effectParam.scale;
						// 基準座標の適応
						vertices[iIndex].x += basePos.x;
						vertices[iIndex].y += basePos.y;
						vertices[iIndex + 1].x += basePos.x;
						vertices[iIndex + 1].y += basePos.y;
						vertices[iIndex + 2].x += basePos.x;
						vertices[iIndex + 2].y += basePos.y;
						vertices[iIndex + 3].x += basePos.x;
						vertices[iIndex + 3].y += basePos.y;
						// 深度
						vertices[iIndex].z = vertices[iIndex + 1].z = vertices[iIndex + 2].z = vertices[iIndex + 3].z = fZ;
						// 透明度
						col[iIndex].a = col[iIndex + 1].a = col[iIndex + 2].a = col[iIndex + 3].a = param.alpha;
					}
					// シリアルな順番で描画したい場所だけ深度をずらす
					fZ -= Z_STEP;
				} else if( param0.classType == RaAnimData.FrameParamBase.TYPE.T_EVENT ) {
					// イベント（未対応。）
				}
			}
		}

		return;
	}

	/// <summary>
	/// キーアニメーションの更新
	/// </summary>
	/// <param name="i_Delta">経過時間</param>
	private Dictionary<string, bool> _updateAnimation( float i_Delta ) {
		// updateMap gets one key per animation object with at least one playback; objects with
		// empty lists are left out, so their meshes are not rebuilt.
		Dictionary<string, bool>	updateMap = new Dictionary<string, bool>();
		// keyアニメ再生情報リストから、再生中のアニメか調べる
		foreach( KeyValuePair<string, List<EffPlayerParam>> valPair in m_PLayerList ) {
			// 再生リスト内のキーアニメーションはそれぞれ更新
			foreach( EffPlayerParam effectParam in valPair.Value ) {
				bool bEnd = false;
				bEnd = true;
				
				if( bEnd ) {
					// フレーム更新
					bool bUpdated = false;
					this._updateFrame( effectParam );
					// 更新フラグ
					if( !updateMap.TryGetValue( valPair.Key, out bUpdated ) ) {
						updateMap.Add( valPair.Key, true );
					}
				}
			}
		}

		return updateMap;
	}

	/// <summary>
	/// 更新フラグがたったアニメーションのTrianglesを更新する
	/// </summary>
	/// <param name="i_UpdateMap"></param>
	private void _updateTriangles( Dictionary<string, bool> i_UpdateMap ) {
		// 更新したアニメーションだけｂｕｌｄする
		foreach( KeyValuePair<string, bool> valPair in i_UpdateMap ) {
			AnimObjData	animObjData = null;
			// Both maps must hold the key; a name missing from either is skipped silently.
			if( m_AnimObjData.TryGetValue( valPair.Key, out animObjData ) ) {
				List<EffPlayerParam> playerParamList = null;
				if( m_PLayerList.TryGetValue( valPair.Key, out playerParamList ) ) {
					Mesh			mesh = animObjData.meshFilter.sharedMesh;

					// Triangles are rebuilt from scratch in playback-list order, so a later add
					// draws after earlier ones.
					List<int>		triangles = new List<int>();
					foreach( EffPlayerParam paramData in playerParamList ) {
						__addTriangles( triangles, paramData.spmParam );
					}

					// Vertices go in before triangles because Unity rejects triangle indices
					// beyond the current vertex count.
					mesh.vertices  = animObjData.vertices;
					mesh.colors    = animObjData.colors;
					mesh.uv        = animObjData.UVs;
                    mesh.triangles = triangles.ToArray();

				}
			}
		}

		return;
	}

	/// <summary>
	/// 描画順を更新する
	/// </summary>
	private void __addTriangles( List<int> io_List, SpriteMeshParam[] i_SpMeshParam ) {
		// Disabled sprites add nothing; each enabled one adds exactly six indices, two triangles.
		foreach( SpriteMeshParam meshParam in i_SpMeshParam ) {
			if( meshParam.isEnable ) {
				io_List.Add( meshParam.triangles[0] );
				io_List.Add( meshParam.triangles[1] );
				io_List.Add( meshParam.triangles[2] );
				io_List.Add( meshParam.triangles[3] );
				io_List.Add( meshParam.triangles[4] );
				io_List.Add( meshParam.triangles[5] );
			}
		}
		return;
	}

	#endregion
	#region クラス

	/// <summary>
	/// name is both the map key and, prefixed with "_", the GameObject name.
	/// </summary>
	public class InitParam {
		public string		name		{ get; set; }
		public RaAnimData	animData	{ get; set; }
		public Shader		shader		{ get; set; }
		public Texture		texture		{ get; set; }
	}

	/// <summary>
	/// State of one queued playback; spmParam holds one sprite slot per track, and basePos, scale
	/// and the flip flags are applied on every frame write.
	/// </summary>
	private class EffPlayerParam {
		public SpriteMeshParam[]	spmParam		{ get; set; }
		public AnimObjData			refAnimObj		{ get; set; }
		public RaAnimData.AnimSeq	seq				{ get; set; }
		public int					frame			{ get; set; }
		public float				timeBuf			{ get; set; }
		public Vector2				basePos			{ get; set; }
		public float				offsetZ			{ get; set; }
		public bool					isFlipX			{ get; set; }
		public bool					isFlipY			{ get; set; }
		public bool					isUVReverse		{ get; set; }
		public bool					isRemove		{ get; set; }
		public float				scale			{ get; set; }
	}

	private class PlayerParam {
		public List<EffPlayerParam>	effect			{ get; set; }
	}

	#endregion
	#region static メソッド

	/// <summary>
	/// 初期化・生成玲
	/// </summary>
	/// <param name="i_fZ">基本Z座標 (カメラの位置辺りを基準にして、Zを調整すること（ロールの関係で対応しにくい為）)</param>
	/// <param name="i_InitParam">初期化パラメータ。（オブジェクト名、Zアニメデータ、描画に使用するシェーダー、テクスチャ）</param>
	public static void initialize( float i_fZ, List<InitParam> i_InitParam ) {
		// テクスチャ毎にアニメデータを作成。
		Dictionary<string, AnimObjData>	animObjDataMap = new Dictionary<string, AnimObjData>();
		// A duplicate name makes the Add below throw after its GameObject has already been
		// created.
		foreach( InitParam param in i_InitParam ) {
			AnimObjData	animObjData      = new AnimObjData();
			animObjData.animData = param.animData;
			Texture     texture          = param.texture;
			// ゲームオブジェクトにメッシュフィルターとレンダーをつけて、インスペクターに表示させる。
			animObjData.gameObject       = new GameObject( ( "_" + param.name ) );
			animObjData.meshFilter       = (MeshFilter)animObjData.gameObject.AddComponent( typeof( MeshFilter ) );
			animObjData.gameObject.AddComponent( typeof( MeshRenderer ) );
			Mesh        mesh             = new Mesh();
			mesh.name = animObjData.gameObject.name;
			// Assigned through sharedMesh so destroy can later free this exact mesh.
			animObjData.meshFilter.sharedMesh = mesh;

			// 描画表現オブジェクト生成
			Material	objMat = new Material( param.shader );
			objMat.mainTexture = texture;
			animObjData.gameObject.GetComponent<Renderer>().material = objMat;

			animObjDataMap.Add( param.name, animObjData );
		}

		// 前の情報がのこってたら破棄する。
		if( m_Instance != null ) {
			m_Instance.destroy();
			m_Instance = null;
		}
		m_Instance = new PMNumberManager( i_fZ, animObjDataMap );
	}

	/// <summary>
	/// インスタンスを返す
	/// </summary>
	/// <returns>マネージャインスタンス</returns>
	public static PMNumberManager getInstance() {
		return m_Instance;
	}
	/// <summary>
	/// 破棄用
	/// </summary>
	public override void destroy() {
		// リスト破棄
		if( m_PLayerList != null ) {
			// The lists are cleared and nulled, so any later add or update on this instance fails
			// with null maps.
			m_PLayerList.Clear();
			m_PLayerList = null;
		}
		if( m_AnimObjData != null ) {
			foreach( KeyValuePair<string, AnimObjData> valPair in m_AnimObjData ) {
				if( null != valPair.Value.gameObject ) {
					// Runtime meshes and materials are not freed with their GameObject, so each is
					// destroyed explicitly first.
					GameObject.Destroy( valPair.Value.meshFilter.sharedMesh );
					GameObject.Destroy( valPair.Value.gameObject.GetComponent<Renderer>().sharedMaterial );
					GameObject.Destroy( valPair.Value.gameObject );
				}
			}
			m_AnimObjData.Clear();
			m_AnimObjData = null;
		}
		// The base cleanup runs last, after the child objects are gone.
		base.destroy();

		return;
	}

	/// <summary>
	/// 描画更新
	/// </summary>
	/// <param name="i_Delta">更新経過時間</param>
	public void update( float i_Delta ) {
		// The vertex write must come before the triangle rebuild, which copies the arrays into the
		// meshes.
		Dictionary<string, bool> updateMap = this._updateAnimation( i_Delta );
		this._updateTriangles( updateMap );

		return;
	}

	public bool add( string i_AnimKey, Vector2 i_Pos, float i_OffsetZ, float scale ) {
		// Shorthand with no flips and no UV reversal.
		return this.add( i_AnimKey, i_Pos, i_OffsetZ, scale, false, false, false );
	}

	/// <summary>
	/// アニメーションを再生リストに登録
	/// </summary>
	/// <param name="i_AnimKey">アニメーション名</param>
	/// <returns>true:成功 false:失敗(名前が見つからない等)</returns>
	public bool add( string i_AnimKey, Vector2 i_Pos, float i_OffsetZ, float scale, bool i_bFlipX, bool i_bFlipY, bool i_bUVReverse ) {
		bool	bRet = false;
		AnimObjData animObjData = null;
		List<EffPlayerParam> effectParam = null;
		// Returns false without allocating anything when no animation object holds i_AnimKey.
		if( this._findAnimPlayerParamList( out animObjData, out effectParam, i_AnimKey ) ) {
			EffPlayerParam	playData = new EffPlayerParam();
			RaAnimData			animData = animObjData.animData;
			playData.seq			= animData.getSeqData( i_AnimKey );
			// Playback starts at frame 1, the key looked up in each track's frame map.
			playData.frame			= 1;
			playData.timeBuf		= 0f;
			playData.offsetZ		= i_OffsetZ;
			playData.isFlipX		= i_bFlipX;
			playData.isFlipY		= i_bFlipY;
			playData.isUVReverse	= i_bUVReverse;
			playData.refAnimObj		= animObjData;
			playData.isRemove		= false;
			playData.basePos		= i_Pos;
			// Sprite slots come from the same animation object whose arrays _updateFrame writes.
			playData.spmParam		= this._createSpriteMeshParams( animObjData );
			playData.scale			= scale;

			// 更新
			this._updateFrame( playData );

			// リストに登録
			effectParam.Add( playData );

			bRet = true;
		}
		return bRet;
	}

	/// <summary>
	/// 全て削除
	/// </summary>
	public void removeAll() {
		// リスト破棄
		foreach( KeyValuePair<string, List<EffPlayerParam>> valPair in m_PLayerList ) {
			// キーアニメーションの再生リスト内をすべてバッファに返します
			foreach( EffPlayerParam aPlayParam in valPair.Value ) {
				// Each slot index goes back onto its owner's freeSpriteIndex stack; the vertex
				// data itself is not cleared here.
				AnimObjData	data = aPlayParam.refAnimObj;
				foreach( SpriteMeshParam spMeshParam in aPlayParam.spmParam ) {
					data.freeSpriteIndex.Push( spMeshParam.spriteIndex );
				}
			}
			// The list is emptied but its key stays, so later adds to this object still work.
			valPair.Value.Clear();
		}
	}

	/// <summary>
	/// エフェクトで使用するスプライトの作成
	/// 描画表現で使用しているシェーダー、テクスチャ、マネージャ内にもあるアニメーションパラメータを使用
	/// </summary>
	/// <returns>作成されたスプライト</returns>
	public RaAnimSprite createEffectSprite( string i_AnimKey, string i_SpriteName, RaAnimSprite.callbackPlayEnd i_callbackPlayEnd, RaAnimSprite.callbackEvent i_callbackEvent, float i_fZ ) {
		// Returns null when no animation object holds i_AnimKey.
		RaAnimSprite	sprite = null;
		foreach( KeyValuePair<string, AnimObjData> valPair in m_AnimObjData ) {
			// アニメ名で調べる
			RaAnimData	animData = valPair.Value.animData;
			if( animData.getSeqData( i_AnimKey ) != null ) {
				// マネージャ内のアニメーション（先に登録されたものを返す）からシェーダーとテクスチャを取得
				GameObject	gameObject = valPair.Value.gameObject;
				// Shader and texture are read back from the renderer of the first matching object
				// and handed to the new sprite with the same RaAnimData.
				Shader		shader     = gameObject.GetComponent<Renderer>().material.shader;
				Texture		texture    = gameObject.GetComponent<Renderer>().material.mainTexture;
				sprite = new RaAnimSprite( i_SpriteName );
				sprite.initialize( i_callbackPlayEnd, i_callbackEvent, i_fZ );
				// シェーダー＆テクスチャ＆アニメークラスはあるので、スプライトに登録してしまう
				sprite.addAnim( shader, animData, texture );
				// Only the first match is used, as in _findAnimPlayerParamList.
				break;
			}
		}
		return sprite;
	}

	#endregion
};
