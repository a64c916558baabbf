// Stand-in for the Unity engine's WWW: file:// reads the file, http:// fetches from this machine's
// loopback addresses only (there is no other network here). Frames run as fast as they can, so the
// fetch is waited for when it starts: a run gives the same frames whatever the machine's speed.
using System;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		readonly Task<string> m_task;
		public string url { get; private set; }
		public WWW(string url)
		{
			this.url = url;
			m_task = Task.Run(() => Fetch(url));
			((IAsyncResult)m_task).AsyncWaitHandle.WaitOne();
		}
		static async Task<string> Fetch(string url)
		{
			Uri uri = new Uri(url);
			if (uri.IsFile) return File.ReadAllText(uri.LocalPath);
			if (!uri.IsLoopback) throw new IOException("Could not resolve host: " + uri.Host);
			using (HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) })
			{
				HttpResponseMessage response = await client.GetAsync(uri);
				response.EnsureSuccessStatusCode();
				return await response.Content.ReadAsStringAsync();
			}
		}
		public bool isDone { get { return m_task.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string error
		{
			get
			{
				if (!m_task.IsCompleted || !m_task.IsFaulted) return null;
				Exception e = m_task.Exception.GetBaseException();
				return e.Message;
			}
		}
		public string text { get { return isDone && !m_task.IsFaulted ? m_task.Result : ""; } }
	}
}
