// Stand-in for Unity's AssetBundle. It reads this repository's placeholder bundles, plain text, one prefab a line:
// its name, then its components, each a game type's name, optionally with a serialized field as
// `Type.field.path=value`; a material list is shader names separated by commas. A bare name is an empty prefab.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine;

public sealed class AssetBundle : Object
{
	private readonly Dictionary<string, GameObject> m_prefabs = new();

	public static AssetBundle LoadFromStream(Stream stream)
	{
		AssetBundle bundle = new();
		using StreamReader reader = new(stream);
		while (reader.ReadLine() is { } line)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				continue;
			}

			GameObject prefab = new(words[0]);
			for (int i = 1; i < words.Length; ++i)
			{
				Deserialize(prefab, words[i]);
			}

			bundle.m_prefabs[prefab.name] = prefab;
		}

		return bundle;
	}

	public T LoadAsset<T>(string name) where T : Object => m_prefabs.TryGetValue(name, out GameObject prefab) ? prefab as T : null;

	private static void Deserialize(GameObject prefab, string word)
	{
		string[] assignment = word.Split(new[] { '=' }, 2);
		string[] path = assignment[0].Split('.');
		Assembly stubs = typeof(AssetBundle).Assembly;
		Type type = stubs.GetType(path[0]) ?? stubs.GetType($"UnityEngine.{path[0]}") ?? throw new InvalidDataException($"{prefab.name}: no component type {path[0]}");
		object target = prefab.GetComponent(type) ?? prefab.AddComponent(type);
		for (int i = 1; i < path.Length; ++i)
		{
			FieldInfo field = target.GetType().GetField(path[i]) ?? throw new InvalidDataException($"{prefab.name}: no field {assignment[0]}");
			if (i < path.Length - 1)
			{
				target = field.GetValue(target);
			}
			else
			{
				field.SetValue(target, field.FieldType == typeof(Material[]) ? Array.ConvertAll(assignment[1].Split(','), name => new Material(Shader.Find(name))) : field.FieldType.IsEnum ? Enum.Parse(field.FieldType, assignment[1]) : Convert.ChangeType(assignment[1], field.FieldType, CultureInfo.InvariantCulture));
			}
		}
	}
}
