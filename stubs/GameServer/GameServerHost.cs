// Stand-in of the game's server: serves bundles, the info record and wallpapers, hands out user ids, keeps backups.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class GameServerHost
{
	// Files served by GET: the folder "files" beside this assembly.
	static readonly string s_Files = Path.Combine(AppContext.BaseDirectory, "files");

	// dotnet run --project stubs/GameServer -- --port 8780 --store DIR
	public static void Main(string[] args)
	{
		string port = "8780", store = "serverstore";
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--port") port = args[i + 1];
			else if (args[i] == "--store") store = args[i + 1];
		}
		Start("http://127.0.0.1:" + port + "/", store);
		Console.WriteLine("game server on port " + port + ", store " + store + "; Ctrl+C stops it");
		Thread.Sleep(Timeout.Infinite);
	}

	// Starts listening on urlPrefix (e.g. "http://127.0.0.1:8780/"); disposing the result stops it.
	public static IDisposable Start(string urlPrefix, string storeFolder)
	{
		Directory.CreateDirectory(storeFolder);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(urlPrefix);
		listener.Start();
		Task.Run(async () => {
			// One request at a time, so the store needs no locking.
			while (listener.IsListening) {
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync(); } catch (Exception) { return; }
				try { Handle(ctx, urlPrefix, storeFolder); } catch (Exception e) { Reply(ctx, 500, e.Message); }
			}
		});
		return listener;
	}

	static void Handle(HttpListenerContext ctx, string urlPrefix, string store)
	{
		string path = ctx.Request.Url.AbsolutePath.TrimStart('/');
		if (ctx.Request.HttpMethod == "POST") {
			Dictionary<string, string> form = ReadForm(ctx.Request);
			if (path == "user/new") Reply(ctx, 200, NewUser(store));
			else if (path == "backup/save") Reply(ctx, 200, SaveBackup(store, form));
			else if (path == "backup/load") Reply(ctx, 200, LoadBackup(store, form));
			else Reply(ctx, 404, "not found");
			return;
		}
		string file = Path.Combine(s_Files, path);
		if (path.Contains("..") || !File.Exists(file)) { Reply(ctx, 404, "not found"); return; }
		byte[] body = File.ReadAllBytes(file);
		// The info record names its page relative to this server.
		if (path == "info.json") body = Encoding.UTF8.GetBytes(Encoding.UTF8.GetString(body).Replace("{base}", urlPrefix));
		Reply(ctx, 200, body);
	}

	static Dictionary<string, string> ReadForm(HttpListenerRequest request)
	{
		Dictionary<string, string> form = new Dictionary<string, string>();
		string text;
		using (StreamReader r = new StreamReader(request.InputStream, Encoding.UTF8)) text = r.ReadToEnd();
		foreach (string pair in text.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			string[] kv = pair.Split('=', 2);
			form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
		}
		return form;
	}

	static string NewUser(string store)
	{
		string uid = Guid.NewGuid().ToString("N");
		File.AppendAllText(Path.Combine(store, "users.txt"), uid + "\n");
		return uid;
	}

	// saves.txt: one line per save "uid<TAB>utc ticks<TAB>id<TAB>password"; the bytes sit in <id>.dat.
	static List<string[]> ReadSaves(string store)
	{
		List<string[]> saves = new List<string[]>();
		string index = Path.Combine(store, "saves.txt");
		if (File.Exists(index))
			foreach (string line in File.ReadAllLines(index)) saves.Add(line.Split('\t'));
		return saves;
	}

	static string SaveBackup(string store, Dictionary<string, string> form)
	{
		string uid = form.GetValueOrDefault("uid", "");
		byte[] data = Convert.FromBase64String(form.GetValueOrDefault("data", ""));
		List<string[]> saves = ReadSaves(store);
		foreach (string[] s in saves)
			if (s[0] == uid && DateTime.UtcNow - new DateTime(long.Parse(s[1]), DateTimeKind.Utc) < TimeSpan.FromHours(1))
				return "ERROR_UNDER_HOUR";
		string id;
		do id = Random("0123456789", 9); while (saves.Exists(s => s[2] == id));
		string pass = Random("abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789", 12);
		File.WriteAllBytes(Path.Combine(store, id + ".dat"), data);
		File.AppendAllText(Path.Combine(store, "saves.txt"), uid + "\t" + DateTime.UtcNow.Ticks + "\t" + id + "\t" + pass + "\n");
		return "OK " + id.Substring(0, 3) + " " + id.Substring(3, 3) + " " + id.Substring(6) + " "
			+ pass.Substring(0, 4) + " " + pass.Substring(4, 4) + " " + pass.Substring(8);
	}

	static string LoadBackup(string store, Dictionary<string, string> form)
	{
		string id = form.GetValueOrDefault("id1", "") + form.GetValueOrDefault("id2", "") + form.GetValueOrDefault("id3", "");
		string pass = form.GetValueOrDefault("pass1", "") + form.GetValueOrDefault("pass2", "") + form.GetValueOrDefault("pass3", "");
		foreach (string[] s in ReadSaves(store))
			if (s[2] == id && s[3] == pass)
				return "OK " + Convert.ToBase64String(File.ReadAllBytes(Path.Combine(store, id + ".dat")));
		return "ERROR_INPUT";
	}

	static string Random(string chars, int length)
	{
		char[] c = new char[length];
		for (int i = 0; i < length; i++) c[i] = chars[RandomNumberGenerator.GetInt32(chars.Length)];
		return new string(c);
	}

	static void Reply(HttpListenerContext ctx, int status, string text) { Reply(ctx, status, Encoding.UTF8.GetBytes(text)); }

	static void Reply(HttpListenerContext ctx, int status, byte[] body)
	{
		ctx.Response.StatusCode = status;
		ctx.Response.OutputStream.Write(body, 0, body.Length);
		ctx.Response.Close();
	}
}
