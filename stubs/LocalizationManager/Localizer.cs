// Stand-in for the LocalizationManager library: loads the calling plug-in's embedded translations/English.yml,
// plain `key: value` lines, into the game's Localization.
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace LocalizationManager;

public static class Localizer
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void Load()
	{
		Assembly assembly = Assembly.GetCallingAssembly();
		string resource = assembly.GetManifestResourceNames().FirstOrDefault(n => n.EndsWith("translations.English.yml"));
		if (resource is null)
		{
			return;
		}

		using StreamReader reader = new(assembly.GetManifestResourceStream(resource));
		while (reader.ReadLine() is { } line)
		{
			if (line.IndexOf(':') is var colon and > 0)
			{
				Localization.instance.AddWord(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
			}
		}
	}
}
