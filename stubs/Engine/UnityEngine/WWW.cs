// Stand-in for the engine's web request (UnityEngine.WWW): real HTTP (to the loopback stand-ins) and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_client = new HttpClient();

		readonly string m_url;
		readonly int m_version = -1;
		volatile bool m_done;
		byte[] m_bytes = new byte[0];
		string m_error;
		Texture2D m_texture;
		AssetBundle m_assetBundle;

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_url = url;
			Task.Run(() => Fetch(postData, headers));
		}

		WWW(string url, int version)
		{
			m_url = url;
			m_version = version;
			// A cached version counts as done at once with no bytes read, where Unity's WWW would
			// load the cached data.
			if (Caching.IsVersionCached(url, version))
				m_done = true;
			else
				Task.Run(() => Fetch(null, null));
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				Uri uri = new Uri(m_url);
				if (uri.IsFile)
				{
					m_bytes = File.ReadAllBytes(uri.LocalPath);
				}
				else
				{
					HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
					string contentType = "application/x-www-form-urlencoded";
					if (postData != null)
						request.Content = new ByteArrayContent(postData);
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> header in headers)
						{
							if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
								contentType = header.Value;
							else if (!request.Headers.TryAddWithoutValidation(header.Key, header.Value) && request.Content != null)
								request.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
						}
					}
					if (request.Content != null)
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					using (HttpResponseMessage response = await s_client.SendAsync(request))
					{
						m_bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
							m_error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				if (m_error == null && m_version >= 0)
					Caching.Add(m_url, m_version);
			}
			catch (Exception e)
			{
				m_error = e.Message;
			}
			finally
			{
				m_done = true;
			}
		}

		public override bool keepWaiting { get { return !m_done; } }

		public string url { get { return m_url; } }
		public bool isDone { get { return m_done; } }
		/// <summary>
		/// Progress jumps from 0 straight to 1 on completion, unlike Unity, whose WWW reports
		/// partial download progress.
		/// </summary>
		public float progress { get { return m_done ? 1f : 0f; } }
		public string error { get { return m_done ? m_error : null; } }
		public byte[] bytes { get { return m_done ? m_bytes : new byte[0]; } }

		public string text
		{
			get
			{
				byte[] data = bytes;
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

		// 그림은 풀지 않는다: PNG 머리의 크기만 읽는다 (no decoding: the size from a PNG header, else the engine's 8x8)
		public Texture2D texture
		{
			get
			{
				if (m_texture == null)
				{
					byte[] data = bytes;
					bool png = data.Length >= 24 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G';
					m_texture = png
						? new Texture2D(ReadInt(data, 16), ReadInt(data, 20))
						: new Texture2D(8, 8);
				}
				return m_texture;
			}
		}

		static int ReadInt(byte[] data, int offset)
		{
			return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
		}

		public AssetBundle assetBundle
		{
			get
			{
				if (m_assetBundle == null && m_done && m_error == null)
				{
					m_assetBundle = new AssetBundle { name = m_url.Substring(m_url.LastIndexOf('/') + 1) };
					// The bundle is built by EngineHost from the URL's last path segment, not read
					// from the downloaded bytes as in Unity.
					EngineHost.BuildAsset(m_assetBundle.name, m_assetBundle);
				}
				return m_assetBundle;
			}
		}

		/// <summary>
		/// Dispose does nothing here; in Unity it aborts the request and frees its data.
		/// </summary>
		public void Dispose() { }
	}
}
