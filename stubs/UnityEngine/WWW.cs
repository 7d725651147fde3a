// Stand-in of Unity's WWW: loads file:// and http:// addresses in the background (GET, or POST of a form).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		internal HttpContent Content() { return new FormUrlEncodedContent(m_Fields); }
		public byte[] data { get { return Content().ReadAsByteArrayAsync().Result; } }
	}

	public class WWW : IDisposable
	{
		/// <summary>
		/// Requests give up after 10 seconds in this stub; Unity's WWW sets no such timeout.
		/// </summary>
		static readonly HttpClient s_Http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task m_Task;
		byte[] m_Bytes;
		string m_Error;
		float m_Progress;
		public string url { get; private set; }

		public WWW(string url) : this(url, (HttpContent)null) { }
		public WWW(string url, WWWForm form) : this(url, form.Content()) { }

		WWW(string url, HttpContent post)
		{
			this.url = url;
			m_Task = Task.Run(async () => {
				try {
					if (url.StartsWith("file://")) {
						m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
					} else {
						HttpResponseMessage r = post == null ? await s_Http.GetAsync(url) : await s_Http.PostAsync(url, post);
						byte[] body = await r.Content.ReadAsByteArrayAsync();
						if (r.IsSuccessStatusCode) m_Bytes = body;
						else m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
					}
				} catch (Exception e) {
					m_Error = e.Message;
				}
				m_Progress = 1f;
			});
		}

		public bool isDone { get { return m_Task.IsCompleted; } }
		/// <summary>
		/// Progress stays 0 here until the load ends and then jumps to 1, while Unity's WWW reports
		/// partial progress during a download.
		/// </summary>
		public float progress { get { return m_Progress; } }
		public string error { get { return isDone ? m_Error : null; } }
		public byte[] bytes { get { return isDone && m_Bytes != null ? m_Bytes : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get
			{
				Texture2D t = new Texture2D(8, 8);
				t.LoadImage(bytes);
				return t;
			}
		}
		public AssetBundle assetBundle { get { return isDone && m_Bytes != null ? AssetBundle.LoadFromMemory(m_Bytes) : null; } }
		public void Dispose() { m_Bytes = null; }
	}
}
