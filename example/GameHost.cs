// The host's part: what the game and the BepInEx loader do around the plug-ins, and no more. It builds a small
// scene of vanilla items and stations, loads plug-ins as the loader does, and wakes the scene, ObjectDB and player.
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;

namespace Example;

public static class GameHost
{
	public static readonly string[] VanillaItems =
	{
		"Stone", "BronzeNails", "Bronze", "SurtlingCore", "TrophyEikthyr", "HelmetBronze", "BoneFragments", "DeerHide", "LeatherScraps",
		"ArmorLeatherChest", "ArmorLeatherLegs", "HelmetLeather", "TrophyDeer", "TrophyBoar", "Iron", "WolfPelt", "BeltStrength", "YmirRemains",
		"TrollHide", "Coal", "CapeTrollHide",
	};

	public static ZNetScene Scene = null!;
	public static ObjectDB ObjectDB = null!;
	public static PieceTable HammerPieces = null!;
	private static readonly GameObject Manager = new("BepInEx_Manager");

	public static void BuildScene()
	{
		Scene = new GameObject("_NetScene").AddComponent<ZNetScene>();
		ObjectDB = new GameObject("_GameMain").AddComponent<ObjectDB>();
		HammerPieces = new GameObject("_HammerPieceTable").AddComponent<PieceTable>();
		foreach (Piece.PieceCategory category in Enum.GetValues<Piece.PieceCategory>())
		{
			HammerPieces.m_categories.Add(category);
			HammerPieces.m_categoryLabels.Add(category.ToString());
		}

		AddItem("Hammer").m_itemData.m_shared.m_buildPieces = HammerPieces;
		foreach (string name in VanillaItems)
		{
			AddItem(name);
		}

		AddStation("piece_workbench", "$piece_workbench");
		AddStation("forge", "$piece_forge");
		AddStation("piece_magetable", "$piece_magetable");
	}

	public static ItemDrop AddItem(string name)
	{
		GameObject prefab = new(name);
		ItemDrop item = prefab.AddComponent<ItemDrop>();
		item.m_itemData.m_shared.m_name = "$item_" + name.ToLowerInvariant();
		ObjectDB.m_items.Add(prefab);
		Scene.m_prefabs.Add(prefab);
		return item;
	}

	private static void AddStation(string prefabName, string name)
	{
		GameObject prefab = new(prefabName);
		prefab.AddComponent<Piece>().m_name = name;
		prefab.AddComponent<CraftingStation>().m_name = name;
		Scene.m_prefabs.Add(prefab);
	}

	/// <summary>As the loader does: the plug-in becomes a component of the manager object, is listed, then wakes.</summary>
	public static T LoadPlugin<T>() where T : BaseUnityPlugin
	{
		T plugin = Manager.AddComponent<T>();
		Chainloader.PluginInfos[plugin.Info.Metadata.GUID] = plugin.Info;
		typeof(T).GetMethod("Awake", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(plugin, null);
		return plugin;
	}

	/// <summary>Entering a world: the scene and ObjectDB wake up, then the local player spawns.</summary>
	public static Player StartWorld()
	{
		Scene.Awake();
		ObjectDB.Awake();
		Player player = new GameObject("Player").AddComponent<Player>();
		player.OnSpawned();
		return player;
	}
}
