// Stands in for Easy Save 2's ES2Writer: collects tags and Save writes them over the file's
// existing tags (a writer adds to a file; it does not clear it).
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ES2Writer
{
	private string file;
	private JObject tags = new JObject();

	public static ES2Writer Create(string path)
	{
		ES2Writer writer = new ES2Writer();
		writer.file = ES2.FullPath(path, null);
		return writer;
	}

	public void Write<T>(T obj, string tag)
	{
		tags[tag] = obj == null ? JValue.CreateNull() : JToken.FromObject(obj, ES2Json.Serializer);
	}

	// Untagged: each member of obj becomes a tag of its name.
	public void Write<T>(T obj)
	{
		JObject members = JToken.FromObject(obj, ES2Json.Serializer) as JObject;
		if (members == null)
			throw new ArgumentException("ES2: an untagged Write needs an object with members");
		foreach (JProperty member in members.Properties())
			tags[member.Name] = member.Value;
	}

	// The callers always pass false; the file is written at once either way.
	public void Save(bool later)
	{
		JObject root = ES2.Load(file) ?? new JObject();
		foreach (JProperty tag in tags.Properties())
			root[tag.Name] = tag.Value;
		string folder = Path.GetDirectoryName(file);
		if (!string.IsNullOrEmpty(folder))
			Directory.CreateDirectory(folder);
		File.WriteAllText(file, root.ToString(Formatting.None));
	}
}
