// Stand-in for UnityEngine.Resources and TextAsset: registered objects, then files under rootPath, then a blank
// placeholder (missing art).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; private set; }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public TextAsset() : this("") { }
		public TextAsset(string text) { bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { this.bytes = bytes; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static string rootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void Register(string path, Object obj) { registered[path] = obj; }
		internal static void Clear() { registered.Clear(); }

		// A registered object; else the file at path (any extension) as a TextAsset; else a blank placeholder Object.
		public static Object Load(string path)
		{
			Object found = Find(path);
			return (object)found != null ? found : new Object { name = LastPart(path) };
		}

		// As Load, with a blank T as the placeholder; a GameObject only when registered.
		public static T Load<T>(string path) where T : Object
		{
			Object found = Find(path);
			if ((object)found != null) return found as T;
			if (typeof(T) == typeof(GameObject) || typeof(T).IsAbstract || typeof(T).GetConstructor(Type.EmptyTypes) == null) return null;
			T blank = (T)Activator.CreateInstance(typeof(T));
			blank.name = LastPart(path);
			return blank;
		}

		static Object Find(string path)
		{
			Object obj;
			if (registered.TryGetValue(path, out obj) && obj) return obj;
			string full = Path.Combine(rootPath, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string file = File.Exists(full) ? full : null;
			if (file == null)
			{
				string[] files = Directory.GetFiles(dir, Path.GetFileName(full) + ".*");
				Array.Sort(files, StringComparer.Ordinal);
				if (files.Length > 0) file = files[0];
			}
			if (file == null) return null;
			TextAsset asset = new TextAsset(File.ReadAllBytes(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		static string LastPart(string path)
		{
			int i = path.LastIndexOf('/');
			return i < 0 ? path : path.Substring(i + 1);
		}
	}
}
