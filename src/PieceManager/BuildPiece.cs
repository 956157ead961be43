/*
 * Lets a plug-in register build pieces from asset bundles embedded in its assembly and put them in
 * the game's hammer. A BuildPiece loads its bundle, once per file name, and joins a static list. A
 * Harmony postfix on ZNetScene.Awake adds the listed prefabs to the scene. One on ObjectDB.Awake
 * can bind config entries, then applies each piece's category, station and costs and adds the
 * piece to the hammer's table. The settings objects only hold strings until Apply looks them up in
 * the scene and ObjectDB, and any config change runs Apply again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using JetBrains.Annotations;
using UnityEngine;

namespace PieceManager;

[PublicAPI]
public enum CraftingTable
{
	Forge,
}

[PublicAPI]
public enum BuildPieceCategory
{
	Misc,
	Custom,
}

[PublicAPI]
public class BuildPieceTableConfig
{
	public BuildPieceCategory Category;
	public string custom = "";
}

[PublicAPI]
public class BuildingPieceCategory
{
	/// <summary>
	/// Defaults to the Misc category by its enum name, which CategoryValue parses back into the
	/// enum.
	/// </summary>
	internal string name = nameof(Piece.PieceCategory.Misc);

	/// <summary>
	/// A name that is not one of the game's categories makes a custom category with that label.
	/// </summary>
	public void Set(string customCategory) => name = customCategory;
}

[PublicAPI]
public class CraftingStationList
{
	internal string station = "";

	/// <summary>
	/// The result is a prefab name that Apply later looks up in the scene; only the forge is
	/// mapped.
	/// </summary>
	public void Set(CraftingTable table) => station = table switch
	{
		CraftingTable.Forge => "forge",
		_ => throw new ArgumentOutOfRangeException(nameof(table)),
	};
}

[PublicAPI]
public class RequiredItemList
{
	internal readonly List<(string item, int amount, bool recover)> Requirements = new();

	public void Add(string itemName, int amount, bool recover) => Requirements.Add((itemName, amount, recover));
}

/// <summary>
/// A build piece from the plug-in's embedded asset bundle. At the scene's Awake it joins the scene's prefabs; at
/// ObjectDB's Awake it gets its category, crafting station and costs and joins the hammer's pieces.
/// </summary>
[PublicAPI]
public class BuildPiece
{
	/// <summary>
	/// All three caches are static, so every BuildPiece in the process shares them, and the
	/// postfixes read the list.
	/// </summary>
	private static readonly List<BuildPiece> registeredPieces = new();
	private static readonly Dictionary<string, AssetBundle> bundles = new();
	/// <summary>
	/// Maps each custom category name to its enum value, so the same name always gets the same
	/// value.
	/// </summary>
	private static readonly Dictionary<string, Piece.PieceCategory> customCategories = new();
	private static readonly ManualLogSource logger = BepInEx.Logging.Logger.CreateLogSource("PieceManager");

	/// <summary>
	/// Puts each piece's category, crafting station and costs into the plug-in's config file.
	/// </summary>
	public static bool ConfigurationEnabled = false;

	public readonly GameObject Prefab;
	public readonly BuildingPieceCategory Category = new();
	public readonly CraftingStationList Crafting = new();
	public readonly RequiredItemList RequiredItems = new();

	private ConfigEntry<string>? categoryConfig;
	private ConfigEntry<string>? stationConfig;
	private ConfigEntry<string>? costsConfig;

	public BuildPiece(string assetBundleFileName, string prefabName)
	{
		if (!bundles.TryGetValue(assetBundleFileName, out AssetBundle bundle))
		{
			// Single throws if no embedded resource ends with the file name, or if more than one
			// does.
			string resource = typeof(BuildPiece).Assembly.GetManifestResourceNames().Single(n => n.EndsWith(assetBundleFileName));
			bundles[assetBundleFileName] = bundle = AssetBundle.LoadFromStream(typeof(BuildPiece).Assembly.GetManifestResourceStream(resource)!);
		}

		Prefab = bundle.LoadAsset<GameObject>(prefabName) ?? throw new ArgumentException($"The bundle {assetBundleFileName} holds no prefab {prefabName}.");
		// A piece joins the list only after its prefab has loaded, so the postfixes never see a
		// piece without one.
		registeredPieces.Add(this);
	}

	private void BindConfig()
	{
		// First throws if no listed plug-in's class lives in this assembly, so binding must wait
		// until the loader has listed the plug-in.
		ConfigFile config = Chainloader.PluginInfos.Values.First(p => p.Instance.GetType().Assembly == typeof(BuildPiece).Assembly).Instance.Config;
		// Autosave is off while the three entries are bound, so the file is written once, by the
		// Save below, and the caller's setting is then restored.
		bool save = config.SaveOnConfigSet;
		config.SaveOnConfigSet = false;
		// The code-set values are only the defaults; a value already in the file replaces them
		// when the entry is bound.
		categoryConfig = config.Bind(Prefab.name, "Build Table Category", Category.name, new ConfigDescription("Tab of the hammer that lists this piece: one of the game's categories, or a custom name."));
		stationConfig = config.Bind(Prefab.name, "Crafting Station", Crafting.station, new ConfigDescription("Prefab name of the crafting station needed nearby to build this piece."));
		costsConfig = config.Bind(Prefab.name, "Crafting Costs", string.Join(",", RequiredItems.Requirements.Select(r => $"{r.item}:{r.amount}:{r.recover}")), new ConfigDescription("Items needed to build this piece, as item:amount:recover separated by commas."));
		config.SaveOnConfigSet = save;
		config.Save();

		// Every edit reapplies the piece to the current ObjectDB; Apply checks the hammer's list,
		// so the piece is not added twice.
		categoryConfig.SettingChanged += (_, _) => Apply(ObjectDB.instance);
		stationConfig.SettingChanged += (_, _) => Apply(ObjectDB.instance);
		costsConfig.SettingChanged += (_, _) => Apply(ObjectDB.instance);
	}

	private void Apply(ObjectDB objectDB)
	{
		// With no hammer, the piece is left as it was and is not added to any table.
		PieceTable? hammer = objectDB.GetItemPrefab("Hammer")?.GetComponent<ItemDrop>()?.m_itemData.m_shared.m_buildPieces;
		Piece piece = Prefab.GetComponent<Piece>()!;
		if (hammer is null)
		{
			logger.LogWarning($"{Prefab.name}: the game has no hammer to build it with.");
			return;
		}

		// A bound config entry wins; without one, the values set in code are used.
		piece.m_category = CategoryValue(categoryConfig?.Value ?? Category.name, hammer);
		// If the scene has no prefab by that name, m_craftingStation becomes null.
		piece.m_craftingStation = ZNetScene.instance.GetPrefab(stationConfig?.Value ?? Crafting.station)?.GetComponent<CraftingStation>();

		// Example: "Stone:10:false,Coal:2" gives (Stone, 10, false) and (Coal, 2, true). Empty
		// parts between commas are dropped, and a missing recover flag counts as true. A part with
		// no amount, or a bad number, throws once the loop below reaches it, because the query
		// runs lazily.
		IEnumerable<(string item, int amount, bool recover)> costs = costsConfig is null ? RequiredItems.Requirements : costsConfig.Value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(cost => cost.Split(':')).Select(parts => (parts[0].Trim(), int.Parse(parts[1]), parts.Length < 3 || bool.Parse(parts[2])));
		List<Piece.Requirement> resources = new();
		foreach ((string item, int amount, bool recover) in costs)
		{
			ItemDrop? resItem = objectDB.GetItemPrefab(item)?.GetComponent<ItemDrop>();
			// An item the game lacks is logged and skipped, so the piece can end up with fewer
			// costs, or none at all.
			if (!resItem)
			{
				logger.LogWarning($"{Prefab.name}: the game has no {item}; left out of its costs.");
				continue;
			}

			resources.Add(new Piece.Requirement { m_resItem = resItem!, m_amount = amount, m_amountPerLevel = 0, m_recover = recover });
		}

		// The whole array is replaced each time, so after a config change, costs that are no
		// longer listed are gone.
		piece.m_resources = resources.ToArray();
		// This check stops a repeated Apply, from a config change or a second ObjectDB Awake, from
		// listing the piece twice.
		if (!hammer.m_pieces.Contains(Prefab))
		{
			hammer.m_pieces.Add(Prefab);
		}
	}

	/// <summary>
	/// A custom category takes the next value past the game's own, the same one each time for the same name, and the
	/// table lists it with its name as its label.
	/// </summary>
	private static Piece.PieceCategory CategoryValue(string name, PieceTable table)
	{
		// Game names such as Misc parse directly. Enum.TryParse also accepts numbers, so "3" gives
		// category 3. Other names reuse their stored value.
		if (!Enum.TryParse(name, out Piece.PieceCategory category) && !customCategories.TryGetValue(name, out category))
		{
			// Example: if the game's highest category value is 5, the first custom name gets 6 and
			// the second gets 7. Values are given in the order names are first seen.
			category = (Piece.PieceCategory)(Enum.GetValues(typeof(Piece.PieceCategory)).Cast<int>().Max() + 1 + customCategories.Count);
			customCategories[name] = category;
		}

		// The category and its label are added together so the two lists stay aligned by index; a
		// game category missing from the table gets its enum name as its label.
		if (!table.m_categories.Contains(category))
		{
			table.m_categories.Add(category);
			table.m_categoryLabels.Add(name);
		}

		return category;
	}

	[HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
	private static class RegisterPrefabs
	{
		/// <summary>
		/// Prefabs already in the scene are skipped, so a second scene Awake does not add them
		/// twice.
		/// </summary>
		private static void Postfix(ZNetScene __instance) => __instance.m_prefabs.AddRange(registeredPieces.Select(p => p.Prefab).Where(p => !__instance.m_prefabs.Contains(p)));
	}

	[HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.Awake))]
	private static class RegisterInHammer
	{
		private static void Postfix(ObjectDB __instance)
		{
			foreach (BuildPiece piece in registeredPieces)
			{
				// Config is bound only once per piece, on the first ObjectDB Awake after
				// ConfigurationEnabled is set; later Awakes reuse the entries.
				if (ConfigurationEnabled && piece.categoryConfig is null)
				{
					piece.BindConfig();
				}

				piece.Apply(__instance);
			}
		}
	}
}
