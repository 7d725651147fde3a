/// <summary>
/// メッシュ内スプライト１つ分の情報
/// </summary>
public class SpriteMeshParam {
	public bool		isEnable	{ get; set; }
	public int		spriteIndex	{ get; set; }
	// このスプライトの三角形（頂点番号６つ）
	public int[]	triangles	{ get; set; }
};
