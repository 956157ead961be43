// Stand-in for BepInEx's chainloader: the list of loaded plug-ins by GUID, which the host fills as it loads each one.
using System.Collections.Generic;

namespace BepInEx.Bootstrap;

public static class Chainloader
{
	public static readonly Dictionary<string, PluginInfo> PluginInfos = new();
}
