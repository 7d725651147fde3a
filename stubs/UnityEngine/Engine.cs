// Stand-in of the Unity player loop: object registry, messages, frames, coroutines, destroy, level loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static List<GameObject> s_Objects = new List<GameObject>();
		static List<Object> s_DestroyQueue = new List<Object>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static bool s_BuildingAsset;
		static string s_PendingLevel;

		// Where printed lines go (the player prints them; tests may collect them).
		public static Action<string> Output = Console.WriteLine;
		// Builds the named scene's objects; set by the player.
		public static Action<string> SceneBuilder;
		public static string LoadedLevel { get; private set; }
		public static bool QuitRequested { get; private set; }

		public static void Print(string line) { if (Output != null) Output(line); }

		// Exceptions thrown by the game's code, printed and kept, as Unity logs them and goes on.
		public static List<Exception> Errors = new List<Exception>();
		static void Fail(Exception e)
		{
			Errors.Add(e);
			Print("exception: " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Forgets every object and all state of a previous run.
		public static void Reset()
		{
			s_Objects.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			Errors.Clear();
			s_PendingLevel = null;
			LoadedLevel = null;
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
		}

		internal static void Register(GameObject go) { s_Objects.Add(go); }
		public static List<GameObject> SceneObjects() { return new List<GameObject>(s_Objects); }

		internal static MethodInfo FindMethod(Type type, string name)
		{
			Dictionary<string, MethodInfo> map;
			if (!s_Methods.TryGetValue(type, out map)) { map = new Dictionary<string, MethodInfo>(); s_Methods[type] = map; }
			MethodInfo m;
			if (map.TryGetValue(name, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name) { m = mi; break; }
			map[name] = m;
			return m;
		}

		// Sends a message to one behaviour; a coroutine-shaped message (IEnumerator) is started.
		public static void Send(MonoBehaviour b, string message, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), message);
			if (m == null) return;
			object[] pass = m.GetParameters().Length == 0 ? null : args;
			object r;
			try { r = m.Invoke(b, pass); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return; }
			IEnumerator routine = r as IEnumerator;
			if (routine != null) b.StartCoroutine(routine);
		}

		internal static void AwakeComponent(Component c)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || b.m_Awoken) return;
			b.m_Awoken = true;
			Send(b, "Awake");
			if (b.enabled) Send(b, "OnEnable");
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.m_IsAsset || !go.activeInHierarchy) return;
			foreach (Component c in new List<Component>(go.m_Components)) AwakeComponent(c);
			foreach (Transform t in new List<Transform>(go.transform.m_Children)) AwakeTree(t.gameObject);
		}

		// Copies a tree with its components; references inside the tree point at the copies.
		internal static GameObject CloneTree(GameObject src)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			GameObject root = CloneNode(src, null, map, made);
			foreach (Component c in made) {
				for (Type t = c.GetType(); t != null && t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (f.Name == "m_GameObject" || !typeof(Object).IsAssignableFrom(f.FieldType)) continue;
						Object v = f.GetValue(c) as Object;
						Object to;
						if (!ReferenceEquals(v, null) && map.TryGetValue(v, out to)) f.SetValue(c, to);
					}
			}
			foreach (Component c in made) c.OnCloned((Component)Find(map, c));
			AwakeTree(root);
			return root;
		}
		static Object Find(Dictionary<Object, Object> map, Object copy) { foreach (KeyValuePair<Object, Object> kv in map) if (ReferenceEquals(kv.Value, copy)) return kv.Key; return null; }

		static GameObject CloneNode(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			bool wasAsset = s_BuildingAsset;
			s_BuildingAsset = false;
			GameObject dst = new GameObject(src.name);
			s_BuildingAsset = wasAsset;
			dst.m_ActiveSelf = src.m_ActiveSelf;
			if (src.transform is RectTransform) dst.AddComponent<RectTransform>();
			map[src] = dst;
			map[src.transform] = dst.transform;
			dst.transform.localPosition = src.transform.localPosition;
			dst.transform.localRotation = src.transform.localRotation;
			dst.transform.localScale = src.transform.localScale;
			if (src.transform is RectTransform) ((RectTransform)dst.transform).sizeDelta = ((RectTransform)src.transform).sizeDelta;
			if (parent != null) { dst.transform.m_Parent = parent; parent.m_Children.Add(dst.transform); }
			foreach (Component c in src.m_Components) {
				if (c is Transform || c.m_Destroyed) continue;
				Component copy = (Component)c.CloneAsset();
				copy.m_GameObject = dst;
				MonoBehaviour mb = copy as MonoBehaviour;
				if (mb != null) { mb.m_Awoken = false; mb.m_Started = false; }
				dst.m_Components.Add(copy);
				map[c] = copy;
				made.Add(copy);
			}
			foreach (Transform child in src.transform.m_Children) CloneNode(child.gameObject, dst.transform, map, made);
			return dst;
		}

		internal static void QueueDestroy(Object o) { if (!s_DestroyQueue.Contains(o)) s_DestroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o.m_Destroyed) return;
			GameObject go = o as GameObject;
			Component comp = o as Component;
			if (go != null) {
				foreach (Transform child in new List<Transform>(go.transform.m_Children)) DestroyNow(child.gameObject);
				foreach (Component c in new List<Component>(go.m_Components)) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.m_Awoken) Send(b, "OnDestroy");
					c.m_Destroyed = true;
				}
				Transform p = go.transform.m_Parent;
				if (p != null) p.m_Children.Remove(go.transform);
				go.transform.m_Parent = null;
				go.m_Destroyed = true;
				s_Objects.Remove(go);
			} else if (comp != null) {
				if (comp is Transform) { DestroyNow(comp.gameObject); return; }
				MonoBehaviour b = comp as MonoBehaviour;
				if (b != null && b.m_Awoken) Send(b, "OnDestroy");
				comp.m_Destroyed = true;
				comp.gameObject.m_Components.Remove(comp);
			} else o.m_Destroyed = true;
		}

		internal static void StartCoroutine(Coroutine c)
		{
			s_Coroutines.Add(c);
			Advance(c);
		}

		static bool Ready(object wait)
		{
			if (wait == null) return true;
			WWW www = wait as WWW;
			if (www != null) return www.isDone;
			Coroutine co = wait as Coroutine;
			if (co != null) return co.m_Done;
			// Any other yielded object lets the coroutine go on in the next frame, so a yield
			// instruction that in Unity waits for time to pass or for the frame's end gets no such
			// wait here.
			return true;
		}

		static void Advance(Coroutine c)
		{
			if (c.m_Done) return;
			if (c.m_Owner.m_Destroyed || c.m_Owner.gameObject.m_Destroyed) { c.m_Done = true; return; }
			if (!Ready(c.m_Wait)) return;
			bool more;
			try { more = c.m_Routine.MoveNext(); }
			catch (Exception e) { Fail(e); more = false; }
			if (!more) { c.m_Done = true; return; }
			object cur = c.m_Routine.Current;
			IEnumerator nested = cur as IEnumerator;
			c.m_Wait = nested != null ? c.m_Owner.StartCoroutine(nested) : cur;
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enabled && b.m_Awoken && !b.m_Destroyed) list.Add(b);
				}
			}
			return list;
		}

		static void Call(List<MonoBehaviour> list, string message)
		{
			foreach (MonoBehaviour b in list)
				if (!b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy && b.m_Started) Send(b, message);
		}

		// Runs one frame of dt seconds.
		public static void Frame(float dt)
		{
			Time.Advance(dt);
			List<MonoBehaviour> list = LiveBehaviours();
			foreach (MonoBehaviour b in list)
				if (!b.m_Started && !b.m_Destroyed) { b.m_Started = true; Send(b, "Start"); }
			Call(list, "Update");
			foreach (Coroutine c in new List<Coroutine>(s_Coroutines)) Advance(c);
			s_Coroutines.RemoveAll(x => x.m_Done);
			Call(list, "LateUpdate");
			// OnGUI is sent exactly once per frame, after LateUpdate, whereas Unity may call it
			// several times a frame, once per GUI event.
			Call(list, "OnGUI");
			EndFrame();
		}

		static void EndFrame()
		{
			while (s_DestroyQueue.Count > 0) {
				List<Object> q = new List<Object>(s_DestroyQueue);
				s_DestroyQueue.Clear();
				foreach (Object o in q) DestroyNow(o);
			}
			Input.EndFrame();
			if (s_PendingLevel != null) {
				string level = s_PendingLevel;
				s_PendingLevel = null;
				foreach (GameObject go in SceneObjects())
					if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy) DestroyNow(go);
				BuildLevel(level);
			}
		}

		// Builds a scene now (the first scene, or a pending LoadLevel at the end of a frame).
		public static void BuildLevel(string level)
		{
			LoadedLevel = level;
			Print("scene: " + level);
			if (SceneBuilder != null) SceneBuilder(level);
		}

		internal static void LoadLevel(string name) { s_PendingLevel = name; }

		// Sends OnApplicationPause to every live behaviour.
		public static void Pause(bool paused)
		{
			// Only the message is sent, and frames keep running while paused, whereas a paused
			// Unity app on a device stops its frames.
			foreach (MonoBehaviour b in LiveBehaviours()) Send(b, "OnApplicationPause", paused);
		}

		/// <summary>
		/// This marks the quit, sends OnApplicationQuit and saves PlayerPrefs, but ends nothing:
		/// the caller's loop has to stop on QuitRequested, where Unity closes the application.
		/// </summary>
		internal static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			foreach (MonoBehaviour b in LiveBehaviours()) Send(b, "OnApplicationQuit");
			PlayerPrefs.Save();
			Print("quit");
		}
	}
}
