/*
 * Checks, against the one world that Game starts and every test shares, that the plug-in's items
 * reach the object database and the scene with their recipes. It also checks that a material the
 * game lacks is dropped from a recipe and logged, and that editing crafting costs in the cfg file
 * rebuilds that recipe. Each test reads Game.StartLog first, so whichever runs first starts the
 * world.
 */
using Xunit;

namespace Armory.Tests;

public class ItemTests
{
	[Fact]
	public void ItemsPrefabsAndRecipesReachTheGame()
	{
		_ = Game.StartLog;
		// Counting the distinct items behind the recipes and finding 116 again proves that no two
		// of the 116 recipes craft the same item.
		List<GameObject> items = ObjectDB.instance.m_recipes.Select(r => r.m_item.gameObject).Distinct().ToList();
		Assert.Equal(116, ObjectDB.instance.m_recipes.Count);
		Assert.Equal(116, items.Count);
		Assert.All(items, item => Assert.EndsWith("_TW", item.name));
		Assert.All(items, item => Assert.Contains(item, ObjectDB.instance.m_items));
		Assert.All(items, item => Assert.Contains(item, ZNetScene.instance.m_prefabs));
		Assert.All(new[] { "vfx_smelter_addfuel_TW", "vfx_smelter_addore_TW", "vfx_smelter_produce_TW", "sfx_smelter_add_TW", "sfx_smelter_produce_TW", "sfx_chest_open_TW", "sfx_chest_close_TW", "CargoCrate_TW" },
			name => Assert.NotNull(ZNetScene.instance.GetPrefab(name)));

		Recipe vigorous = Game.RecipeOf("HelmetVigorous_TW");
		Assert.Same(ZNetScene.instance.GetPrefab("Armory_TW")!.GetComponent<CraftingStation>(), vigorous.m_craftingStation);
		Assert.Equal((1, 1), (vigorous.m_minStationLevel, vigorous.m_amount));
		// Each requirement reads as name amount/amountPerLevel: the bronze helmet is consumed once
		// and never per level, while DeerHide 0/1 costs nothing on the first craft and one per
		// upgrade level.
		Assert.Equal("HelmetBronze 1/0, Bronze 6/3, BoneFragments 4/2, DeerHide 0/1", Game.Resources(vigorous.m_resources));
		Assert.All(vigorous.m_resources, r => Assert.True(r.m_recover));

		Recipe belt = Game.RecipeOf("BeltYmir_TW");
		Assert.Equal(("$piece_magetable", 2), (belt.m_craftingStation!.m_name, belt.m_minStationLevel));
	}

	[Fact]
	public void AMaterialTheGameLacksIsLeftOutAndLogged()
	{
		Assert.Contains("HelmetBlackBear_TW: the game has no TrollBone_TW", Game.StartLog);
		// The missing TrollBone_TW is simply absent here, and the recipe keeps the remaining two
		// materials in their order.
		Assert.Equal("DeerHide 6/3, Bronze 12/6", Game.Resources(Game.RecipeOf("HelmetBlackBear_TW").m_resources));
	}

	[Fact]
	public void EditingCraftingCostsInTheFileRebuildsThatRecipe()
	{
		_ = Game.StartLog;
		// Waiting for three resources works because the rebuilt list holds the new Coal entry plus
		// the two upgrade-only entries whose first-craft amount is 0.
		Game.EditConfig("CapeTrollBlack_TW", "Crafting Costs", "Coal:1", () => Game.RecipeOf("CapeTrollBlack_TW").m_resources.Length == 3);
		Assert.Equal("Coal 1/3, TrollHide 0/3, BoneFragments 0/2", Game.Resources(Game.RecipeOf("CapeTrollBlack_TW").m_resources));
		Assert.Equal("$piece_workbench", Game.RecipeOf("CapeTrollBlack_TW").m_craftingStation!.m_name);
	}
}
