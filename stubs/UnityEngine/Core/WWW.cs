// Stand-in for the Unity engine: UnityEngine.WWW and WWWForm, real HTTP through System.Net.Http.
// Every http(s) request goes to this machine: the host named by the UNITY_WEB_HOST environment variable
// (127.0.0.1 when unset), keeping the scheme, port, path and query of the URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// The constructor starts the request on a worker task, which fills the bytes or the error and
	/// then sets the done flag that the getters and keepWaiting read; nothing is readable before
	/// that.
	/// </summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
		volatile bool m_IsDone;
		byte[] m_Bytes;
		string m_Error;
		int m_CacheVersion = -1;
		Texture2D m_Texture;
		AssetBundle m_AssetBundle;

		public WWW(string url)
		{
			m_Url = url;
			Start(null);
		}

		public WWW(string url, WWWForm form)
		{
			m_Url = url;
			Start(form);
		}

		WWW(string url, int version)
		{
			m_Url = url;
			m_CacheVersion = version;
			Start(null);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			return new WWW(url, version);
		}

		internal static Uri Redirect(string url)
		{
			UriBuilder b = new UriBuilder(url);
			if (b.Scheme == Uri.UriSchemeHttp || b.Scheme == Uri.UriSchemeHttps)
			{
				string host = Environment.GetEnvironmentVariable("UNITY_WEB_HOST");
				b.Host = string.IsNullOrEmpty(host) ? "127.0.0.1" : host;
			}
			return b.Uri;
		}

		void Start(WWWForm form)
		{
			Task.Run(async () =>
			{
				try
				{
					Uri uri = Redirect(m_Url);
					if (uri.IsFile)
					{
						m_Bytes = File.ReadAllBytes(uri.LocalPath);
						return;
					}
					HttpResponseMessage response;
					if (form != null)
						response = await s_Client.PostAsync(uri, new FormUrlEncodedContent(form.m_Fields), m_Cancel.Token);
					else
						response = await s_Client.GetAsync(uri, m_Cancel.Token);
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode)
						m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					else if (m_CacheVersion >= 0)
						Caching.MarkCached(m_Url, m_CacheVersion, m_Bytes.Length);
				}
				catch (Exception e)
				{
					m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				finally
				{
					m_IsDone = true;
				}
			});
		}

		public string url
		{
			get { return m_Url; }
		}

		public bool isDone
		{
			get { return m_IsDone; }
		}

		public float progress
		{
			// Jumps from 0 to 1 at completion, unlike Unity, which reports progress during the
			// download.
			get { return m_IsDone ? 1f : 0f; }
		}

		public string error
		{
			get { return m_IsDone ? m_Error : null; }
		}

		public byte[] bytes
		{
			get { return m_IsDone && m_Bytes != null ? m_Bytes : new byte[0]; }
		}

		public string text
		{
			get
			{
				byte[] data = bytes;
				if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
					return Encoding.UTF8.GetString(data, 3, data.Length - 3);
				return Encoding.UTF8.GetString(data);
			}
		}

		public Texture2D texture
		{
			get
			{
				if (m_Texture == null)
				{
					m_Texture = new Texture2D(2, 2);
					m_Texture.LoadImage(bytes);
				}
				return m_Texture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null && m_IsDone && m_Error == null && m_Bytes != null)
					m_AssetBundle = new AssetBundle();
				return m_AssetBundle;
			}
		}

		public override bool keepWaiting
		{
			get { return !m_IsDone; }
		}

		public void Dispose()
		{
			m_Cancel.Cancel();
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value)
		{
			m_Fields.Add(new KeyValuePair<string, string>(fieldName, value));
		}
	}
}
