// Stand-in for the Jewelcrafting gem mod: its plug-in class, and the API calls this plug-in makes. The API answers
// loaded only while the gem mod's plug-in is loaded. An item's gems live in its m_customData, so a copy carries them.
using System.Collections.Generic;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;

namespace Jewelcrafting;

[BepInPlugin(GUID, "Jewelcrafting", "1.0.0")]
public class JewelcraftingPlugin : BaseUnityPlugin
{
	public const string GUID = "org.bepinex.plugins.jewelcrafting";
}

public static class API
{
	private const string GemsKey = JewelcraftingPlugin.GUID + "#Gems";

	public static bool IsLoaded() => Chainloader.PluginInfos.ContainsKey(JewelcraftingPlugin.GUID);

	public static List<GemInfo> GetGems(ItemDrop.ItemData item) =>
		item.m_customData.TryGetValue(GemsKey, out string gems) ? gems.Split(',').Select(gem => new GemInfo(gem)).ToList() : new List<GemInfo>();

	public static void SetGems(ItemDrop.ItemData item, List<GemInfo> gems)
	{
		if (gems.Count == 0)
		{
			item.m_customData.Remove(GemsKey);
		}
		else
		{
			item.m_customData[GemsKey] = string.Join(",", gems.Select(gem => gem.gemPrefab));
		}
	}

	public class GemInfo
	{
		public readonly string gemPrefab;

		public GemInfo(string gemPrefab) => this.gemPrefab = gemPrefab;
	}
}
