// Stand-in for UnityEngine's coroutine and loading types: YieldInstruction, Coroutine, WaitForSeconds,
// AsyncOperation and WWW (file paths and file:// URLs read from disk, http(s) through HttpClient).
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		public int priority;
		internal bool activating;
	}

	public class WWW : IDisposable
	{
		static HttpClient client;
		Task<byte[]> task;
		byte[] m_bytes;
		string m_error;

		public string url { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
				task = client.GetByteArrayAsync(url);
				return;
			}
			try
			{
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url;
				m_bytes = File.ReadAllBytes(path);
			}
			catch (Exception e) { Fail(e); }
		}

		void Fail(Exception e)
		{
			while (e is AggregateException && e.InnerException != null) e = e.InnerException;
			m_error = e.Message;
			m_bytes = new byte[0];
		}

		void Finish(bool block)
		{
			if (task == null || (!block && !task.IsCompleted)) return;
			try { m_bytes = task.Result; }
			catch (Exception e) { Fail(e); }
			task = null;
		}

		public bool isDone { get { Finish(false); return task == null; } }
		public byte[] bytes { get { Finish(true); return m_bytes; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public string error { get { Finish(true); return m_error; } }
		public void Dispose() { }
	}
}
