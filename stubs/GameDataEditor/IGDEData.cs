// Stand-in for GameDataEditor's data base class: an item's fields, read from the data file with the
// saved ones (PlayerPrefs key "<item>_<field>") over them, and saved when set.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public abstract class IGDEData
	{
		string key;
		Dictionary<string, JsonElement> fileValues;
		readonly Dictionary<string, object> current = new Dictionary<string, object>();

		internal void Fill(string itemKey, Dictionary<string, JsonElement> values)
		{
			key = itemKey;
			fileValues = values;
		}

		/// <summary>
		/// The field's value: the saved one if there is one, else the file's. Read once, then kept.
		/// </summary>
		protected T Get<T>([CallerMemberName] string field = null)
		{
			object value;
			if (!current.TryGetValue(field, out value))
			{
				string k = key + "_" + field;
				if (!PlayerPrefs.HasKey(k))
					value = fileValues[field].Deserialize<T>();
				else if (typeof(T) == typeof(int))
					value = PlayerPrefs.GetInt(k);
				else if (typeof(T) == typeof(bool))
					value = PlayerPrefs.GetInt(k) != 0;
				else if (typeof(T) == typeof(string))
					value = PlayerPrefs.GetString(k);
				else
					value = JsonSerializer.Deserialize<T>(PlayerPrefs.GetString(k));
				current[field] = value;
			}
			return (T)value;
		}

		/// <summary>
		/// Keeps and saves the value: ints and bools as ints, strings as strings, lists as JSON text.
		/// </summary>
		protected void Set<T>(T value, [CallerMemberName] string field = null)
		{
			current[field] = value;
			string k = key + "_" + field;
			if (value is int i)
				PlayerPrefs.SetInt(k, i);
			else if (value is bool b)
				PlayerPrefs.SetInt(k, b ? 1 : 0);
			else if (value is string s)
				PlayerPrefs.SetString(k, s);
			else
				PlayerPrefs.SetString(k, JsonSerializer.Serialize(value));
		}

		/// <summary>
		/// Forgets the saved values: every field reads the data file's value again.
		/// </summary>
		public void ResetAll()
		{
			foreach (string field in fileValues.Keys)
				PlayerPrefs.DeleteKey(key + "_" + field);
			current.Clear();
		}
	}
}
