// Stand-in for the ServerSync library. There is no game server here to sync with: it keeps the entries it is handed.
using BepInEx.Configuration;

namespace ServerSync;

public class ConfigSync
{
	public ConfigSync(string name) => Name = name;

	public string Name { get; }
	public string DisplayName { get; set; }
	public string CurrentVersion { get; set; }
	public string MinimumRequiredVersion { get; set; }
	public bool ModRequired { get; set; }

	/// <summary>The entry that locks the synced settings for clients that are not admins.</summary>
	public ConfigEntryBase LockingConfigEntry { get; private set; }

	public void AddLockingConfigEntry<T>(ConfigEntry<T> lockingConfig) => LockingConfigEntry = lockingConfig;

	public SyncedConfigEntry<T> AddConfigEntry<T>(ConfigEntry<T> configEntry) => new(configEntry);
}

public class SyncedConfigEntry<T>
{
	public SyncedConfigEntry(ConfigEntry<T> sourceConfig) => SourceConfig = sourceConfig;

	public ConfigEntry<T> SourceConfig { get; }

	public bool SynchronizedConfig { get; set; } = true;
}
