// Stand-in of Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Imitates Unity's object model over an in-memory scene kept by Engine. An object counts as
	/// null once it is flagged destroyed. A GameObject's Transform sits at the slot the constructor
	/// gave it, and a RectTransform takes over that same slot. Instantiate clones whole trees, and
	/// Transform builds position, rotation and scale up the parent chain.
	/// </summary>
	public class Object
	{
		internal bool m_Destroyed;
		string m_Name = "";

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.m_Destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool la = Alive(a), lb = Alive(b);
			if (!la || !lb) return la == lb;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static Object Instantiate(Object original)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject;
			Component comp = original as Component;
			if (go == null && comp == null) return original.CloneAsset();
			GameObject src = go != null ? go : comp.gameObject;
			GameObject clone = Engine.CloneTree(src);
			clone.name = src.name + "(Clone)";
			if (go != null) return clone;
			return clone.GetComponent(comp.GetType());
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Instantiate(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		internal virtual Object CloneAsset() { Object o = (Object)MemberwiseClone(); return o; }

		public static void Destroy(Object obj) { if (Alive(obj)) Engine.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject;
			if (go == null && obj is Component) go = ((Component)obj).gameObject;
			// Marks the root of the object's hierarchy, so a child or its component keeps the
			// whole tree across loads. Unity instead warns and keeps nothing when the object is
			// not a root.
			if (go != null) go.transform.root.gameObject.m_DontDestroy = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) return go;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_DontDestroy;
		internal bool m_IsAsset;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_IsAsset = Engine.s_BuildingAsset;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			if (!m_IsAsset) Engine.Register(this);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_ActiveSelf; } }
		public bool activeInHierarchy
		{
			get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (m_ActiveSelf == value) return;
			m_ActiveSelf = value;
			if (value && activeInHierarchy) Engine.AwakeTree(this);
		}

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return m_Transform;
			if (type == typeof(RectTransform)) {
				if (m_Transform is RectTransform) return m_Transform;
				RectTransform rt = new RectTransform();
				rt.m_GameObject = this;
				m_Transform.MoveTo(rt);
				m_Components[m_Components.IndexOf(m_Transform)] = rt;
				m_Transform = rt;
				return rt;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			c.OnAdded();
			if (!m_IsAsset && activeInHierarchy) Engine.AwakeComponent(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type)
		{
			foreach (Component c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components) if (!c.m_Destroyed && c is T) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			if (!activeInHierarchy) return default(T);
			T found = GetComponent<T>();
			if (found != null) return found;
			foreach (Transform child in m_Transform.m_Children) {
				found = child.gameObject.GetComponentInChildren<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		/// <summary>
		/// Collects matching components from inactive objects too, unlike Unity, whose
		/// parameterless GetComponentsInChildren skips inactive GameObjects. GetComponentInChildren
		/// above does stop at inactive ones.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> list = new List<T>(GetComponents<T>());
			foreach (Transform child in m_Transform.m_Children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public static GameObject Find(string name)
		{
			if (name.IndexOf('/') >= 0) {
				string[] parts = name.TrimStart('/').Split('/');
				foreach (GameObject go in Engine.SceneObjects()) {
					if (go.transform.m_Parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
					Transform t = go.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.m_Transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return m_GameObject.GetComponentsInChildren<T>(); }

		// Called once when added to a GameObject, before Awake.
		internal virtual void OnAdded() { }
		// Called on the copy made by Instantiate, after its references were remapped.
		internal virtual void OnCloned(Component original) { }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public sealed class Coroutine
	{
		internal IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal bool m_Done;
		internal object m_Wait;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.m_Routine = routine;
			c.m_Owner = this;
			Engine.StartCoroutine(c);
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal List<Transform> m_Children = new List<Transform>();
		Vector3 m_LocalPosition = Vector3.zero;
		Quaternion m_LocalRotation = Quaternion.identity;
		Vector3 m_LocalScale = Vector3.one;

		internal void MoveTo(Transform other)
		{
			other.m_Parent = m_Parent;
			other.m_Children = m_Children;
			other.m_LocalPosition = m_LocalPosition;
			other.m_LocalRotation = m_LocalRotation;
			other.m_LocalScale = m_LocalScale;
			if (m_Parent != null) m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = other;
			foreach (Transform c in m_Children) c.m_Parent = other;
			m_Children = new List<Transform>();
			m_Parent = null;
		}

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : m_Parent.rotation.inverse * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Multiplies the scales component by component and ignores the parents' rotations. With a
		/// rotated, non-uniformly scaled parent this differs from Unity's lossyScale, which is read
		/// from the world matrix.
		/// </summary>
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? local : m_Parent.TransformPoint(local);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = m_Parent == null ? p : m_Parent.InverseTransformPoint(p);
			Vector3 v = m_LocalRotation.inverse * (inParent - m_LocalPosition);
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		// Direction from local to world space (rotation and scale, no translation).
		public Vector3 InverseTransformVector(Vector3 d)
		{
			Vector3 inParent = m_Parent == null ? d : m_Parent.InverseTransformVector(d);
			Vector3 v = m_LocalRotation.inverse * inParent;
			return new Vector3(Div(v.x, m_LocalScale.x), Div(v.y, m_LocalScale.y), Div(v.z, m_LocalScale.z));
		}
		static float Div(float a, float b) { return Math.Abs(b) < 1e-9f ? 0f : a / b; }


		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }
		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (m_Parent != null) m_Parent.m_Children.Remove(this);
			m_Parent = p;
			if (p != null) p.m_Children.Add(this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				m_LocalScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null && gameObject.activeInHierarchy) Engine.AwakeTree(gameObject);
		}

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }

		public IEnumerator GetEnumerator() { return new List<Transform>(m_Children).GetEnumerator(); }
	}
}
