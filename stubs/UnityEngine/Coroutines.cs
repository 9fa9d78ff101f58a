// Stand-in for UnityEngine's coroutine and loading types: Coroutine, WaitForSeconds, AsyncOperation and
// WWW (file paths and file:// URLs read from disk, http(s) through HttpClient).
using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal object wait;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation = true;
		internal bool activating;
	}

	// A failed load gives no bytes.
	public class WWW
	{
		static HttpClient client;
		Task<byte[]> task;
		byte[] m_bytes;

		public WWW(string url)
		{
			if (url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
			{
				if (client == null) client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
				task = client.GetByteArrayAsync(url);
				return;
			}
			try { m_bytes = File.ReadAllBytes(url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? new Uri(url).LocalPath : url); }
			catch (Exception) { m_bytes = new byte[0]; }
		}

		void Finish(bool block)
		{
			if (task == null || (!block && !task.IsCompleted)) return;
			try { m_bytes = task.Result; }
			catch (Exception) { m_bytes = new byte[0]; }
			task = null;
		}

		/// <summary>
		/// isDone is internal in this stub, while Unity's WWW exposes it publicly.
		/// </summary>
		internal bool isDone { get { Finish(false); return task == null; } }
		public byte[] bytes { get { Finish(true); return m_bytes; } }
	}
}
