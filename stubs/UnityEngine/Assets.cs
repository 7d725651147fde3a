// Stand-in of Unity's assets: Resources (from a folder), textures, text, shaders, materials, meshes, clips.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;
		public TextAsset(string text) { m_Bytes = Encoding.UTF8.GetBytes(text); }
		public TextAsset(byte[] bytes) { m_Bytes = bytes; }
		public string text { get { return Encoding.UTF8.GetString(m_Bytes); } }
		public byte[] bytes { get { return m_Bytes; } }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	// Keeps the PNG bytes it was made from; width and height come from the PNG header.
	public class Texture2D : Texture
	{
		byte[] m_Png;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data)
		{
			// Only PNG data is accepted, checked by its signature letters, and no pixels are
			// decoded; Unity's LoadImage also takes JPG data and fills the texture's pixels.
			if (data == null || data.Length < 24 || data[1] != 'P' || data[2] != 'N' || data[3] != 'G') return false;
			m_Png = data;
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
		/// <summary>
		/// Gives back the PNG bytes last loaded, or else a transparent image of the current size,
		/// whereas Unity encodes the texture's present pixels.
		/// </summary>
		public byte[] EncodeToPNG() { return m_Png ?? BlankPng(width, height); }

		// A fully transparent RGBA image of the given size.
		public static byte[] BlankPng(int w, int h)
		{
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Fastest, true))
				for (int y = 0; y < h; y++) { z.WriteByte(0); z.Write(new byte[w * 4], 0, w * 4); }
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
			byte[] ihdr = new byte[13];
			Put(ihdr, 0, (uint)w); Put(ihdr, 4, (uint)h);
			ihdr[8] = 8; ihdr[9] = 6;
			Chunk(png, "IHDR", ihdr);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}
		static void Put(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }
		static void Chunk(Stream s, string type, byte[] data)
		{
			byte[] head = new byte[8];
			Put(head, 0, (uint)data.Length);
			Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = 0xffffffff;
			for (int i = 4; i < 8 + data.Length; i++) {
				crc ^= i < 8 ? head[i] : data[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xedb88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] c = new byte[4];
			Put(c, 0, ~crc);
			s.Write(c, 0, 4);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; internal set; }
	}

	public class Shader : Object
	{
		static Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			Shader s;
			// Any name yields a shader, made and kept on its first request, whereas Unity's
			// Shader.Find gives null for a shader it does not have.
			if (!s_Shaders.TryGetValue(name, out s)) { s = new Shader(); s.name = name; s_Shaders[name] = s; }
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
	}

	public class Font : Object
	{
		public Material material;
	}

	public class AudioClip : Object { }

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = (Vector3[])value.Clone(); } }
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount { get { return m_Vertices.Length; } }
		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
			foreach (Vector3 v in m_Vertices) {
				lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
				hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
			}
			bounds = new Bounds((lo + hi) * 0.5f, hi - lo);
		}
		// Nothing is lit: no normals are kept.
		public void RecalculateNormals() { }
		public void Clear() { m_Vertices = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		internal override Object CloneAsset()
		{
			Mesh m = (Mesh)MemberwiseClone();
			m.uv = (Vector2[])uv.Clone(); m.colors = (Color[])colors.Clone(); m.triangles = (int[])triangles.Clone();
			return m;
		}
	}

	// Loads from the Resources folder: text files become TextAsset, .png Texture2D or Sprite, .prefab a
	// template GameObject (one line per object: "path: Component Component ..."), .shader a Shader,
	// sound files AudioClip. Paths are matched without case, as Unity does; a missing path gives null.
	public static class Resources
	{
		public static string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, List<string>> s_Index;
		static Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		internal static void Reset() { s_Index = null; s_Loaded.Clear(); }

		static List<string> Files(string path)
		{
			if (s_Index == null) {
				s_Index = new Dictionary<string, List<string>>();
				if (Directory.Exists(folder))
					foreach (string f in Directory.GetFiles(folder, "*", SearchOption.AllDirectories)) {
						string rel = Path.GetRelativePath(folder, f).Replace('\\', '/');
						string dir = Path.GetDirectoryName(rel).Replace('\\', '/');
						string key = ((dir.Length > 0 ? dir + "/" : "") + Path.GetFileNameWithoutExtension(rel)).ToLowerInvariant();
						List<string> l;
						if (!s_Index.TryGetValue(key, out l)) s_Index[key] = l = new List<string>();
						l.Add(f);
					}
			}
			List<string> found;
			return s_Index.TryGetValue(path.ToLowerInvariant(), out found) ? found : new List<string>();
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			foreach (string file in Files(path)) {
				Object o = LoadFile(file, type);
				if (o != null && type.IsInstanceOfType(o)) return o;
			}
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object
		{
			List<T> list = new List<T>();
			T one = (T)Load(path, typeof(T));
			if (one != null) list.Add(one);
			return list.ToArray();
		}
		/// <summary>
		/// Nothing is released here: loaded assets stay cached in s_Loaded until Reset, unlike
		/// Unity, which frees assets no longer referenced.
		/// </summary>
		public static void UnloadUnusedAssets() { }

		static Object LoadFile(string file, Type type)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			bool sprite = type == typeof(Sprite);
			string key = file + (sprite ? "#sprite" : "");
			Object o;
			if (s_Loaded.TryGetValue(key, out o)) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			if (ext == ".png") {
				Texture2D tex = new Texture2D(0, 0);
				tex.LoadImage(File.ReadAllBytes(file));
				tex.name = name;
				o = sprite ? new Sprite { texture = tex } : (Object)tex;
			} else if (ext == ".prefab") {
				o = ReadPrefab(File.ReadAllLines(file));
			} else if (ext == ".shader") {
				o = Shader.Find(name);
			} else if (ext == ".wav" || ext == ".ogg" || ext == ".mp3") {
				o = new AudioClip();
			} else {
				o = new TextAsset(File.ReadAllBytes(file));
			}
			o.name = name;
			s_Loaded[key] = o;
			return o;
		}

		static GameObject ReadPrefab(string[] lines)
		{
			Engine.s_BuildingAsset = true;
			try {
				GameObject root = null;
				Dictionary<string, GameObject> byPath = new Dictionary<string, GameObject>();
				foreach (string raw in lines) {
					string line = raw.Trim();
					if (line.Length == 0 || line.StartsWith("#")) continue;
					int colon = line.IndexOf(':');
					string path = (colon < 0 ? line : line.Substring(0, colon)).Trim();
					int slash = path.LastIndexOf('/');
					GameObject go = new GameObject(path.Substring(slash + 1));
					if (slash >= 0) go.transform.SetParent(byPath[path.Substring(0, slash)].transform, false);
					else root = go;
					byPath[path] = go;
					if (colon < 0) continue;
					foreach (string comp in line.Substring(colon + 1).Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
						go.AddComponent(ComponentType(comp));
				}
				return root;
			} finally { Engine.s_BuildingAsset = false; }
		}

		static Type ComponentType(string name)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("prefab component not found: " + name);
		}
	}

	// An asset bundle is a zip archive whose entry names are the asset names.
	public class AssetBundle : Object
	{
		Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);

		public static AssetBundle LoadFromMemory(byte[] data)
		{
			try {
				AssetBundle b = new AssetBundle();
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry e in zip.Entries) {
						if (e.FullName.EndsWith("/")) continue;
						MemoryStream ms = new MemoryStream();
						using (Stream s = e.Open()) s.CopyTo(ms);
						b.m_Entries[e.FullName] = ms.ToArray();
					}
				return b;
			} catch (InvalidDataException) { return null; }
		}
		public bool Contains(string name) { return m_Entries.ContainsKey(name); }
		public Object LoadAsset(string name)
		{
			byte[] data;
			if (!m_Entries.TryGetValue(name, out data)) return null;
			Object o;
			if (name.EndsWith(".png", StringComparison.OrdinalIgnoreCase)) {
				Texture2D t = new Texture2D(0, 0);
				t.LoadImage(data);
				o = t;
			} else o = new TextAsset(data);
			o.name = Path.GetFileNameWithoutExtension(name);
			return o;
		}
		/// <summary>
		/// The flag is ignored, so objects already loaded from the bundle stay usable either way,
		/// whereas Unity destroys them when the flag is true.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_Entries.Clear(); }
	}
}
