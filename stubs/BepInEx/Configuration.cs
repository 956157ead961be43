// Stand-in for BepInEx's config files: one file a plug-in, written as `[section]`, `## description`, `key = value`.
// Values the file holds for entries not bound yet are kept and given to them when they are bound. Reload() reads the
// file back into every bound entry, enums by name, raising the entry's SettingChanged when its value changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace BepInEx.Configuration;

public class ConfigFile
{
	private readonly List<ConfigEntryBase> m_entries = new();
	private Dictionary<(string section, string key), string> m_fileValues = new();
	private bool m_reading;

	public ConfigFile(string configPath, bool saveOnInit)
	{
		ConfigFilePath = configPath;
		if (File.Exists(configPath))
		{
			m_fileValues = ReadFile();
		}
		else if (saveOnInit)
		{
			Save();
		}
	}

	public string ConfigFilePath { get; }

	public bool SaveOnConfigSet { get; set; } = true;

	public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
	{
		if (m_entries.FirstOrDefault(e => e.Section == section && e.Key == key) is ConfigEntry<T> bound)
		{
			return bound;
		}

		ConfigEntry<T> entry = new(this, section, key, defaultValue, configDescription ?? new ConfigDescription(""));
		m_entries.Add(entry);
		ReadValues(new[] { entry });
		OnSettingChanged();
		return entry;
	}

	public void Reload()
	{
		m_fileValues = ReadFile();
		ReadValues(m_entries.ToList());
	}

	public void Save()
	{
		StringBuilder text = new();
		foreach (string section in m_entries.Select(e => e.Section).Concat(m_fileValues.Keys.Select(k => k.section)).Distinct())
		{
			text.AppendLine($"[{section}]").AppendLine();
			foreach (ConfigEntryBase entry in m_entries.Where(e => e.Section == section))
			{
				// Only the description and value are written; BepInEx also writes a header and
				// each setting's type and default value as # lines.
				text.AppendLine($"## {entry.Description.Description}").AppendLine($"{entry.Key} = {entry.GetSerializedValue()}").AppendLine();
			}

			foreach (KeyValuePair<(string section, string key), string> unbound in m_fileValues.Where(v => v.Key.section == section && !m_entries.Any(e => e.Section == section && e.Key == v.Key.key)))
			{
				text.AppendLine($"{unbound.Key.key} = {unbound.Value}").AppendLine();
			}
		}

		Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
		File.WriteAllText(ConfigFilePath, text.ToString());
	}

	internal void OnSettingChanged()
	{
		if (SaveOnConfigSet && !m_reading)
		{
			Save();
		}
	}

	/// <summary>Gives the entries the values the file holds for them, without saving it again.</summary>
	private void ReadValues(IEnumerable<ConfigEntryBase> entries)
	{
		m_reading = true;
		try
		{
			foreach (ConfigEntryBase entry in entries)
			{
				if (m_fileValues.TryGetValue((entry.Section, entry.Key), out string value))
				{
					entry.SetSerializedValue(value);
				}
			}
		}
		finally
		{
			m_reading = false;
		}
	}

	private Dictionary<(string section, string key), string> ReadFile()
	{
		Dictionary<(string section, string key), string> values = new();
		string section = "";
		foreach (string line in File.ReadAllLines(ConfigFilePath).Select(l => l.Trim()))
		{
			if (line.StartsWith("[") && line.EndsWith("]"))
			{
				section = line.Substring(1, line.Length - 2);
			}
			else if (!line.StartsWith("#") && line.IndexOf('=') is var equals and > 0)
			{
				values[(section, line.Substring(0, equals).Trim())] = line.Substring(equals + 1).Trim();
			}
		}

		return values;
	}
}

public abstract class ConfigEntryBase
{
	protected ConfigEntryBase(ConfigFile configFile, string section, string key, ConfigDescription description)
	{
		ConfigFile = configFile;
		Section = section;
		Key = key;
		Description = description;
	}

	public ConfigFile ConfigFile { get; }
	public string Section { get; }
	public string Key { get; }
	public ConfigDescription Description { get; }

	public abstract Type SettingType { get; }

	public abstract object BoxedValue { get; set; }

	/// <summary>
	/// Booleans are written as True or False here; BepInEx writes them in lower case.
	/// </summary>
	public string GetSerializedValue() => Convert.ToString(BoxedValue, CultureInfo.InvariantCulture) ?? "";

	/// <summary>
	/// A value that does not parse throws here, and so out of Reload too; BepInEx logs a warning
	/// and keeps the old value.
	/// </summary>
	public void SetSerializedValue(string value) => BoxedValue = SettingType.IsEnum ? Enum.Parse(SettingType, value, true) : Convert.ChangeType(value, SettingType, CultureInfo.InvariantCulture);
}

public sealed class ConfigEntry<T> : ConfigEntryBase
{
	private T m_value;

	internal ConfigEntry(ConfigFile configFile, string section, string key, T defaultValue, ConfigDescription description) : base(configFile, section, key, description) => m_value = defaultValue;

	public event EventHandler SettingChanged;

	public T Value
	{
		get => m_value;
		set
		{
			if (Equals(m_value, value))
			{
				return;
			}

			m_value = value;
			SettingChanged?.Invoke(this, EventArgs.Empty);
			ConfigFile.OnSettingChanged();
		}
	}

	public override Type SettingType => typeof(T);

	public override object BoxedValue
	{
		get => Value;
		set => Value = (T)value;
	}
}

public class ConfigDescription
{
	public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
	{
		Description = description;
		AcceptableValues = acceptableValues;
		Tags = tags;
	}

	public string Description { get; }
	public AcceptableValueBase AcceptableValues { get; }
	public object[] Tags { get; }
}

public abstract class AcceptableValueBase
{
}
