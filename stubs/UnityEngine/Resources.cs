// Stand-in for UnityEngine.Resources: the objects the start code registered under a path (the "CH/<animal>"
// prefabs). rootPath is the Resources folder on disk, where Easy Save 2 reads ES2Settings.SaveLocation.Resources.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		internal static readonly string rootPath = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void Register(string path, Object obj) { registered[path] = obj; }
		internal static void Clear() { registered.Clear(); }

		// The object registered under path, or null.
		public static Object Load(string path)
		{
			Object found;
			registered.TryGetValue(path, out found);
			return found;
		}
	}
}
