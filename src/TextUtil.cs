/*
 * Reads localized strings from a per-language Localizable text resource and sets up text objects.
 * These are either TextMesh objects created here or a UI Text child named "canvasText". The
 * language code selects the resource and gives a line spacing of 1.1 for "ja" and 1.0 otherwise.
 */
using UnityEngine;

public static class TextUtil
{
    /// <summary>
    /// Finds the first ';'-separated entry whose key, before its '=', is tagName in quotes; returns
    /// empty when none matches.
    /// </summary>
    public static string getTargetString(string tagName)
    {
        TextAsset ta;
        GameData gd = GameData.getInstance();
        string localize = LocalizeUtil.localizeSelectString();
        string targetFile = "string/" + localize + "/Localizable";
        // The asset comes from GameData's cache when it is present there, and from Resources
        // otherwise.
        if (null != gd.cacheTextAsset.get(targetFile))
            ta = gd.cacheTextAsset.get(targetFile);
        else
            ta = (TextAsset)Resources.Load(targetFile);
        string csvStr;
        csvStr = ta.text;
        //BOM除去
        if ((char)0xfeff == csvStr[0])
        {
            csvStr = csvStr.Substring(1, csvStr.Length - 1);
        }

        // Splitting on ';' means no value may contain a semicolon.
        string[] vl = csvStr.Split(new char[] { ';' });

        string getStr = string.Empty;

        string[] keyValue;

        //'' '" '" '' の４種類の変換文字を"に変換
        int quotePos = 0;

        for (int i = 0; i < vl.Length; i++)
        {
            // Split at the first '=' only, so a value keeps its own.
            keyValue = vl[i].Split(new char[] { '=' }, 2);
            // The quoted tag may appear anywhere in the key part, so it is a substring match
            // rather than an exact comparison.
            int keyPos = keyValue[0].IndexOf("\"" + tagName + "\"");
            if (keyPos != -1)
            {
                // The escape sequences are turned into a real newline and a plain quote before the
                // outer quotes are found. Afterwards the last quote in the value is still the
                // closing one.
                keyValue[1] = keyValue[1].Replace("\\n", "\n");
                keyValue[1] = keyValue[1].Replace("\\\"", "\"");

                quotePos = keyValue[1].IndexOf(" \"");
                // Worked example: the value part ` "Hi\nYou"` becomes ` "Hi<newline>You"`.
                // Removing the first space-and-quote pair leaves `Hi<newline>You"`, and removing
                // the last quote gives the result. A value without a space before its opening
                // quote makes Remove throw ArgumentOutOfRangeException.
                keyValue[1] = keyValue[1].Remove(quotePos, 2);

                quotePos = keyValue[1].LastIndexOf("\"");
                getStr = keyValue[1].Remove(quotePos, 1);

                break;
            }
        }

        return getStr;
    }

	/// <summary>
	/// Creates a black, centred TextMesh at (0,10,10). It uses the rounded M+ font and its
	/// material, both loaded from Resources.
	/// </summary>
	public static GameObject createTextGui(string objectName,string disPley){
		//名前とメッシュレンダーを作成
		GameObject ngo = new GameObject ();
		ngo.name = objectName;
		ngo.AddComponent (typeof(MeshRenderer));
		TextMesh NewText = (TextMesh)ngo.AddComponent (typeof(TextMesh));
		
		Vector3 setPosition = new Vector3(0, 10, 10);
		
        Material jm = (Material)Resources.Load("Fonts/s1-mplus-1c-medium-nameko", typeof(Material));
		
		
		ngo.transform.position = setPosition;
		ngo.GetComponent<Renderer>().material = jm;
		
		Color fontColor = new Color(0.0f,0.0f,0.0f,1.0f);
		
		Font myFont = (Font)Resources.Load("Fonts/s1-mplus-1c-medium",typeof(Font));
		NewText.font.material = jm;
		NewText.font = myFont;
		NewText.text = disPley;
		NewText.anchor = TextAnchor.MiddleCenter;
		// A fontSize of 0 makes the TextMesh use the font's default size.
		NewText.fontSize = 0;
		NewText.alignment = TextAlignment.Center;
		NewText.characterSize = 9;
		((TextMesh)ngo.GetComponent(typeof(TextMesh))).GetComponent<Renderer>().sharedMaterial.color = fontColor;
		
		//行間設定
		if("ja" == LocalizeUtil.localizeSelectString())
			NewText.lineSpacing = 1.1f;
		else
			NewText.lineSpacing = 1.0f;

		return ngo;
	}

	/// <summary>
	/// Puts a text object back to character size 9 and moves it to (0,10,-500).
	/// </summary>
	public static void setDefoultParam(GameObject textGui){
		TextMesh textM = textGui.GetComponent<TextMesh>();
		textM.characterSize = 9;
		
		Vector3 resetPosition = new Vector3(0, 10,-500);
		textGui.transform.position = resetPosition;
	}
	
	public static void setCaracterSize(GameObject textGui, int setSize){
		TextMesh textM = textGui.GetComponent<TextMesh>();
		
		textM.characterSize = setSize;
	}

    /// <summary>
    /// Only direct children are searched, and the first one named "canvasText" wins. The result is
    /// null when the canvas is null, no such child exists, or the child has no Text component. Each
    /// setter below then returns without doing anything.
    /// </summary>
    private static UnityEngine.UI.Text getTextTarget(GameObject io_goCanvas)
    {
        if (null == io_goCanvas)
        {
            return null;
        }
        UnityEngine.UI.Text textTarget = null;
        foreach (Transform target in io_goCanvas.transform)
        {
            if (target.name == "canvasText")
            {
                textTarget = target.gameObject.GetComponent<UnityEngine.UI.Text>();
                break;
            }
        }
        return textTarget;
    }
    public static void setupTextCanvas(GameObject io_goCanvas)
    {
        UnityEngine.UI.Text commandText = getTextTarget(io_goCanvas);
        if (null == commandText)
        {
            return;
        }
        if ("ja" == LocalizeUtil.localizeSelectString())
            commandText.lineSpacing = 1.1f;
        else
            commandText.lineSpacing = 1.0f;
    }
    public static void setCanvasText(GameObject io_goCanvas, string i_Text)
    {
        UnityEngine.UI.Text commandText = getTextTarget(io_goCanvas);
        if (null == commandText)
        {
            return;
        }
        // Assigns the text only when it differs from the current text.
        if (commandText.text != i_Text)
        {
            commandText.text = i_Text;
        }

    }
    public static void setCanvasTextColor(GameObject io_goCanvas, Color i_Color)
    {
        UnityEngine.UI.Text commandText = getTextTarget(io_goCanvas);
        if (null == commandText)
        {
            return;
        }
        commandText.color = i_Color;
    }
}
