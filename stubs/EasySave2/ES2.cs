// Stands in for Easy Save 2's ES2 class: Exists for a file, or for a tag in it ("file?tag=name").
// A file is a JSON object of tag -> value (shapes in ES2Json.cs), in Application.persistentDataPath
// (a relative path; an absolute one is used as it is) or under Resources.rootPath for
// ES2Settings.SaveLocation.Resources. A file that is not a JSON object holds no tags.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public static class ES2
{
	public static bool Exists(string path)
	{
		int at = path.IndexOf("?tag=");
		if (at < 0)
			return File.Exists(FullPath(path, null));
		JObject root = Load(FullPath(path.Substring(0, at), null));
		string tag = path.Substring(at + 5);
		return root != null && root[tag] != null;
	}

	internal static string FullPath(string path, ES2Settings settings)
	{
		if (Path.IsPathRooted(path))
			return path;
		bool resources = settings != null && settings.saveLocation == ES2Settings.SaveLocation.Resources;
		return Path.Combine(resources ? UnityEngine.Resources.rootPath : UnityEngine.Application.persistentDataPath, path);
	}

	// The file's tags; null when it is missing or not a JSON object.
	internal static JObject Load(string file)
	{
		if (!File.Exists(file))
			return null;
		try {
			using (JsonTextReader reader = new JsonTextReader(new StringReader(File.ReadAllText(file)))) {
				reader.DateParseHandling = DateParseHandling.None;
				return JToken.ReadFrom(reader) as JObject;
			}
		}
		catch (JsonException) {
			return null;
		}
	}
}
