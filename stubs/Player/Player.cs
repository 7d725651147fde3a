// Stand-in of the Unity player: builds each scene's Main Camera (table below), runs frames, acts on typed commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

public class GamePlayer
{
	// The components of each scene's Main Camera, in the order they wake and start.
	public static readonly Dictionary<string, string[]> Scenes = new Dictionary<string, string[]> {
		{ "Scene_titleS", new[] { "Camera", "Scene_mode_base", "MotionTimer", "Scene_title", "InfoDataLoder", "AssetBundleManager", "Scene_title_MouseClick" } },
		{ "Scene_mode00S", new[] { "Camera", "Scene_mode_base", "MotionTimer", "Scene_mode00_MouseClick", "Scene_mode00", "seqToTutorial", "GoGauge" } },
		{ "Scene_mode01S", new[] { "Camera", "Scene_mode_base", "MotionTimer", "Scene_mode01_MouseClick", "Scene_mode01", "seqToTutorial", "WallImageToDevice" } },
		{ "Scene_mode02S", new[] { "Camera", "Scene_mode_base", "MotionTimer", "Scene_mode02_MouseClick", "Scene_mode02", "seqToTutorial" } },
		{ "Scene_mode03S", new[] { "Camera", "Scene_mode_base", "MotionTimer", "Scene_mode03_MouseClick", "Scene_mode03", "seqToTutorial", "BgsSaveController", "BgsLoadController" } },
	};
	public const float FrameTime = 1f / 60f;
	public static readonly Vector3 CameraPosition = new Vector3(0, 0, -1000);

	public bool Failed { get; private set; }
	public bool RealTime = true;

	public GamePlayer(string dataFolder, string resourcesFolder = null, int width = 640, int height = 1136, string lang = "ja", bool debugBuild = false)
	{
		Engine.Reset();
		if (resourcesFolder != null) Resources.folder = resourcesFolder;
		Application.persistentDataPath = Path.Combine(dataFolder, "persistent");
		Application.temporaryCachePath = Path.Combine(dataFolder, "cache");
		Directory.CreateDirectory(Application.persistentDataPath);
		Directory.CreateDirectory(Application.temporaryCachePath);
		Screen.width = width;
		Screen.height = height;
		Application.systemLanguage = lang == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;
		UnityEngine.Debug.isDebugBuild = debugBuild;
		Engine.SceneBuilder = BuildScene;
	}

	static Type FindType(string name)
	{
		System.Reflection.Assembly.Load("Game");
		foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			foreach (Type t in a.GetTypes())
				if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
		return null;
	}

	void BuildScene(string scene)
	{
		string[] names;
		if (!Scenes.TryGetValue(scene, out names)) { Engine.Print("error: no scene " + scene); Failed = true; return; }
		List<Type> types = new List<Type>();
		List<string> missing = new List<string>();
		foreach (string n in names) {
			Type t = n == "Camera" ? typeof(Camera) : FindType(n);
			if (t == null) missing.Add(n); else types.Add(t);
		}
		if (missing.Count > 0) {
			Engine.Print("error: " + scene + " needs components that are not in the build: " + string.Join(", ", missing));
			Failed = true;
			return;
		}
		if (scene == "Scene_mode02S") new GameObject("textGui").AddComponent<TextMesh>();
		GameObject cam = new GameObject("Main Camera");
		cam.transform.position = CameraPosition;
		cam.SetActive(false);
		foreach (Type t in types) cam.AddComponent(t);
		cam.SetActive(true);
	}

	public void Start() { Engine.BuildLevel("Scene_titleS"); }

	// Runs one frame, then sleeps to keep 60 frames a second when RealTime is on.
	public void Frame()
	{
		DateTime begin = DateTime.Now;
		// Time moves on by exactly FrameTime in every frame, however long the frame really took,
		// unlike a Unity build, where deltaTime follows the clock. With RealTime off, frames run
		// back to back as fast as they can.
		Engine.Frame(FrameTime);
		if (RealTime) {
			double left = FrameTime * 1000.0 - (DateTime.Now - begin).TotalMilliseconds;
			if (left > 0) Thread.Sleep(TimeSpan.FromMilliseconds(left));
		}
	}

	public bool Running { get { return !Failed && !Engine.QuitRequested; } }

	public void Wait(float seconds)
	{
		int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		for (int i = 0; i < frames && Running; i++) Frame();
	}

	// The screen point of the centre of the named object's collider, or null when none can be touched.
	public Vector3? ScreenPointOf(string name)
	{
		Camera cam = Camera.main;
		if (cam == null) return null;
		foreach (GameObject go in Engine.SceneObjects()) {
			if (go.name != name || !go.activeInHierarchy) continue;
			BoxCollider col = go.GetComponent<BoxCollider>();
			if (col == null || !col.enabled) continue;
			return cam.WorldToScreenPoint(go.transform.TransformPoint(col.center));
		}
		return null;
	}

	void Touch(Vector3 p, bool pressed)
	{
		Input.mousePosition = new Vector3(p.x, p.y, 0);
		Input.SetMouseButton(pressed);
		Frame();
	}

	public bool Tap(string name)
	{
		Vector3? p = ScreenPointOf(name);
		if (p == null) { Engine.Print("cannot tap " + name + ": nothing by that name can be touched"); return false; }
		TapAt(p.Value.x, p.Value.y);
		return true;
	}

	public void TapAt(float x, float y)
	{
		Vector3 p = new Vector3(x, y, 0);
		Touch(p, true);
		Touch(p, false);
	}

	public bool Drag(params string[] names)
	{
		List<Vector3> points = new List<Vector3>();
		foreach (string n in names) {
			Vector3? p = ScreenPointOf(n);
			if (p == null) { Engine.Print("cannot drag over " + n + ": nothing by that name can be touched"); return false; }
			points.Add(p.Value);
		}
		Touch(points[0], true);
		for (int i = 1; i < points.Count; i++)
			for (int k = 1; k <= 4; k++) Touch(points[i - 1] + (points[i] - points[i - 1]) * (k / 4f), true);
		Touch(points[points.Count - 1], false);
		return true;
	}

	public void Key(string key)
	{
		Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key));
		Frame();
	}

	// The device face-up then face-down.
	public void Tilt()
	{
		Input.acceleration = new Vector3(0, 0, -1);
		Wait(0.1f);
		Input.acceleration = new Vector3(0, 0, 1);
		Wait(0.1f);
		Input.acceleration = new Vector3(0, 0, -1);
		Frame();
	}

	public bool Type(string name, string text)
	{
		GameObject go = GameObject.Find(name);
		UnityEngine.UI.InputField field = go != null ? go.GetComponent<UnityEngine.UI.InputField>() : null;
		if (field == null) { Engine.Print("cannot type into " + name + ": no input field by that name"); return false; }
		field.text = text;
		return true;
	}

	// Visible and touchable objects with positions, then every text on screen.
	public List<string> Dump()
	{
		List<string> lines = new List<string>();
		foreach (GameObject go in Engine.SceneObjects()) {
			if (!go.activeInHierarchy) continue;
			Renderer r = go.GetComponent<Renderer>();
			BoxCollider col = go.GetComponent<BoxCollider>();
			bool touch = col != null && col.enabled;
			if ((r != null && r.enabled) || touch) lines.Add("object " + go.name + " " + go.transform.position + (touch ? " touch" : ""));
		}
		foreach (GameObject go in Engine.SceneObjects()) {
			if (!go.activeInHierarchy) continue;
			TextMesh tm = go.GetComponent<TextMesh>();
			UnityEngine.UI.Text tx = go.GetComponent<UnityEngine.UI.Text>();
			string s = tm != null ? tm.text : (tx != null ? tx.text : null);
			if (!string.IsNullOrEmpty(s)) lines.Add("text " + go.name + ": " + s.Replace("\n", "\\n"));
		}
		return lines;
	}

	// Carries out one typed command; false when the player should stop.
	public bool Execute(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return Running;
		switch (w[0]) {
		case "wait": Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
		case "tap":
			float x, y;
			if (w.Length == 3 && float.TryParse(w[1], out x) && float.TryParse(w[2], out y)) TapAt(x, y);
			else Tap(string.Join(" ", w, 1, w.Length - 1));
			break;
		case "drag": Drag(Rest(w, 1).Split(' ')); break;
		case "key": Key(w[1]); break;
		case "tilt": Tilt(); break;
		case "type": Type(w[1], w.Length > 2 ? Rest(w, 2) : ""); break;
		case "pause": Engine.Pause(true); Frame(); break;
		case "resume": Engine.Pause(false); Frame(); break;
		case "dump": foreach (string l in Dump()) Engine.Print(l); break;
		case "quit": Application.Quit(); break;
		default: Engine.Print("unknown command: " + w[0]); break;
		}
		return Running;
	}
	static string Rest(string[] w, int from) { return string.Join(" ", w, from, w.Length - from); }

	public static int Main(string[] args)
	{
		string data = Path.Combine(Environment.CurrentDirectory, "playerdata"), resources = null, lang = "ja", script = null;
		int width = 640, height = 1136;
		bool debug = false;
		UnityEngine.Debug.logEnabled = false;
		for (int i = 0; i < args.Length; i++) {
			switch (args[i]) {
			case "--data": data = args[++i]; break;
			case "--resources": resources = args[++i]; break;
			case "--lang": lang = args[++i]; break;
			case "--debug": debug = true; break;
			case "--log": UnityEngine.Debug.logEnabled = true; break;
			case "--silent": AdMobActivity.silentSwitch = 1; break;
			case "--screen":
				string[] wh = args[++i].Split('x');
				width = int.Parse(wh[0]);
				height = int.Parse(wh[1]);
				break;
			default: script = args[i]; break;
			}
		}
		GamePlayer player = new GamePlayer(data, resources, width, height, lang, debug);
		player.Start();
		TextReader input = script != null ? new StreamReader(script) : Console.In;
		string line;
		while (player.Running && (line = input.ReadLine()) != null) player.Execute(line);
		if (player.Running && script == null) Application.Quit();
		return player.Failed ? 1 : 0;
	}
}
