// Stand-in for the Easy Save 2 plug-in: "file?tag=name" identifiers, one JSON file of tags per file in ES2.saveFolder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;

public static class ES2
{
	/// <summary>Where the files go: GAME_SAVE_DIR if set, else a folder under local application data.</summary>
	public static string saveFolder = DefaultFolder();

	static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals };

	static string DefaultFolder()
	{
		string env = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
		if (!string.IsNullOrEmpty(env)) return env;
		return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "the-game", "saves");
	}

	static void Split(string identifier, out string file, out string tag)
	{
		int q = identifier.IndexOf('?');
		file = q < 0 ? identifier : identifier.Substring(0, q);
		tag = null;
		if (q >= 0)
			foreach (string part in identifier.Substring(q + 1).Split('&'))
				if (part.StartsWith("tag=")) tag = part.Substring(4);
	}

	static JsonObject Read(string file)
	{
		string path = Path.Combine(saveFolder, file);
		return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonObject : null;
	}

	static JsonNode ToNode(object value)
	{
		if (value == null) return null;
		if (value is string || !(value is IEnumerable)) return JsonSerializer.SerializeToNode(value, value.GetType(), sOptions);
		JsonArray array = new JsonArray();
		foreach (object item in (IEnumerable) value) array.Add(ToNode(item));
		return array;
	}

	public static void Save<T>(T value, string identifier)
	{
		string file, tag;
		Split(identifier, out file, out tag);
		JsonObject data = Read(file) ?? new JsonObject();
		data[tag ?? ""] = ToNode(value);
		string path = Path.Combine(saveFolder, file);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path + ".tmp", data.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		File.Move(path + ".tmp", path, true);
	}

	static JsonNode Find(string identifier)
	{
		string file, tag;
		Split(identifier, out file, out tag);
		JsonObject data = Read(file);
		if (data == null) throw new FileNotFoundException("ES2: no saved file '" + file + "'");
		JsonNode node;
		if (!data.TryGetPropertyValue(tag ?? "", out node)) throw new KeyNotFoundException("ES2: no tag '" + tag + "' in '" + file + "'");
		return node;
	}

	/// <summary>Throws when the file or the tag is missing.</summary>
	public static T Load<T>(string identifier)
	{
		JsonNode node = Find(identifier);
		if (node == null) return default(T);
		if (typeof(T) == typeof(string) && node.GetValueKind() != JsonValueKind.String) return (T) (object) node.ToJsonString();
		return node.Deserialize<T>(sOptions);
	}

	public static T[] LoadArray<T>(string identifier)
	{
		JsonNode node = Find(identifier);
		return node == null ? null : node.Deserialize<T[]>(sOptions);
	}

	/// <summary>"file" is true when the file exists; "file?tag=name" when it also holds the tag.</summary>
	public static bool Exists(string identifier)
	{
		string file, tag;
		Split(identifier, out file, out tag);
		JsonObject data = Read(file);
		return data != null && (tag == null || data.ContainsKey(tag));
	}
}
