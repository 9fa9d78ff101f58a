// Stands in for ExcelToObject's ExcelReader: maps the rows of an .xlsx sheet to objects, the first
// row naming the fields (header = field name). The workbook is read by MiniExcel.
// A cell fills the public field or settable property of its column's name: string, numbers, bool
// (TRUE/FALSE, 1/0), enums by name, value wrappers (ScInt, ScString...) through their implicit
// conversion, arrays from comma-separated text ("a,b,c"), and any type from JSON text (shapes in
// ES2Json.cs). Empty cells and columns with no such member are left alone; empty rows are skipped.
// ReadDictionary without a key selector keys each row by its "key" column when the sheet has one,
// else by its first column (animalStatTable: the AnimalType column).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MiniExcelLibs;
using Newtonsoft.Json.Linq;

namespace ExcelToObject
{
	public class ExcelReader
	{
		private byte[] xlsx;

		public ExcelReader(byte[] xlsx)
		{
			this.xlsx = xlsx;
		}

		public List<T> ReadList<T>(string sheet)
		{
			List<T> list = new List<T>();
			foreach (IDictionary<string, object> row in Rows(sheet))
				list.Add(ToObject<T>(row));
			return list;
		}

		public Dictionary<K, V> ReadDictionary<K, V>(string sheet)
		{
			Dictionary<K, V> dictionary = new Dictionary<K, V>();
			foreach (IDictionary<string, object> row in Rows(sheet)) {
				object key = row.ContainsKey("key") ? row["key"] : row.Values.First();
				dictionary.Add((K)Cell(typeof(K), key), ToObject<V>(row));
			}
			return dictionary;
		}

		public Dictionary<K, V> ReadDictionary<K, V>(string sheet, Func<V, K> keySelector)
		{
			Dictionary<K, V> dictionary = new Dictionary<K, V>();
			foreach (V value in ReadList<V>(sheet))
				dictionary.Add(keySelector(value), value);
			return dictionary;
		}

		private List<IDictionary<string, object>> Rows(string sheet)
		{
			using (MemoryStream stream = new MemoryStream(xlsx))
				return MiniExcel.Query(stream, true, sheet, ExcelType.XLSX).Cast<IDictionary<string, object>>()
					.Where(row => row.Values.Any(cell => cell != null && cell.ToString().Trim() != string.Empty)).ToList();
		}

		private static T ToObject<T>(IDictionary<string, object> row)
		{
			object obj = Activator.CreateInstance(typeof(T));
			foreach (KeyValuePair<string, object> cell in row) {
				if (cell.Value == null || cell.Value.ToString().Trim() == string.Empty)
					continue;
				MemberInfo member = typeof(T).GetMember(cell.Key.Trim(), MemberTypes.Field | MemberTypes.Property, BindingFlags.Public | BindingFlags.Instance).FirstOrDefault();
				FieldInfo field = member as FieldInfo;
				PropertyInfo property = member as PropertyInfo;
				if (field != null)
					field.SetValue(obj, Cell(field.FieldType, cell.Value));
				else if (property != null && property.CanWrite)
					property.SetValue(obj, Cell(property.PropertyType, cell.Value));
			}
			return (T)obj;
		}

		private static object Cell(Type type, object cell)
		{
			string text = cell as string;
			if (text != null && type != typeof(string) && ES2Json.Wrapper(type) == null && (text.TrimStart().StartsWith("[") || text.TrimStart().StartsWith("{")))
				return JToken.Parse(text).ToObject(type, ES2Json.Serializer);
			if (type.IsArray) {
				string[] parts = Convert.ToString(cell, System.Globalization.CultureInfo.InvariantCulture).Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
					array.SetValue(Cell(type.GetElementType(), parts[i].Trim()), i);
				return array;
			}
			return ES2Json.FromPlain(type, cell);
		}
	}
}
