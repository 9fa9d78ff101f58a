// Stands in for Easy Save 2's ES2Reader: reads tags of a file as it was when the reader was made.
// Reading from a missing file, a file that is not an ES2 file or a missing tag throws.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class ES2Reader : System.IDisposable
{
	private string file;
	private JObject root;

	public static ES2Reader Create(string path)
	{
		return Create(path, new ES2Settings());
	}

	public static ES2Reader Create(string path, ES2Settings settings)
	{
		ES2Reader reader = new ES2Reader();
		reader.file = ES2.FullPath(path, settings);
		reader.root = ES2.Load(reader.file);
		return reader;
	}

	public T Read<T>(string tag)
	{
		return Tag(tag).ToObject<T>(ES2Json.Serializer);
	}

	// Untagged: fills obj's members from the file's tags of the same names.
	public void Read<T>(T obj) where T : class
	{
		using (JsonReader reader = Root().CreateReader())
			ES2Json.Serializer.Populate(reader, obj);
	}

	public T[] ReadArray<T>(string tag) { return Read<T[]>(tag); }

	public List<T> ReadList<T>(string tag) { return Read<List<T>>(tag); }

	public Dictionary<K, V> ReadDictionary<K, V>(string tag) { return Read<Dictionary<K, V>>(tag); }

	public T[,] Read2DArray<T>(string tag) { return Read<T[,]>(tag); }

	public void Dispose()
	{
		root = null;
	}

	public bool TagExists(string tag)
	{
		return root != null && root[tag] != null;
	}

	private JObject Root()
	{
		if (root == null)
			throw new IOException(string.Format(File.Exists(file) ? "ES2: {0} is not an Easy Save file" : "ES2: {0} does not exist", file));
		return root;
	}

	private JToken Tag(string tag)
	{
		JToken token = Root()[tag];
		if (token == null)
			throw new KeyNotFoundException(string.Format("ES2: no tag {0} in {1}", tag, file));
		return token;
	}
}
