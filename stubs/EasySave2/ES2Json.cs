// Stands in for Easy Save 2's serialization (and its ES2Type list): the Newtonsoft.Json settings of
// the ES2 replacement, also used by ExcelReader for cells that hold JSON.
//
// The JSON shapes (Resources/Data/gamedata.bytes and every save file):
// - A file is one JSON object of tag -> value. An untagged Write/Read of a whole object uses the
//   object's members as the tags: gamedata.bytes is {"NPCNameDictionary": {...}, "foodTable": {...}, ...}.
// - An object: its public fields and its properties that have a setter (of any access), by name; a
//   member missing from the JSON keeps its value. Left out: members of an engine object type
//   (UnityEngine.Object and arrays/lists of it) and the engine's own members of a MonoBehaviour.
//   Engine structs write their public fields only: Vector3 is {"x":1.0,"y":2.0,"z":0.0}.
// - An enum is written by name ("cat"); its number is read too.
// - A value wrapper (a struct with implicit conversions to and from one of string, int, long, float,
//   double, bool: ScInt, ScLong, ScFloat, ScString) is written as its plain value: 5, 2.5, "apple".
//   {"value": 5} is read too. A null ScString is null.
// - Dictionary<K, V> is a JSON object whose names are the keys as text: string as is, enum by name,
//   int/long as digits, a wrapper as its value's text. Dictionary<ScString, ScInt> {"apple": 3};
//   Dictionary<AnimalType, AnimalBaseStat> {"cat": {...}}; Dictionary<ScInt, QuestData> {"1": {...}}.
// - DateTime: ISO 8601 text ("2020-01-31T10:00:00"); arrays and lists: JSON arrays; T[,] an
//   array of rows [[a, b], [c, d]]; Stack<T> an array from the bottom up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

internal static class ES2Json
{
	public static readonly JsonSerializer Serializer = JsonSerializer.Create(new JsonSerializerSettings {
		ContractResolver = new Resolver(),
		ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
		DateParseHandling = DateParseHandling.None,
		Converters = { new StringEnumConverter(), new WrapperConverter(), new DictionaryConverter(), new StackConverter() }
	});

	static readonly Type[] plainTypes = { typeof(string), typeof(int), typeof(long), typeof(float), typeof(double), typeof(bool) };
	static readonly Dictionary<Type, MethodInfo[]> wrappers = new Dictionary<Type, MethodInfo[]>();

	// The implicit conversions {from plain, to plain} of a value wrapper, or null for other types.
	public static MethodInfo[] Wrapper(Type t)
	{
		MethodInfo[] ops;
		if (wrappers.TryGetValue(t, out ops))
			return ops;
		if (t.IsValueType && !t.IsPrimitive && !t.IsEnum) {
			MethodInfo[] methods = t.GetMethods(BindingFlags.Public | BindingFlags.Static);
			foreach (MethodInfo from in methods)
				foreach (MethodInfo to in methods)
					if (ops == null && from.Name == "op_Implicit" && to.Name == "op_Implicit" && from.ReturnType == t && to.GetParameters()[0].ParameterType == t
						&& to.ReturnType == from.GetParameters()[0].ParameterType && Array.IndexOf(plainTypes, to.ReturnType) >= 0)
						ops = new MethodInfo[] { from, to };
		}
		wrappers[t] = ops;
		return ops;
	}

	// A string, number or bool (from JSON, a sheet cell or a dictionary key) as type t.
	public static object FromPlain(Type t, object plain)
	{
		if (plain == null)
			return t.IsValueType ? Activator.CreateInstance(t) : null;
		MethodInfo[] ops = Wrapper(t);
		if (ops != null)
			return ops[0].Invoke(null, new object[] { FromPlain(ops[0].GetParameters()[0].ParameterType, plain) });
		if (t.IsEnum)
			return Enum.Parse(t, Convert.ToString(plain, CultureInfo.InvariantCulture).Trim(), true);
		if (t == typeof(string))
			return Convert.ToString(plain, CultureInfo.InvariantCulture);
		if (t == typeof(bool) && plain is string) {
			string text = ((string)plain).Trim();
			return text == "1" || (text != "0" && bool.Parse(text));
		}
		return Convert.ChangeType(plain, t, CultureInfo.InvariantCulture);
	}

	public static object ToPlain(object value)
	{
		MethodInfo[] ops = value == null ? null : Wrapper(value.GetType());
		return ops == null ? value : ops[1].Invoke(null, new object[] { value });
	}

	public static string KeyText(object key)
	{
		return Convert.ToString(ToPlain(key), CultureInfo.InvariantCulture) ?? string.Empty;
	}

	class WrapperConverter : JsonConverter
	{
		public override bool CanConvert(Type t) { return Wrapper(t) != null; }

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			serializer.Serialize(writer, ToPlain(value));
		}

		public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
		{
			JToken token = JToken.Load(reader);
			if (token.Type == JTokenType.Object)
				token = ((JObject)token)["value"];
			Type plain = Wrapper(t)[0].GetParameters()[0].ParameterType;
			return FromPlain(t, token == null || token.Type == JTokenType.Null ? null : token.ToObject(plain));
		}
	}

	class DictionaryConverter : JsonConverter
	{
		public override bool CanConvert(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>); }

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			writer.WriteStartObject();
			foreach (DictionaryEntry entry in (IDictionary)value) {
				writer.WritePropertyName(KeyText(entry.Key));
				serializer.Serialize(writer, entry.Value);
			}
			writer.WriteEndObject();
		}

		public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;
			Type[] kv = t.GetGenericArguments();
			IDictionary dictionary = (IDictionary)Activator.CreateInstance(t);
			foreach (JProperty property in JObject.Load(reader).Properties())
				dictionary[FromPlain(kv[0], property.Name)] = property.Value.ToObject(kv[1], serializer);
			return dictionary;
		}
	}

	class StackConverter : JsonConverter
	{
		public override bool CanConvert(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Stack<>); }

		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			List<object> items = new List<object>();
			foreach (object item in (IEnumerable)value)
				items.Insert(0, item);
			serializer.Serialize(writer, items);
		}

		public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer serializer)
		{
			if (reader.TokenType == JsonToken.Null)
				return null;
			object stack = Activator.CreateInstance(t);
			MethodInfo push = t.GetMethod("Push");
			foreach (JToken item in JArray.Load(reader))
				push.Invoke(stack, new[] { item.ToObject(t.GetGenericArguments()[0], serializer) });
			return stack;
		}
	}

	class Resolver : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type t)
		{
			List<MemberInfo> members = base.GetSerializableMembers(t);
			members.RemoveAll(m => Skip(t, m));
			return members;
		}

		protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
		{
			JsonProperty property = base.CreateProperty(member, memberSerialization);
			if (member is PropertyInfo)
				property.Writable = true;
			return property;
		}

		static bool Skip(Type t, MemberInfo m)
		{
			Type engine = typeof(UnityEngine.Object);
			string space = m.DeclaringType.Namespace ?? string.Empty;
			if (space.StartsWith("UnityEngine") && (t.IsValueType ? !(m is FieldInfo) : engine.IsAssignableFrom(m.DeclaringType)))
				return true;
			PropertyInfo p = m as PropertyInfo;
			if (p != null && (p.GetSetMethod(true) == null || p.GetIndexParameters().Length > 0))
				return true;
			Type type = p != null ? p.PropertyType : ((FieldInfo)m).FieldType;
			return engine.IsAssignableFrom(type) || (type.IsArray && engine.IsAssignableFrom(type.GetElementType()))
				|| Array.Exists(type.GetGenericArguments(), a => engine.IsAssignableFrom(a));
		}
	}
}
