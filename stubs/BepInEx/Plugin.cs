// Stand-in for the BepInEx loader's plug-in side: the attributes, the plug-in base class with its config file, the
// paths the host sets, and the loader's list of loaded plug-ins, which the host fills as it loads each one.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;

namespace BepInEx;

[AttributeUsage(AttributeTargets.Class)]
public class BepInPlugin : Attribute
{
	public BepInPlugin(string GUID, string Name, string Version)
	{
		this.GUID = GUID;
		this.Name = Name;
		this.Version = Version;
	}

	public string GUID { get; }
	public string Name { get; }
	public string Version { get; }
}

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class BepInDependency : Attribute
{
	public enum DependencyFlags
	{
		HardDependency = 1,
		SoftDependency = 2,
	}

	public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
	{
		this.DependencyGUID = DependencyGUID;
		this.Flags = Flags;
	}

	public string DependencyGUID { get; }
	public DependencyFlags Flags { get; }
}

public static class Paths
{
	/// <summary>Set by the host before any plug-in class is touched.</summary>
	public static string ConfigPath { get; set; } = "";
}

public abstract class BaseUnityPlugin : UnityEngine.MonoBehaviour
{
	protected BaseUnityPlugin()
	{
		BepInPlugin metadata = GetType().GetCustomAttribute<BepInPlugin>();
		Info = new PluginInfo(metadata, this);
		Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"), true);
	}

	public ConfigFile Config { get; }

	public PluginInfo Info { get; }
}

public class PluginInfo
{
	public PluginInfo(BepInPlugin metadata, BaseUnityPlugin instance)
	{
		Metadata = metadata;
		Instance = instance;
	}

	public BepInPlugin Metadata { get; }
	public BaseUnityPlugin Instance { get; }
}
