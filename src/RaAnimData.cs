/*
 * Parses key-frame animation JSON into named sequences, each an array of layers that map frame
 * numbers to either a mesh frame or an event marker. initializeFromJson replaces all previous data
 * and records the largest layer count across all animations, which the mesh managers use as the
 * quads per playback. Vertices are scaled as they are read; UVs and alpha are kept as given.
 * getSeqData looks a sequence up by name.
 */
using System.Collections.Generic;

using LitJson;
using UnityEngine;

/// <summary>
/// キーアニメーションデータ
/// JSON: { "アニメ名": [ { "フレーム番号": { 描画情報 }, ... }, ... ], ... } (配列要素が１レイヤー)
/// 描画情報: "vertexLT"/"vertexRT"/"vertexLB"/"vertexRB" [x, y] (y下向き), "beginU", "endU", "beginV",
/// "endV", "alpha", "isEnable" (省略時 true)。 "type": "event" ならイベント。
/// </summary>
public class RaAnimData {
	#region 変数

	private Dictionary<string, AnimSeq>	m_SeqMap = new Dictionary<string, AnimSeq>();

	/// <summary>
	/// 全アニメ中の最大レイヤー数（１再生に使うスプライト数）
	/// </summary>
	public int	layerNum	{ get; private set; }

	#endregion

	#region メソッド

	/// <summary>
	/// JSONから初期化
	/// </summary>
	/// <param name="i_Json">JSONテキスト</param>
	/// <param name="i_fScale">頂点の拡大率</param>
	public void initializeFromJson( string i_Json, float i_fScale ) {
		m_SeqMap.Clear();
		layerNum = 0;
		// Malformed text throws here, after the old data has already been cleared.
		JsonData root = JsonMapper.ToObject( i_Json );
		foreach( string animName in root.Keys ) {
			JsonData layers = root[animName];
			AnimSeq seq = new AnimSeq();
			seq.frameList = new Dictionary<int, FrameParamBase>[layers.Count];
			for( int i = 0 ; i < layers.Count ; ++i ) {
				seq.frameList[i] = new Dictionary<int, FrameParamBase>();
				foreach( string frame in layers[i].Keys ) {
					// Frame keys must be integer strings and unique within a layer; int.Parse or
					// Dictionary.Add throws otherwise.
					seq.frameList[i].Add( int.Parse( frame ), _createFrameParam( layers[i][frame], i_fScale ) );
				}
			}
			// Example: animations with 2 and 3 layers give layerNum 3.
			layerNum = System.Math.Max( layerNum, layers.Count );
			m_SeqMap.Add( animName, seq );
		}
	}

	/// <summary>
	/// アニメーション取得
	/// </summary>
	/// <returns>見つからない場合 null</returns>
	public AnimSeq getSeqData( string i_AnimName ) {
		AnimSeq seq = null;
		m_SeqMap.TryGetValue( i_AnimName, out seq );
		return seq;
	}

	private static FrameParamBase _createFrameParam( JsonData i_Data, float i_fScale ) {
		// The type check comes first, so an event frame needs no vertex or UV fields; any other
		// string in "type" yields a mesh frame.
		if( i_Data.Keys.Contains( "type" ) && (string)i_Data["type"] == "event" ) {
			return new FrameParamBase( FrameParamBase.TYPE.T_EVENT );
		}
		FrameParamMesh param = new FrameParamMesh();
		param.isEnable	= !i_Data.Keys.Contains( "isEnable" ) || (bool)i_Data["isEnable"];
		// Every vertex, UV and alpha field is required; LitJson throws on a missing key.
		param.vertexLT	= _vec( i_Data["vertexLT"], i_fScale );
		param.vertexRT	= _vec( i_Data["vertexRT"], i_fScale );
		param.vertexLB	= _vec( i_Data["vertexLB"], i_fScale );
		param.vertexRB	= _vec( i_Data["vertexRB"], i_fScale );
		param.beginU	= _num( i_Data["beginU"] );
		param.endU		= _num( i_Data["endU"] );
		param.beginV	= _num( i_Data["beginV"] );
		param.endV		= _num( i_Data["endV"] );
		param.alpha		= _num( i_Data["alpha"] );
		return param;
	}

	private static Vector2 _vec( JsonData i_Data, float i_fScale ) {
		// Example: [10, 4] with scale 1.5 gives (15, 6); y keeps its downward sign.
		return new Vector2( _num( i_Data[0] ) * i_fScale, _num( i_Data[1] ) * i_fScale );
	}

	private static float _num( JsonData i_Data ) {
		// LitJson reads whole numbers as ints and fractions as doubles, so both are accepted; any
		// other kind throws on the cast.
		if( i_Data.IsDouble ) {
			return (float)(double)i_Data;
		}
		return (float)(int)i_Data;
	}

	#endregion
	#region クラス

	/// <summary>
	/// １アニメーション
	/// </summary>
	public class AnimSeq {
		// レイヤー毎の フレーム番号 → 描画情報
		public Dictionary<int, FrameParamBase>[]	frameList	{ get; set; }
	}

	/// <summary>
	/// フレーム情報の基底
	/// </summary>
	public class FrameParamBase {
		public enum TYPE {
			T_MESH,
			T_EVENT,
		}

		public TYPE	classType	{ get; private set; }

		public FrameParamBase( TYPE i_Type ) {
			classType = i_Type;
		}
	}

	/// <summary>
	/// メッシュ描画情報
	/// </summary>
	public class FrameParamMesh : FrameParamBase {
		public bool		isEnable	{ get; set; }
		public Vector2	vertexLT	{ get; set; }
		public Vector2	vertexRT	{ get; set; }
		public Vector2	vertexLB	{ get; set; }
		public Vector2	vertexRB	{ get; set; }
		public float	beginU		{ get; set; }
		public float	endU		{ get; set; }
		public float	beginV		{ get; set; }
		public float	endV		{ get; set; }
		public float	alpha		{ get; set; }

		public FrameParamMesh() : base( TYPE.T_MESH ) {
		}
	}

	#endregion
};
