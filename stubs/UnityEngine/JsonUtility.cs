// Stand-in for UnityEngine.JsonUtility: an object's serializable fields to and from JSON, through
// Newtonsoft.Json with the serializer the Easy Save 2 replacement uses for the same types.
using System.IO;

namespace UnityEngine
{
	public static class JsonUtility
	{
		public static string ToJson(object obj)
		{
			StringWriter writer = new StringWriter();
			ES2Json.Serializer.Serialize(writer, obj);
			return writer.ToString();
		}

		public static T FromJson<T>(string json)
		{
			return (T)ES2Json.Serializer.Deserialize(new StringReader(json), typeof(T));
		}
	}
}
