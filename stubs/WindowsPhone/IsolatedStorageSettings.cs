// Stand-in of Silverlight's IsolatedStorageSettings: the values are kept in a file of the app's
// isolated storage on Save and read back on first use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace System.IO.IsolatedStorage
{
	/// <summary>
	/// Keeps the settings in a dictionary that ApplicationSettings loads once from an
	/// isolated-storage file, one JSON line a value (key, type name, value); Save rewrites that
	/// file from the dictionary.
	/// </summary>
	public sealed class IsolatedStorageSettings
	{
		private const string FileName = "__ApplicationSettings";

		private static IsolatedStorageSettings _applicationSettings;

		private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

		public static IsolatedStorageSettings ApplicationSettings
		{
			get { return _applicationSettings ?? (_applicationSettings = Load()); }
		}

		public object this[string key]
		{
			get { return _values[key]; }
			set { _values[key] = value; }
		}

		public bool Contains(string key)
		{
			return _values.ContainsKey(key);
		}

		public void Add(string key, object value)
		{
			_values.Add(key, value);
		}

		/// <summary>
		/// One line a value: its key, its type and its JSON.
		/// </summary>
		public void Save()
		{
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
			using (var writer = new StreamWriter(store.CreateFile(FileName)))
				foreach (KeyValuePair<string, object> pair in _values)
					writer.WriteLine(JsonSerializer.Serialize(new[] { pair.Key, pair.Value == null ? null : pair.Value.GetType().AssemblyQualifiedName, JsonSerializer.Serialize(pair.Value) }));
		}

		private static IsolatedStorageSettings Load()
		{
			var settings = new IsolatedStorageSettings();
			using (var store = IsolatedStorageFile.GetUserStoreForApplication())
				if (store.FileExists(FileName))
					using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
						for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
						{
							string[] entry = JsonSerializer.Deserialize<string[]>(line);
							settings._values[entry[0]] = entry[1] == null ? null : JsonSerializer.Deserialize(entry[2], Type.GetType(entry[1]));
						}
			return settings;
		}
	}
}
