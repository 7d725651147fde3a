using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The six input fields of the login dialog (dialog type 9): a backup id and password, three parts
/// each. They sit on a canvas over the dialog window and follow its scale through UpdateScale.
/// The fields are named "BgsId1", "BgsId2", "BgsId3", "BgsPass1", "BgsPass2", "BgsPass3"; the
/// player's "type" command fills them by these names.
/// </summary>
public class BgsInputParts
{
	private static readonly string[] FIELD_NAMES = { "BgsId1", "BgsId2", "BgsId3", "BgsPass1", "BgsPass2", "BgsPass3" };
	private GameObject m_goCanvas;
	private InputField[] m_Fields;

	public void Initialize(Camera i_Camera, GameObject i_Dialog)
	{
		m_goCanvas = new GameObject("BgsInputCanvas");
		m_goCanvas.AddComponent<RectTransform>();
		Canvas canvas = m_goCanvas.AddComponent<Canvas>();
		canvas.renderMode = RenderMode.WorldSpace;
		canvas.worldCamera = i_Camera;
		// Just in front of the window.
		m_goCanvas.transform.position = i_Dialog.transform.position + new Vector3(0, 0, -2);

		// Ids on the upper row, passwords on the lower, between the text and the buttons.
		m_Fields = new InputField[FIELD_NAMES.Length];
		for (int i = 0; i < FIELD_NAMES.Length; i++)
		{
			GameObject goField = new GameObject(FIELD_NAMES[i]);
			goField.AddComponent<RectTransform>().sizeDelta = new Vector2(140, 50);
			goField.transform.SetParent(m_goCanvas.transform, false);
			goField.transform.localPosition = new Vector3(-160 + 160 * (i % 3), (i < 3) ? -60 : -140, 0);
			m_Fields[i] = goField.AddComponent<InputField>();
		}
	}

	public void UpdateScale(Vector3 i_Scale)
	{
		m_goCanvas.transform.localScale = i_Scale;
	}

	public StructBgsUidAndPassword CreateUidAndPassword()
	{
		string[] parts = new string[m_Fields.Length];
		for (int i = 0; i < parts.Length; i++)
		{
			parts[i] = m_Fields[i].text;
		}
		return StructBgsUidAndPassword.create(parts);
	}

	public void Destroy()
	{
		Object.Destroy(m_goCanvas);
		m_goCanvas = null;
	}
}
