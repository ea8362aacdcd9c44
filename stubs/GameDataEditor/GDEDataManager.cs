// Stand-in for the GameDataEditor runtime: loads the data file and hands out its items as data objects.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace GameDataEditor
{
	public static class GDEDataManager
	{
		static Dictionary<string, Dictionary<string, JsonElement>> items;

		public static readonly GDEDataDictionary DataDictionary = new GDEDataDictionary();

		public static bool Init(string dataFilePath)
		{
			return Init(dataFilePath, false);
		}

		/// <summary>
		/// Reads the resource (JSON: item name → field name → value) on the first call; later calls answer true.
		/// </summary>
		public static bool Init(string dataFilePath, bool encrypted)
		{
			if (items != null)
				return true;
			TextAsset asset = Resources.Load(dataFilePath) as TextAsset;
			if (asset == null)
				return false;
			items = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(asset.text);
			return true;
		}

		internal static Dictionary<string, JsonElement> Item(string key)
		{
			Dictionary<string, JsonElement> values = null;
			if (items != null)
				items.TryGetValue(key, out values);
			return values;
		}
	}

	public class GDEDataDictionary
	{
		/// <summary>
		/// A new data object for the item: the file's values with the saved ones over them.
		/// </summary>
		public bool TryGetCustom<T>(string key, out T data) where T : IGDEData, new()
		{
			Dictionary<string, JsonElement> values = GDEDataManager.Item(key);
			data = null;
			if (values == null)
				return false;
			data = new T();
			data.Fill(key, values);
			return true;
		}
	}
}
