// Stand-in of Unity's built-in components: renderers, meshes, text, canvas, camera, audio, colliders, raycasts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
		/// <summary>
		/// This is the same mesh as sharedMesh, whereas Unity's mesh getter makes a private copy on
		/// first use.
		/// </summary>
		public Mesh mesh { get { return m_Mesh; } set { m_Mesh = value; } }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material m_Shared;
		Material m_Instance;
		public Material sharedMaterial { get { return m_Instance ?? m_Shared; } set { m_Shared = value; m_Instance = null; } }
		// An instance per renderer, made from the shared material on first use.
		public Material material
		{
			get { if (m_Instance == null && m_Shared != null) m_Instance = new Material(m_Shared); return m_Instance; }
			set { m_Shared = value; m_Instance = value; }
		}
		internal override void OnCloned(Component original) { m_Shared = ((Renderer)original).sharedMaterial; m_Instance = null; }
	}

	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }
	public enum TextAlignment { Center }

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public TextAnchor anchor;
		public TextAlignment alignment;
		public int fontSize;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public Color color = Color.white;
	}

	public enum RenderMode { WorldSpace }

	public class Canvas : Behaviour
	{
		public RenderMode renderMode;
		public Camera worldCamera;
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}

	public class Camera : Behaviour
	{
		public bool orthographic = true;
		public float orthographicSize = 5f;
		float m_Aspect = -1f;
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; } set { m_Aspect = value; } }

		// The camera of the active object named "Main Camera".
		public static Camera main
		{
			get
			{
				// The camera is found by the object's name, whereas Unity finds an enabled camera
				// tagged MainCamera.
				GameObject go = GameObject.Find("Main Camera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			// The projection is always orthographic, whatever orthographic holds; Unity projects
			// in perspective when it is false.
			float h = orthographicSize, w = orthographicSize * aspect;
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.TransformPoint(new Vector3(local.x / transform.lossyScale.x, local.y / transform.lossyScale.y, local.z / transform.lossyScale.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = transform.rotation.inverse * (p - transform.position);
			float h = orthographicSize, w = orthographicSize * aspect;
			return new Vector3((local.x / w + 1f) / 2f * Screen.width, (local.y / h + 1f) / 2f * Screen.height, local.z);
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), transform.forward);
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// No sound is played, and isPlaying stays true until Stop, since nothing marks the clip's
		/// end.
		/// </summary>
		public void Play() { isPlaying = true; Engine.Print("sound: " + (clip != null ? clip.name : "(none)")); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { Engine.Print("sound: " + (c != null ? c.name : "(none)")); }
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// Distance along the ray to this collider, or -1 when the ray misses it.
		internal virtual float Intersect(Ray ray) { return -1f; }
	}

	// Added with no size it fits its object's mesh bounds, as in Unity.
	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void OnAdded()
		{
			MeshFilter mf = gameObject.GetComponent<MeshFilter>();
			if (mf != null && mf.sharedMesh != null) {
				mf.sharedMesh.RecalculateBounds();
				center = mf.sharedMesh.bounds.center;
				size = mf.sharedMesh.bounds.size;
			}
		}

		internal override float Intersect(Ray ray)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformVector(ray.direction);
			Vector3 e = size * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, es = { Math.Abs(e.x), Math.Abs(e.y), Math.Abs(e.z) };
			for (int i = 0; i < 3; i++) {
				if (Math.Abs(ds[i]) < 1e-9f) {
					if (os[i] < -es[i] - 1e-4f || os[i] > es[i] + 1e-4f) return -1f;
					continue;
				}
				float t1 = (-es[i] - os[i]) / ds[i], t2 = (es[i] - os[i]) / ds[i];
				tmin = Math.Max(tmin, Math.Min(t1, t2));
				tmax = Math.Min(tmax, Math.Max(t1, t2));
			}
			if (tmax < tmin - 1e-4f || tmax < 0f) return -1f;
			// A ray that starts inside the box hits it at distance 0, whereas Unity's
			// Physics.Raycast does not report colliders that contain the ray's origin.
			return Math.Max(tmin, 0f);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		// The nearest active collider within the distance.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (GameObject go in Engine.SceneObjects()) {
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.m_Components) {
					Collider col = c as Collider;
					if (col == null || !col.enabled || col.m_Destroyed) continue;
					float t = col.Intersect(ray);
					if (t >= 0f && t <= distance && t < best) { best = t; hit.collider = col; }
				}
			}
			return hit.collider != null;
		}
	}
}
