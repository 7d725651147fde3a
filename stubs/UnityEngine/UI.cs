// Stand-in of Unity's UI: events, Text, Button, InputField, EventSystem (state only, nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in new List<UnityAction>(m_Listeners)) a(); }
	}
}

namespace UnityEngine.EventSystems
{
	// A touch on a UI Button's collider invokes its onClick.
	public class EventSystem : MonoBehaviour
	{
		void Update()
		{
			RaycastHit hit;
			if (!Input.GetMouseButtonDown(0) || Camera.main == null || !Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, float.PositiveInfinity)) return;
			UI.Button button = hit.collider.gameObject.GetComponent<UI.Button>();
			if (button != null) button.onClick.Invoke();
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public Color color = Color.white;
		public string text = "";
		public int fontSize = 14;
		public TextAnchor alignment;
		public float lineSpacing = 1f;
		public Font font;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		internal override void OnCloned(Component original) { onClick = new ButtonClickedEvent(); }
	}

	// Text typed by the player's "type" command.
	public class InputField : Behaviour
	{
		public string text = "";
	}
}
