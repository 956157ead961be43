using System.Reflection;
using AlternativeArmors;
using BepInEx;
using BepInEx.Bootstrap;
using HarmonyLib;
using Jewelcrafting;
using Xunit;

namespace Armory.Tests;

public class PatchTests
{
	/// <summary>
	/// Builds a bare prefab whose extension points at the CraftingStation of the named scene
	/// prefab. Game.Place then clones it, so every placed copy is named name plus (Clone), and that
	/// name is what the duplicate check compares.
	/// </summary>
	private static GameObject Extension(string name, string station, bool stack = false)
	{
		GameObject prefab = new(name);
		StationExtension extension = prefab.AddComponent<StationExtension>();
		extension.m_craftingStation = ZNetScene.instance.GetPrefab(station)!.GetComponent<CraftingStation>()!;
		extension.m_stack = stack;
		return prefab;
	}

	/// <summary>
	/// Reading StartLog first makes sure the world exists before the lists are emptied. Otherwise a
	/// later start would refill them.
	/// </summary>
	private static void ClearWorld()
	{
		_ = Game.StartLog;
		CraftingStation.m_allStations.Clear();
		StationExtension.m_allExtensions.Clear();
	}

	[Fact]
	public void TheArmoryCountsForgeExtensionsWithin30Metres()
	{
		ClearWorld();
		CraftingStation armory = Game.Place<CraftingStation>(ZNetScene.instance.GetPrefab("Armory_TW")!, 0);
		GameObject anvils = Extension("forge_ext1", "forge"), bellows = Extension("forge_ext2", "forge"), far = Extension("forge_ext3", "forge");
		GameObject stacking = Extension("forge_ext4", "forge", stack: true), chopping = Extension("piece_workbench_ext1", "piece_workbench");
		StationExtension[] counted = { Game.Place<StationExtension>(anvils, 10), Game.Place<StationExtension>(bellows, 29), Game.Place<StationExtension>(stacking, 2), Game.Place<StationExtension>(stacking, 3) };
		Game.Place<StationExtension>(anvils, 12);
		Game.Place<StationExtension>(far, 31);
		Game.Place<StationExtension>(chopping, 1);

		List<StationExtension> extensions = new();
		StationExtension.FindExtensions(armory, armory.transform.position, extensions);
		// Both sides are sorted by x, so the check compares which extensions were found, not the
		// order they were found in.
		Assert.Equal(counted.OrderBy(e => e.transform.position.x), extensions.OrderBy(e => e.transform.position.x));
	}

	[Fact]
	public void AForgeExtensionFindsTheForgeElseTheArmory()
	{
		ClearWorld();
		StationExtension extension = Game.Place<StationExtension>(Extension("forge_ext1", "forge"), 10);
		CraftingStation armory = Game.Place<CraftingStation>(ZNetScene.instance.GetPrefab("Armory_TW")!, 35);
		// The armory sits 25 metres from the extension, beyond the 5-metre default range, and with
		// no forge placed it is the station returned.
		Assert.Same(armory, extension.FindClosestStationInRange(extension.transform.position));

		CraftingStation forge = Game.Place<CraftingStation>(ZNetScene.instance.GetPrefab("forge")!, 38);
		// The forge at 38 is 28 metres away, farther than the armory, yet it wins once placed, so
		// a forge takes precedence over a nearer armory.
		Assert.Same(forge, extension.FindClosestStationInRange(extension.transform.position));
	}

	[Fact]
	public void DisableRecipesArmoryRunsAtObjectDBsAwakeAndDisablesNone()
	{
		_ = Game.StartLog;
		Assert.Contains(Harmony.GetPatchInfo(AccessTools.Method(typeof(ObjectDB), nameof(ObjectDB.Awake))).Postfixes, p => p.PatchMethod.DeclaringType!.Name == "DisableRecipesArmory");
		// Every recipe still enabled after start shows the postfix ran without turning any recipe
		// off.
		Assert.All(ObjectDB.instance.m_recipes, r => Assert.True(r.m_enabled));
	}

	[Theory]
	[InlineData(true, 1)]
	[InlineData(true, 3)]
	[InlineData(false, 1)]
	public void UpgradingKeepsTheGemsOnlyWithJewelcrafting(bool jewelcrafting, int quality)
	{
		_ = Game.StartLog;
		PluginInfo gemMod = Chainloader.PluginInfos[JewelcraftingPlugin.GUID];
		if (!jewelcrafting)
		{
			Chainloader.PluginInfos.Remove(JewelcraftingPlugin.GUID);
		}

		try
		{
			// Sets the static field directly instead of calling OnSpawned, which the plug-in
			// patches for the pelt swap.
			Player.m_localPlayer = new GameObject("Player").AddComponent<Player>();
			// A clone, so the gems set next land on this copy and not on the prefab's item data,
			// which the last assertion expects to have none. Quality 1 and 3 show that the
			// starting level makes no difference.
			ItemDrop.ItemData rogue = ObjectDB.instance.GetItemPrefab("HelmetRogue_TW")!.GetComponent<ItemDrop>()!.m_itemData.Clone();
			rogue.m_quality = quality;
			API.SetGems(rogue, new List<API.GemInfo> { new("Ruby"), new("Emerald") });
			Player.m_localPlayer.GetInventory().AddItem(rogue);
			InventoryGui gui = new GameObject("InventoryGui").AddComponent<InventoryGui>();
			gui.m_craftRecipe = Game.RecipeOf("HelmetRogueIron_TW");
			gui.DoCrafting(Player.m_localPlayer);

			ItemDrop.ItemData crafted = Player.m_localPlayer.GetInventory().GetItem("$item_helmetrogueiron_tw")!;
			Assert.Equal(jewelcrafting ? new[] { "Ruby", "Emerald" } : Array.Empty<string>(), API.GetGems(crafted).Select(g => g.gemPrefab));
			Assert.Empty(API.GetGems(gui.m_craftRecipe.m_item.m_itemData));
		}
		finally
		{
			// Restored even when an assertion fails, since the plug-in list is static and shared
			// by every later test.
			Chainloader.PluginInfos[JewelcraftingPlugin.GUID] = gemMod;
		}
	}

	[Fact]
	public void PeltsAreSwappedOnTheFirstSpawnWhenTheirCreatureIsInTheScene()
	{
		_ = Game.StartLog;
		const string untouched = "ArmorLeatherLegs 1/0, LeatherScraps 6/3, DeerHide 3/2";
		Assert.Equal(untouched, Game.Resources(Game.RecipeOf("ArmorLeatherLegs_TW").m_resources));

		Example.GameHost.AddItem("FoxPelt_TW");
		ZNetScene.instance.m_prefabs.Add(new GameObject("Fox_TW"));
		new GameObject("Player").AddComponent<Player>().OnSpawned();
		// A spawn right after adding the pelt and its creature leaves the recipe unchanged.
		Assert.Equal(untouched, Game.Resources(Game.RecipeOf("ArmorLeatherLegs_TW").m_resources));

		new GameObject("_StartScreen").AddComponent<FejdStartup>().Awake();
		new GameObject("Player").AddComponent<Player>().OnSpawned();
		// Only after the start screen's Awake does the next spawn swap DeerHide for FoxPelt_TW,
		// keeping the 3/2 amounts, and the chest recipe changes the same way.
		Assert.Equal("ArmorLeatherLegs 1/0, LeatherScraps 6/3, FoxPelt_TW 3/2", Game.Resources(Game.RecipeOf("ArmorLeatherLegs_TW").m_resources));
		Assert.Equal("ArmorLeatherChest 1/0, DeerHide 6/3, FoxPelt_TW 3/2", Game.Resources(Game.RecipeOf("ArmorLeatherChest_TW").m_resources));
	}

	[Fact]
	public void TheAlternativeSwapIsAppliedByTheSamePatchAll()
	{
		_ = Game.StartLog;
		foreach (MethodInfo patched in new[] { AccessTools.Method(typeof(Player), nameof(Player.OnSpawned)), AccessTools.Method(typeof(FejdStartup), nameof(FejdStartup.Awake)) })
		{
			// StartsWith on the full name also accepts patch classes nested inside
			// AlternativeArmorMaterialSwap, whose full names continue with a plus sign. The owner
			// check ties them to the Armory's Harmony id.
			Assert.Contains(Harmony.GetPatchInfo(patched).Postfixes, p => p.owner == "Tellarix.Armory" && p.PatchMethod.DeclaringType!.FullName!.StartsWith(typeof(AlternativeArmorMaterialSwap).FullName!));
		}
	}
}
