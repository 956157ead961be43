// Stand-in for the ItemManager library, written from this plug-in's calls alone. It loads the calling plug-in's
// embedded bundles, adds registered prefabs to the scene and items to ObjectDB through its own Harmony patches, and
// gives each item one recipe; a configurable recipe takes its values from the plug-in's config file and is rebuilt
// when one of them changes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using BepInEx;
using BepInEx.Bootstrap;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace ItemManager;

/// <summary>
/// This stub has only two tables; the ItemManager library's own enum lists more, among them the
/// forge and a custom value.
/// </summary>
public enum CraftingTable
{
	Workbench,
	MageTable,
}

/// <summary>
/// This stub has only Disabled and Recipe; the library's own enum is a set of flags that also
/// covers stats, drops and traders.
/// </summary>
public enum Configurability
{
	Disabled,
	Recipe,
}

public class CraftingStationList
{
	internal string station = "";
	internal int level = 1;

	public void Add(CraftingTable table, int level) => Add(table == CraftingTable.Workbench ? "piece_workbench" : "piece_magetable", level);

	/// <summary>A custom station, by the name of its prefab.</summary>
	public void Add(string customTableName, int level)
	{
		station = customTableName;
		this.level = level;
	}
}

public class RequiredResourceList
{
	internal readonly List<(string item, int amount)> Requirements = new();

	public void Add(string itemName, int amount) => Requirements.Add((itemName, amount));

	internal static string Serialize(IEnumerable<(string item, int amount)> requirements) => string.Join(",", requirements.Select(r => $"{r.item}:{r.amount}"));

	internal static List<(string item, int amount)> Parse(string costs) =>
		costs.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(cost => cost.Split(':')).Select(parts => (parts[0].Trim(), int.Parse(parts[1]))).ToList();
}

public class Item
{
	internal static readonly List<Item> registeredItems = new();
	private static readonly ManualLogSource logger = BepInEx.Logging.Logger.CreateLogSource("ItemManager");

	private readonly Assembly pluginAssembly;
	private Recipe recipe;
	private ConfigEntry<string> stationConfig;
	private ConfigEntry<int> levelConfig;
	private ConfigEntry<string> craftConfig;
	private ConfigEntry<string> upgradeConfig;

	public Configurability Configurable = Configurability.Disabled;
	public readonly CraftingStationList Crafting = new();
	public readonly RequiredResourceList RequiredItems = new();
	public readonly RequiredResourceList RequiredUpgradeItems = new();
	public int CraftAmount = 1;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public Item(string assetBundleFileName, string prefabName)
	{
		pluginAssembly = Assembly.GetCallingAssembly();
		Prefab = PrefabManager.RegisterPrefab(PrefabManager.LoadBundle(assetBundleFileName, pluginAssembly), prefabName);
		registeredItems.Add(this);
	}

	public GameObject Prefab { get; }

	internal void AddRecipe(ObjectDB objectDB)
	{
		if (Configurable == Configurability.Recipe && stationConfig is null)
		{
			BindConfig();
		}

		recipe = ScriptableObject.CreateInstance<Recipe>();
		recipe.name = "Recipe_" + Prefab.name;
		recipe.m_item = Prefab.GetComponent<ItemDrop>();
		UpdateRecipe(objectDB);
		objectDB.m_recipes.Add(recipe);
	}

	private void BindConfig()
	{
		ConfigFile config = Chainloader.PluginInfos.Values.First(p => p.Instance.GetType().Assembly == pluginAssembly).Instance.Config;
		bool save = config.SaveOnConfigSet;
		config.SaveOnConfigSet = false;
		stationConfig = config.Bind(Prefab.name, "Crafting Station", Crafting.station, new ConfigDescription("Prefab name of the crafting station that crafts this item."));
		levelConfig = config.Bind(Prefab.name, "Crafting Station Level", Crafting.level, new ConfigDescription("Level of the crafting station needed to craft this item."));
		craftConfig = config.Bind(Prefab.name, "Crafting Costs", RequiredResourceList.Serialize(RequiredItems.Requirements), new ConfigDescription("Items needed to craft this item, as item:amount separated by commas."));
		upgradeConfig = config.Bind(Prefab.name, "Upgrading Costs", RequiredResourceList.Serialize(RequiredUpgradeItems.Requirements), new ConfigDescription("Items needed for each upgrade level, as item:amount separated by commas."));
		config.SaveOnConfigSet = save;
		config.Save();

		stationConfig.SettingChanged += (_, _) => UpdateRecipe(ObjectDB.instance);
		levelConfig.SettingChanged += (_, _) => UpdateRecipe(ObjectDB.instance);
		craftConfig.SettingChanged += (_, _) => UpdateRecipe(ObjectDB.instance);
		upgradeConfig.SettingChanged += (_, _) => UpdateRecipe(ObjectDB.instance);
	}

	private void UpdateRecipe(ObjectDB objectDB)
	{
		List<(string item, int amount)> craft = craftConfig is null ? RequiredItems.Requirements : RequiredResourceList.Parse(craftConfig.Value);
		List<(string item, int amount)> upgrade = upgradeConfig is null ? RequiredUpgradeItems.Requirements : RequiredResourceList.Parse(upgradeConfig.Value);
		List<Piece.Requirement> resources = new();
		List<string> missing = new();
		foreach (string name in craft.Concat(upgrade).Select(r => r.item).Distinct())
		{
			ItemDrop resItem = objectDB.GetItemPrefab(name)?.GetComponent<ItemDrop>();
			if (!resItem)
			{
				missing.Add(name);
				continue;
			}

			resources.Add(new Piece.Requirement
			{
				m_resItem = resItem!,
				m_amount = craft.FirstOrDefault(r => r.item == name).amount,
				m_amountPerLevel = upgrade.FirstOrDefault(r => r.item == name).amount,
				m_recover = true,
			});
		}

		if (missing.Count > 0)
		{
			logger.LogWarning($"{Prefab.name}: the game has no {string.Join(", ", missing)}; left out of its recipe.");
		}

		recipe!.m_craftingStation = ZNetScene.instance.GetPrefab(stationConfig?.Value ?? Crafting.station)?.GetComponent<CraftingStation>();
		recipe.m_minStationLevel = levelConfig?.Value ?? Crafting.level;
		recipe.m_amount = CraftAmount;
		recipe.m_resources = resources.ToArray();
	}
}

public static class PrefabManager
{
	private static readonly Dictionary<(Assembly, string), AssetBundle> bundles = new();
	private static readonly List<GameObject> prefabs = new();

	static PrefabManager()
	{
		Harmony harmony = new("org.bepinex.helpers.ItemManager");
		harmony.Patch(AccessTools.DeclaredMethod(typeof(ZNetScene), nameof(ZNetScene.Awake)), postfix: new HarmonyMethod(AccessTools.DeclaredMethod(typeof(PrefabManager), nameof(Patch_ZNetSceneAwake))));
		harmony.Patch(AccessTools.DeclaredMethod(typeof(ObjectDB), nameof(ObjectDB.Awake)), postfix: new HarmonyMethod(AccessTools.DeclaredMethod(typeof(PrefabManager), nameof(Patch_ObjectDBAwake)), Priority.First));
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static AssetBundle RegisterAssetBundle(string assetBundleFileName) => LoadBundle(assetBundleFileName, Assembly.GetCallingAssembly());

	public static GameObject RegisterPrefab(AssetBundle assets, string prefabName)
	{
		GameObject prefab = assets.LoadAsset<GameObject>(prefabName) ?? throw new ArgumentException($"The bundle holds no prefab {prefabName}.");
		prefabs.Add(prefab);
		return prefab;
	}

	internal static AssetBundle LoadBundle(string assetBundleFileName, Assembly assembly)
	{
		if (!bundles.TryGetValue((assembly, assetBundleFileName), out AssetBundle bundle))
		{
			string resource = assembly.GetManifestResourceNames().Single(n => n.EndsWith(assetBundleFileName));
			bundles[(assembly, assetBundleFileName)] = bundle = AssetBundle.LoadFromStream(assembly.GetManifestResourceStream(resource));
		}

		return bundle;
	}

	private static void Patch_ZNetSceneAwake(ZNetScene __instance) => __instance.m_prefabs.AddRange(prefabs.Where(p => !__instance.m_prefabs.Contains(p)));

	private static void Patch_ObjectDBAwake(ObjectDB __instance)
	{
		__instance.m_items.AddRange(Item.registeredItems.Select(i => i.Prefab).Where(p => !__instance.m_items.Contains(p)));
		foreach (Item item in Item.registeredItems)
		{
			item.AddRecipe(__instance);
		}
	}
}
