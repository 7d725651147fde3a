/*
 * Builds an untextured, centred plane mesh on a new GameObject, converts a texture rectangle into
 * four UVs, and later puts a texture and those UVs onto the plane. createSprite produces vertices
 * in the same bottom-left, bottom-right, top-left, top-right order that convertUv returns, so the
 * two arrays line up index for index when passed to attachedTexture. Unlike CreateGameObject,
 * textures here come from Resources only.
 */
using UnityEngine;

/// <summary>
/// Create texture object.
/// 板ポリゴンの作成
/// </summary>
public class CreateTextureObject
{

	/// <summary>
	/// Initializes a new instance of the <see cref="CreateTextureObject"/> class.
	/// </summary>
	public CreateTextureObject ()
	{
	}
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	private void init()
	{
		
	}
	
	/// <summary>
	/// Creates the sprite.
	/// </summary>
	/// <returns>The sprite.</returns>
	/// <param name='named'>Named.</param>
	/// <param name='width'>Width.</param>
	/// <param name='height'>Height.</param>
	/// <param name='translationArray'>Translation array.</param>
	public static GameObject createSprite(string named , float width , float height , float[] translationArray)
	{
		Mesh mesh;
		
		// One segment each way gives a 2 by 2 grid: 4 vertices and 6 triangle indices, which is
		// one quad.
		int NUM_SEGMENTS_W = 1;
		int NUM_SEGMENTS_H = 1;

		int numFaceW = NUM_SEGMENTS_W + 1; 
		int numFaceH = NUM_SEGMENTS_H + 1;
		int numTris 	= NUM_SEGMENTS_W * NUM_SEGMENTS_H * 6;
		int numVertices = numFaceW * numFaceH;
		Vector2 offset = new Vector2();
		GameObject newObj = new GameObject();
		offset = Vector2.zero;
		
		// 板ポリゴンを生成
		if(named == null || named == string.Empty)
		{
			newObj.name = "plane";
		}else
		{
			newObj.name = named;
		}
		
		Vector3 translation;
		translation.x = translationArray[0];
		translation.y = translationArray[1];
		translation.z = translationArray[2];
		
		Quaternion quat = Quaternion.identity;
		
		Vector3 euler = new Vector3();
		euler.x = 0.0f;
		euler.y = 0.0f;
		euler.z = 0.0f;
		quat.eulerAngles = euler;
		
		// The object is placed at translationArray (at least three elements) with no rotation.
		newObj.transform.position = translation;
		newObj.transform.rotation = quat;
		
		mesh = new Mesh();
		mesh.name = newObj.name;
		
		int i = 0;
		Vector3[] vertices = new Vector3[numVertices];
		Vector2[] uvs = new Vector2[numVertices];
		int[] indices = new int[numTris];
		float dx 	= 1.0f / NUM_SEGMENTS_W;
		float dy 	= 1.0f / NUM_SEGMENTS_H;
		
		float sx 	= width  / NUM_SEGMENTS_W;
		float sy 	= height / NUM_SEGMENTS_H;
		// Rows are filled bottom-up and left to right, centred on the pivot. For example, width 4
		// and height 2 give vertices (-2,-1), (2,-1), (-2,1), (2,1), with UVs covering the full
		// 0..1 range.
		for(float y = 0.0f; y < numFaceH; y++)
		{
			for(float x = 0.0f; x < numFaceW; x++)
			{
				vertices[i] = new Vector3((x * sx) - (width /2) - offset.x ,(y * sy) - (height/2) - offset.y , 0.0f);
				uvs[i++]	 = new Vector2((x * dx) , (y * dy));
			}
		}
		
		i = 0;
		
		// For the single cell this yields triangles 0-2-1 and 2-3-1, which is the bottom row and
		// then the row above, per cell.
		for(int y = 0; y < NUM_SEGMENTS_H; y++)
		{
			for(int x = 0; x < NUM_SEGMENTS_W; x++)
			{
				indices[i] 		= (y * numFaceW) + x;
				indices[i + 1]	= ((y + 1) * numFaceW) + x;
				indices[i + 2]	= ( y * numFaceW) + x + 1;
				
				indices[i + 3]	= ((y + 1) * numFaceW) + x;
				indices[i + 4]	= ((y + 1) * numFaceW) + x + 1;
				indices[i + 5]	= ( y * numFaceW) + x + 1;
				i += 6;
			}
		}
		
		mesh.vertices = vertices;
		mesh.uv = uvs;
		mesh.triangles = indices;
		mesh.RecalculateNormals();
		
		// No material is set here; the plane renders without one until attachedTexture assigns it.
		MeshFilter filter = (MeshFilter) newObj.AddComponent(typeof (MeshFilter));
		newObj.AddComponent(typeof (MeshRenderer));
		filter.sharedMesh = mesh;
		
		mesh.RecalculateBounds();
		
		return newObj;
	}
	
	//textblockの場所などから画像上の対象部分のUV値を取得する
	/// <summary>
	/// Converts the uv.
	/// </summary>
	/// <returns>The uv.</returns>
	/// <param name='uvTopLeftX'>Uv top left x.</param>
	/// <param name='uvTopLeftY'>Uv top left y.</param>
	/// <param name='uvBottomRightX'>Uv bottom right x.</param>
	/// <param name='uvBottomRightY'>Uv bottom right y.</param>
	public static Vector2[] convertUv(float uvTopLeftX , float uvTopLeftY , float uvBottomRightX , float uvBottomRightY)
	{
		// The last two arguments act as a width and a height. Y is flipped from image-top to
		// UV-bottom: top-left (0, 0.5) with size (1, 0.5) gives v from 0 to 0.5.
		float uvTopLeftX_ =  uvTopLeftX;
		float uvTopLeftY_ = 1.0f - (uvTopLeftY + uvBottomRightY);
		float uvBottomRightX_ = uvTopLeftX + uvBottomRightX;
		float uvBottomRightY_ = 1.0f - uvTopLeftY;

		Vector2 [] newUVs = new Vector2[4];
		
		newUVs[0] = new Vector2(uvTopLeftX_ , uvTopLeftY_);	
		newUVs[1] = new Vector2(uvBottomRightX_  , uvTopLeftY_);	
		newUVs[2] = new Vector2(uvTopLeftX_ , uvBottomRightY_);
		newUVs[3] = new Vector2(uvBottomRightX_  , uvBottomRightY_);
		
		return newUVs;
	}
	
	// 板ポリゴンをマスクの設定をして、テクスチャを張り付け
	/// <summary>
	/// Attacheds the texture.
	/// </summary>
	/// <param name='obj'>Object.</param>
	/// <param name='uvs'>Uvs.</param>
	/// <param name='fileName'>File name.</param>
	/// <param name='visibleFlg'>If set to <c>true</c> visible flg.</param>
	public static void attachedTexture(GameObject obj ,Vector2 []  uvs , string fileName , bool visibleFlg)
	{
		Shader shader = Shader.Find("UnlitTransparent/RGBACutoff");
		Material newMat = new Material(shader);
		
		Texture newImage;
		
		// Loads from Resources only, skipping the asset bundles that GetCacheTexture searches.
		newImage = (Texture)Resources.Load(fileName, typeof(Texture));
		
		// Reading MeshFilter.mesh makes this filter its own copy of the mesh, so the new UVs do
		// not change other objects that shared it. The array must match the vertex count, which is
		// four for planes from createSprite.
		MeshFilter filter = obj.GetComponent<MeshFilter>();
		filter.mesh.uv = uvs;
		if(visibleFlg)
		{
			Color newColor = new Color(1 , 1 , 1 , 1);
			newMat.color = newColor;
		}else
		{
			Color newColor = new Color(1 , 1 , 1 , 0.0f);
			newMat.color = newColor;
		}
		
		newMat.mainTexture = newImage;
		
		obj.GetComponent<Renderer>().material = newMat;
	}
}
