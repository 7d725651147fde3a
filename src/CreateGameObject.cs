/*
 * Builds flat, textured four-vertex quads as Unity GameObjects, or rebuilds them on existing
 * objects, and later swaps their texture, UV rectangle or shader. Every builder follows the same
 * path: compute four vertices and four UVs from a size, a pivot shift and a texture rectangle,
 * then put them in a new Mesh on the MeshFilter. Each builder then makes a Material from the
 * "UnlitTransparent/RGBACutoff" shader, sets an opaque or fully transparent white color, and
 * assigns the material to the Renderer. Textures named by path go through GetCacheTexture, which
 * tries the asset bundles held in GameData first and falls back to Resources. The only shared
 * state is that bundle list; every method is static.
 */
using UnityEngine;

using System;

/// <summary>
/// 画像ファイルを読み込んでmaterialを生成する
/// </summary>
public class CreateGameObject : MonoBehaviour
{

	/// <summary>
	/// Start and Update do nothing, and every helper below is static, so the helpers work on any
	/// GameObject whether or not this component is attached anywhere.
	/// </summary>
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	/// <summary>
	/// 平面(GameObject)を新規作成する。
	/// </summary>
	/// <param name="fileName">テクスチャが納められているファイル(ファイル名)</param>
	/// <param name="i_fWidth">ゲーム画面上の板ポリゴンの幅を指定する</param>
	/// <param name="i_fHeight">ゲーム画面上の板ポリゴンの高さを指定する</param>
	/// <param name="i_fZ">遠近法の重なりをZ値で指定する</param>
	/// <param name="i_fCenterX">板ポリゴンの中心をずらしたい時にしていする</param>
	/// <param name="i_fCenterY">板ポリゴンの中心をずらしたい時にしていする</param>
	/// <param name="uvTopLeftX">テクスチャの始まり(左上よりのX座標</param>
	/// <param name="uvTopLeftY">テクスチャの始まり(左上よりのY座標</param>
	/// <param name="uvBottomRightX">テクスチャの終わり(左上よりのX座標</param>
	/// <param name="uvBottomRightY">テクスチャの終わり(左上よりのY座標</param>
	public static GameObject createObjectAuto(string named , string fileName , bool visibleFlg , float i_fWidth  , float i_fHeight , float i_fZ , float i_fCenterX , float i_fCenterY , 
		float uvTopLeftX , float uvTopLeftY , float uvBottomRightX , float uvBottomRightY , float[] m_Pos , float i_RotDeg)
	{
		// Creates a new object with MeshFilter and MeshRenderer, builds the quad, and then places
		// it at m_Pos and rotates it about Z by i_RotDeg degrees. Only this builder insets the UVs
		// by fOfs.
		GameObject newObj = new GameObject();
		newObj.name = named;
		
		MeshFilter filter = (MeshFilter) newObj.AddComponent(typeof (MeshFilter));
		
		newObj.AddComponent(typeof (MeshRenderer));
		
		// UVテクスチャーをアサインしたキャラクターの作成
		int [] triangles = {	0 , 2 , 3 , 3 , 1 , 0};
		
		// Vertex order is 0 bottom-left, 1 bottom-right, 2 top-left, 3 top-right, with UVs
		// matching. The triangles 0-2-3 and 3-1-0 wind clockwise when seen from negative Z, which
		// Unity treats as the front face.
		Vector3 [] vertices  = new Vector3[4];
		Vector2 [] uvs 		 = new Vector2[4];
		

		
		// The last two UV arguments are used as a width and a height, added to the top-left
		// corner, not as a corner. Y is flipped because the rectangle is measured from the image
		// top while Unity UV v starts at the bottom. For example, top-left (0.25, 0.5) with size
		// (0.5, 0.25) gives u 0.25..0.75 and v 1-(0.5+0.25)=0.25..1-0.5=0.5.
		float uvTopLeftX_ =  uvTopLeftX;
		float uvTopLeftY_ = 1.0f - (uvTopLeftY + uvBottomRightY);
		float uvBottomRightX_ = uvTopLeftX + uvBottomRightX;
		float uvBottomRightY_ = 1.0f - uvTopLeftY;
		// The quad spans from -(w+cx) to -cx, so it is always w wide; cx only moves it against the
		// pivot. For example, w=2 and cx=-1 give x from -1 to 1, centred on the pivot, while cx=0
		// puts the whole quad left of the pivot, from -2 to 0. Y works the same way with height
		// and centerY.
		float offsetX = i_fWidth  + i_fCenterX;
		float antioffsetX = i_fWidth  - offsetX;
		float offsetY = i_fHeight + i_fCenterY;
		float antioffsetY = i_fHeight - offsetY;


			
		// Shrinks the sampled rectangle by 0.0005 on every side, so filtering at the quad edges
		// does not pick up texels just outside the chosen region of a shared image.
		float fOfs = 0.0005f;

		
		vertices[0] = new Vector3(-offsetX  , -offsetY  , 0);
		uvs[0] = new Vector2(uvTopLeftX_ + fOfs , uvTopLeftY_ + fOfs);
		
		vertices[1] = new Vector3(antioffsetX , -offsetY  , 0);
		uvs[1] = new Vector2(uvBottomRightX_  - fOfs, uvTopLeftY_ + fOfs);
		
		vertices[2] = new Vector3(-offsetX , antioffsetY , 0);
		uvs[2] = new Vector2(uvTopLeftX_ + fOfs , uvBottomRightY_ - fOfs);
		
		vertices[3] = new Vector3(antioffsetX , antioffsetY , 0);
		uvs[3] = new Vector2(uvBottomRightX_  - fOfs , uvBottomRightY_ - fOfs);
		
		Mesh newMesh = new Mesh();
		newMesh.name = newObj.name;
		newMesh.vertices = vertices;
		newMesh.uv = uvs;
		newMesh.triangles = triangles;
		filter.sharedMesh = newMesh;
		
		Shader shader = Shader.Find("UnlitTransparent/RGBACutoff");
		Material newMat = new Material(shader);
		

		// The texture may be null if no bundle and no Resources entry matches; the material is
		// still assigned, with no main texture.
		Texture newImage = GetCacheTexture(fileName);
		newMat.mainTexture = newImage;
		
		// Only alpha differs between the two cases: 1 when visible, 0 when hidden, with white RGB
		// in both.
		if(visibleFlg)
		{
			Color newColor = new Color(1 , 1 , 1 , 1);
			newMat.color = newColor;
		}else
		{
			Color newColor = new Color(1 , 1 , 1 , 0.0f);
			newMat.color = newColor;
		}
		
		// Assigning through Renderer.material gives this renderer the new material as its own
		// instance.
		newObj.GetComponent<Renderer>().material = newMat;
		
		// 画面の中心とゲーム画面は必ず合わせなければならない
		// 落ちた時とかオブジェを検索して表示し合った時に、3次元の方向にころころ転がってしまうので座標の高さには注意
		Vector3 translation = new Vector3();
		// m_Pos must hold at least three elements, read as x, y, z in world space.
		translation.x = m_Pos[0];
		translation.y = m_Pos[1];
		translation.z = m_Pos[2];
		newObj.transform.position = translation;
		
		newMesh.RecalculateBounds();
		
		// Only the Z angle is overwritten; X and Y keep the values the new transform already has.
		Vector3 euler = newObj.transform.eulerAngles;
		euler.z = i_RotDeg;
		newObj.transform.eulerAngles = euler;
		
		return newObj;
	}


	/// <summary>
	/// 用意されたオブジェクトを変形する
	/// </summary>
	/// <param name="fileName">テクスチャが納められているファイル(ファイル名)</param>
	/// <param name="i_fWidth">ゲーム画面上の板ポリゴンの幅を指定する</param>
	/// <param name="i_fHeight">ゲーム画面上の板ポリゴンの高さを指定する</param>
	/// <param name="i_fZ">遠近法の重なりをZ値で指定する</param>
	/// <param name="i_fCenterX">板ポリゴンの中心をずらしたい時にしていする</param>
	/// <param name="i_fCenterY">板ポリゴンの中心をずらしたい時にしていする</param>
	/// <param name="uvTopLeftX">テクスチャの始まり(左上よりのX座標</param>
	/// <param name="uvTopLeftY">テクスチャの始まり(左上よりのY座標</param>
	/// <param name="uvBottomRightX">テクスチャの終わり(左上よりのX座標</param>
	/// <param name="uvBottomRightY">テクスチャの終わり(左上よりのY座標</param>
	public static GameObject createTextur(GameObject m_Body , string fileName , bool visibleFlg , float i_fWidth  , float i_fHeight , float i_fZ , float i_fCenterX , float i_fCenterY ,
		float uvTopLeftX , float uvTopLeftY , float uvBottomRightX , float uvBottomRightY)
	{
		// Reuses an existing MeshFilter or adds one. m_Body must already have a Renderer, because
		// the material is assigned through GetComponent<Renderer>() without a check.
		MeshFilter filter;
		if(null == m_Body.GetComponent<MeshFilter>())
		{		
			filter = (MeshFilter) m_Body.AddComponent(typeof (MeshFilter));		
		}else
		{	
			filter = m_Body.GetComponent<MeshFilter>();
		}
		
		// UVテクスチャーをアサインしたキャラクターの作成
		int [] triangles = {0 , 2 , 3 , 3 , 1 , 0};	
		
		Vector3 [] vertices  = new Vector3[4];
		Vector2 [] uvs 		 = new Vector2[4];	

		float uvTopLeftX_ =  uvTopLeftX;
		// Same rectangle math as createObjectAuto, but with no edge inset, so sampling reaches the
		// exact rectangle borders.
		float uvTopLeftY_ = 1.0f - (uvTopLeftY + uvBottomRightY);
		float uvBottomRightX_ = uvTopLeftX + uvBottomRightX;
		float uvBottomRightY_ = 1.0f - uvTopLeftY;
		
		float offsetX = i_fWidth  + i_fCenterX;
		float antioffsetX = i_fWidth  - offsetX;
		float offsetY = i_fHeight + i_fCenterY;
		float antioffsetY = i_fHeight - offsetY;
		
		vertices[0] = new Vector3(-offsetX  , -offsetY  , 0);
		uvs[0] = new Vector2(uvTopLeftX_ , uvTopLeftY_);
		
		vertices[1] = new Vector3(antioffsetX , -offsetY  , 0);
		uvs[1] = new Vector2(uvBottomRightX_  , uvTopLeftY_);
		
		vertices[2] = new Vector3(-offsetX , antioffsetY , 0);
		uvs[2] = new Vector2(uvTopLeftX_ , uvBottomRightY_);
		
		vertices[3] = new Vector3(antioffsetX , antioffsetY , 0);
		uvs[3] = new Vector2(uvBottomRightX_  , uvBottomRightY_);
		
		Mesh newMesh = new Mesh();
		newMesh.name = m_Body.name;
		newMesh.vertices = vertices;
		newMesh.uv = uvs;
		newMesh.triangles = triangles;
		// Each call builds a fresh Mesh and replaces the filter's shared mesh, so the quad's size
		// and UVs come entirely from this call.
		filter.sharedMesh = newMesh;
		
		Shader shader = Shader.Find("UnlitTransparent/RGBACutoff");
		Material newMat = new Material(shader);
		

		Texture newImage = GetCacheTexture(fileName);
		newMat.mainTexture = newImage;
		
		if(visibleFlg)
		{
			Color newColor = new Color(1 , 1 , 1 , 1);
			newMat.color = newColor;
		}else
		{
			Color newColor = new Color(1 , 1 , 1 , 0.0f);
			newMat.color = newColor;
		}
		
		m_Body.GetComponent<Renderer>().material = newMat;
		
		newMesh.RecalculateBounds();
		
		return m_Body;
	}



	/// <summary>
	/// 用意されたオブジェクトを変形する
	/// </summary>
	/// <param name="fileName">テクスチャが納められているファイル(ファイル名)</param>
	/// <param name="i_fWidth">ゲーム画面上の板ポリゴンの幅を指定する</param>
	/// <param name="i_fHeight">ゲーム画面上の板ポリゴンの高さを指定する</param>
	/// <param name="i_fZ">遠近法の重なりをZ値で指定する</param>
	/// <param name="i_fCenterX">板ポリゴンの中心をずらしたい時にしていする</param>
	/// <param name="i_fCenterY">板ポリゴンの中心をずらしたい時にしていする</param>
	/// <param name="uvTopLeftX">テクスチャの始まり(左上よりのX座標</param>
	/// <param name="uvTopLeftY">テクスチャの始まり(左上よりのY座標</param>
	/// <param name="uvBottomRightX">テクスチャの終わり(左上よりのX座標</param>
	/// <param name="uvBottomRightY">テクスチャの終わり(左上よりのY座標</param>
	public static GameObject createTexturAgain(GameObject m_Body , string fileName , bool visibleFlg , float i_fWidth  , float i_fHeight , float i_fZ , float i_fCenterX , float i_fCenterY ,
		float uvTopLeftX , float uvTopLeftY , float uvBottomRightX , float uvBottomRightY)
	{		
		// Unlike createTextur, this does not add a MeshFilter: m_Body must already have both a
		// MeshFilter and a Renderer.
		MeshFilter filter = m_Body.GetComponent<MeshFilter>();
		
	
		// UVテクスチャーをアサインしたキャラクターの作成
		int [] triangles = {0 , 2 , 3 , 3 , 1 , 0};
		
		Vector3 [] vertices  = new Vector3[4];
		Vector2 [] uvs 		 = new Vector2[4];

		float uvTopLeftX_ =  uvTopLeftX;
		float uvTopLeftY_ = 1.0f - (uvTopLeftY + uvBottomRightY);
		float uvBottomRightX_ = uvTopLeftX + uvBottomRightX;
		float uvBottomRightY_ = 1.0f - uvTopLeftY;
		
		float offsetX = i_fWidth  + i_fCenterX;
		float antioffsetX = i_fWidth  - offsetX;
		float offsetY = i_fHeight + i_fCenterY;
		float antioffsetY = i_fHeight - offsetY;
		
		vertices[0] = new Vector3(-offsetX  , -offsetY  , 0);
		uvs[0] = new Vector2(uvTopLeftX_ , uvTopLeftY_);
		
		vertices[1] = new Vector3(antioffsetX , -offsetY  , 0);
		uvs[1] = new Vector2(uvBottomRightX_  , uvTopLeftY_);
		
		vertices[2] = new Vector3(-offsetX , antioffsetY , 0);
		uvs[2] = new Vector2(uvTopLeftX_ , uvBottomRightY_);
		
		vertices[3] = new Vector3(antioffsetX , antioffsetY , 0);
		uvs[3] = new Vector2(uvBottomRightX_  , uvBottomRightY_);
		
		Mesh newMesh = new Mesh();
		newMesh.name = m_Body.name;
		newMesh.vertices = vertices;
		newMesh.uv = uvs;
		newMesh.triangles = triangles;
		filter.sharedMesh = newMesh;
		
		Shader shader = Shader.Find("UnlitTransparent/RGBACutoff");
		Material newMat = new Material(shader);
		

		Texture newImage = GetCacheTexture(fileName);
		newMat.mainTexture = newImage;
		
		if(visibleFlg)
		{
			Color newColor = new Color(1 , 1 , 1 , 1);
			newMat.color = newColor;
		}else
		{
			Color newColor = new Color(1 , 1 , 1 , 0.0f);
			newMat.color = newColor;
		}
		
		m_Body.GetComponent<Renderer>().material = newMat;
		
		newMesh.RecalculateBounds();
		
		return m_Body;
	}

	/// <summary>
	/// テクスチャのイメージを差し替える場合は、文字列を差し替えて使用する
	/// </summary>
	/// <param name="m_Body">M_ body.</param>
	/// <param name="texturPath">Texturファイルフルパス</param>
	public static void changeTextur(GameObject m_Body , string texturPath , bool i_bTryPlatformSuffix = false)
	{
		// Looks the path up through the bundle and Resources chain. Only when that finds nothing
		// and i_bTryPlatformSuffix is true does it retry once with "_a" appended, for example
		// "icon" becoming "icon_a". If both fail, the renderer's main texture is set to null.
		Texture newImage = GetCacheTexture(texturPath);
		
		if(null == newImage && i_bTryPlatformSuffix)
		{
			string aPlatformPath = texturPath;
			aPlatformPath += "_a";
			
			newImage = GetCacheTexture(aPlatformPath);
		}
		
		// Renderer.material returns this renderer's own material instance, so the change does not
		// reach other objects that share the original material.
		m_Body.GetComponent<Renderer>().material.mainTexture = newImage;
	}

	/// <summary>
	/// 分割された画像を使う際に変更する場合は、使用する(UVを再構成)
	/// </summary>
	/// <param name="m_Body">M_ body.</param>
	public static void changeSizeUV(GameObject m_Body  , float leftX , float leftY , float witdh , float height)
	{
		// Recomputes only the four UVs, with the same flip as the builders: (leftX, leftY) is the
		// top-left corner measured from the image top, and witdh and height are the rectangle
		// size. The vertices are left unchanged.
		Vector2 [] uvs 	= new Vector2[4];
		float uvTopLeftX =  leftX;
		float uvTopLeftY = 1.0f - (leftY + height);
		float uvBottomRightX = leftX + witdh;
		float uvBottomRightY = 1.0f - leftY;
		uvs[0] = new Vector2(uvTopLeftX , uvTopLeftY );	
		uvs[1] = new Vector2(uvBottomRightX , uvTopLeftY);	
		uvs[2] = new Vector2(uvTopLeftX , uvBottomRightY);
		uvs[3] = new Vector2(uvBottomRightX , uvBottomRightY);
		
		MeshFilter filter = m_Body.GetComponent<MeshFilter>();
		// Writes into the shared mesh in place, so every object using this same Mesh sees the new
		// UVs. The mesh must have exactly four vertices to accept four UVs.
		Mesh newMesh = filter.sharedMesh;
		newMesh.uv = uvs;	
	}

	/// <summary>
	/// 分割された画像を使う際に変更する場合は、使用する(UVを再構成)
	/// </summary>
	/// <param name="m_Body">M_ body.</param>
	/// <param name="texturPath">Texturファイルフルパス</param>
	public static void changeTexturSizeUV(GameObject m_Body  , string texturPath , float leftX , float leftY , float witdh , float height)
	{
		// Does changeSizeUV and changeTextur in one call, but without the "_a" retry.
		Vector2 [] uvs 	= new Vector2[4];
		float uvTopLeftX =  leftX;
		float uvTopLeftY = 1.0f - (leftY + height);
		float uvBottomRightX = leftX + witdh;
		float uvBottomRightY = 1.0f - leftY;
		uvs[0] = new Vector2(uvTopLeftX , uvTopLeftY );	
		uvs[1] = new Vector2(uvBottomRightX , uvTopLeftY);	
		uvs[2] = new Vector2(uvTopLeftX , uvBottomRightY);
		uvs[3] = new Vector2(uvBottomRightX , uvBottomRightY);
		
		MeshFilter filter = m_Body.GetComponent<MeshFilter>();
		Mesh newMesh = filter.sharedMesh;	
		newMesh.uv = uvs;	
		
		Texture newImage = GetCacheTexture(texturPath);
		m_Body.GetComponent<Renderer>().material.mainTexture = newImage;
	}

	/// <summary>
	/// テクスチャのイメージを差し替える
	/// </summary>
	/// <param name="m_Body">M_ body.</param>
	/// <param name="image">差し替えるテクスチャ</param>
	public static void changeTexturCam(GameObject m_Body , Texture image)
	{
		// Assigns a texture object the caller already holds, for example a camera's render target,
		// with no lookup by path.
		m_Body.GetComponent<Renderer>().material.mainTexture = image;
	}

	/// <summary>
	/// カメラ撮像した物を使用する
	/// </summary>
	/// <param name="image">使用するテクスチャ</param>
	public static GameObject createRenderCameraTrxtureObject(string named , Texture image ,bool visibleFlg , float i_fWidth  , float i_fHeight , float i_fZ , float i_fCenterX , float i_fCenterY ,
	                                                         float uvTopLeftX , float uvTopLeftY , float uvBottomRightX , float uvBottomRightY , float[] m_Pos)
	{
		// Same quad building as createObjectAuto, except that the texture is passed in, the UVs
		// have no inset and the object gets no rotation.
		GameObject newObj = new GameObject();
		newObj.name = named;
		MeshFilter filter = (MeshFilter) newObj.AddComponent(typeof (MeshFilter));
		newObj.AddComponent(typeof (MeshRenderer));
		
		// UVテクスチャーをアサインしたキャラクターの作成

		int [] triangles = {0 , 2 , 3 , 3 , 1 , 0};
		Vector3 [] vertices  = new Vector3[4];
		Vector2 [] uvs 		 = new Vector2[4];
		
		float uvTopLeftX_ =  uvTopLeftX;
		float uvTopLeftY_ = 1.0f - (uvTopLeftY + uvBottomRightY);
		float uvBottomRightX_ = uvTopLeftX + uvBottomRightX;
		float uvBottomRightY_ = 1.0f - uvTopLeftY;
		float offsetX = i_fWidth  + i_fCenterX;
		float antioffsetX = i_fWidth  - offsetX;
		float offsetY = i_fHeight + i_fCenterY;
		float antioffsetY = i_fHeight - offsetY;
		
		vertices[0] = new Vector3(-offsetX  , -offsetY  , 0);
		uvs[0] = new Vector2(uvTopLeftX_ , uvTopLeftY_);
		
		vertices[1] = new Vector3(antioffsetX , -offsetY  , 0);
		uvs[1] = new Vector2(uvBottomRightX_  , uvTopLeftY_);
		
		vertices[2] = new Vector3(-offsetX , antioffsetY , 0);
		uvs[2] = new Vector2(uvTopLeftX_ , uvBottomRightY_);
		
		vertices[3] = new Vector3(antioffsetX , antioffsetY , 0);
		uvs[3] = new Vector2(uvBottomRightX_  , uvBottomRightY_);
		
		Mesh newMesh = new Mesh();
		newMesh.name = newObj.name;
		newMesh.vertices = vertices;
		newMesh.uv = uvs;
		newMesh.triangles = triangles;
		filter.sharedMesh = newMesh;
		
		Shader shader = Shader.Find("UnlitTransparent/RGBACutoff");
		Material newMat = new Material(shader);

		// renter.material.mainTextureでテクスチャを決定
		newMat.mainTexture = image;
		if(visibleFlg)
		{
			Color newColor = new Color(1 , 1 , 1 , 1);
			newMat.color = newColor;
		}else
		{
			Color newColor = new Color(1 , 1 , 1 , 0.0f);
			newMat.color = newColor;
		}
		
		newObj.GetComponent<Renderer>().material = newMat;
				
		// 画面の中心とゲーム画面は必ず合わせなければならない
		// 落ちた時とかオブジェを検索して表示し合った時に、3次元の方向にころころ転がってしまうので座標の高さには注意
		Vector3 translation = new Vector3();
		translation.x = m_Pos[0];
		translation.y = m_Pos[1];
		translation.z = m_Pos[2];
		newObj.transform.position = translation;
		
		newMesh.RecalculateBounds();
		
		return newObj;
	}

	/// <summary>
	/// shaderを変更する。
	/// </summary>
	/// <param name="i_Shader">変更するシェーダー</param>
	/// <param name="i_GameObjectNameArray">シェーダーを変更するゲームオブジェクトの名前の配列</param>
    public static void changeShader(Shader i_Shader , string [] i_GameObjectNameArray)
    {
        // Each name is resolved with GameObject.Find, so only an active object with that name is
        // found, and the first match is used. If a name matches nothing, or the object has no
        // MeshRenderer, the next line fails.
        GameObject aGameObject = null;
        MeshRenderer aRenderer = null;

        foreach (string aGameObjectName in i_GameObjectNameArray)
        {
            aGameObject = GameObject.Find(aGameObjectName);
            aRenderer = aGameObject.GetComponent<MeshRenderer>();
            // Changes the shader on the shared material, which affects every renderer that uses
            // the same material, not only this object.
            aRenderer.sharedMaterial.shader = i_Shader;
        }
    }

	/// <summary>
	/// AssetBundle上にある画像の場合は、AssetBundleから取得し、
	/// 無い場合はResourcesから取得する。（ロード処理が走るので重い）
	/// </summary>
	/// <returns>テクスチャ.</returns>
	/// <param name="texturePath">テクスチャパス.</param>
	public static Texture GetCacheTexture ( string texturePath )
	{
		// Lookup order is the common bundle folder, then the language folder, then Resources. A
		// path is loaded from Resources only when neither bundle lookup finds it.
		Texture aReturnTexture = stfprvLoadTextureFromAssetBundle(true , texturePath);
		
		if(null == aReturnTexture)
		{
			aReturnTexture = stfprvLoadTextureFromAssetBundle(false , texturePath);
		}
		
		if(null == aReturnTexture)
		{
			// Resources.Load takes the path relative to a Resources folder without an extension,
			// unlike the bundle lookup, which appends ".png".
			aReturnTexture = (Texture)Resources.Load(texturePath , typeof(Texture));
		}
		
		return aReturnTexture;
	}

	/// <summary>
	/// 外部ファイルから作成したAssetBundleからテクスチャ(Texture2D)を取得する。
	/// 共通ファイル(common)からロードしてくる場合と、言語別からロードしてくる場合がある。
	/// </summary>
	/// <returns>テクスチャ.</returns>
	/// <param name="i_bCommon">共通ファイルからロードする場合はtrue.</param>
	/// <param name="i_TexturePath">Texturパス.</param>
	private static Texture stfprvLoadTextureFromAssetBundle(bool i_bCommon , string i_TexturePath)
	{
		// Builds the full asset name inside the bundle from a fixed prefix, a folder (either
		// "common" or the string returned by LocalizeUtil.localizeSelectString()), the given path
		// and ".png".
		GameData globalData = GameData.getInstance();
		
		string aAssetTextureTopPath = "assets/bundleassets/";
		
		if(i_bCommon)
		{
			// 共通使用データ
			aAssetTextureTopPath += "common/";
		}else
		{				
			// 言語に依存するデータ
			aAssetTextureTopPath += LocalizeUtil.localizeSelectString() + "/";
		}
		
		// For example, "ui/button" with i_bCommon true becomes
		// "assets/bundleassets/common/ui/button.png".
		aAssetTextureTopPath += i_TexturePath + ".png";

		Texture aReturnTexture = null;

		// Null entries in the list are skipped, and the first bundle that contains the name wins.
		// Bundles later in the list are never checked for the same path.
		foreach(AssetBundle aAssetBundle in globalData.assetBundleList)
		{
			if((null != aAssetBundle) && (true == aAssetBundle.Contains(aAssetTextureTopPath)))
			{
				aReturnTexture = (Texture)aAssetBundle.LoadAsset(aAssetTextureTopPath);
				break;
			}
		}
		
		return aReturnTexture;
	}
}
