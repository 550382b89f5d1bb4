// Stand-in of the Unity engine: WWW over real HTTP (hosts ending in ".example" go to GAME_SERVER) and WWWForm.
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
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}

		public void AddField(string fieldName, int i)
		{
			AddField(fieldName, i.ToString());
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		internal readonly Task task = Task.CompletedTask;
		volatile bool done;
		string mError;
		byte[] mBytes = new byte[0];

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			this.url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
			{
				End(null, "malformed URL");
				return;
			}
			if (uri.IsFile)
			{
				try
				{
					End(File.ReadAllBytes(uri.LocalPath), null);
				}
				catch (Exception e)
				{
					End(null, e.Message);
				}
				return;
			}
			if (uri.Host.EndsWith(".example"))
			{
				var server = Environment.GetEnvironmentVariable("GAME_SERVER");
				if (string.IsNullOrEmpty(server))
				{
					End(null, "Could not resolve host: " + uri.Host);
					return;
				}
				url = server.TrimEnd('/') + uri.PathAndQuery;
			}
			task = Task.Run(() => Fetch(url, form));
		}

		async Task Fetch(string url, WWWForm form)
		{
			byte[] bytes = null;
			string error = null;
			try
			{
				var response = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
				bytes = await response.Content.ReadAsByteArrayAsync();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			End(bytes, error);
		}

		void End(byte[] bytes, string error)
		{
			mBytes = bytes ?? new byte[0];
			mError = error;
			done = true;
		}

		public string url { get; private set; }
		public bool isDone { get { return done; } }
		/// <summary>
		/// Progress is only 0 or 1 in this stub, unlike Unity, which also reports the fraction
		/// downloaded while a request runs.
		/// </summary>
		public float progress { get { return done ? 1 : 0; } }
		public string error { get { return done ? mError : null; } }
		public byte[] bytes { get { return done ? mBytes : new byte[0]; } }

		public string text
		{
			get
			{
				var b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		public Texture2D texture
		{
			get
			{
				// Only a PNG header's size is read and no pixels are decoded in this stub, unlike
				// Unity, which decodes PNG and JPG data into the texture.
				var t = new Texture2D(8, 8);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			tex.LoadImage(bytes);
		}

		public void Dispose()
		{
		}
	}
}
