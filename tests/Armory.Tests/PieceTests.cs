/*
 * Checks the armory build piece the plug-in registers. It must sit in the hammer's table under a
 * Warfare tab, need the forge and carry its default costs. The tests also check that it follows
 * edits to its costs and category in the cfg file, and that registered prefabs get the creature
 * shader when the scene wakes. Armory and Hammer look the live objects up in the shared world on
 * every read, so they see what the config edits change. Each test that edits the file sets the
 * value back, so later tests find the defaults.
 */
using PieceManager;
using Xunit;

namespace Armory.Tests;

public class PieceTests
{
	private static Piece Armory => ZNetScene.instance.GetPrefab("Armory_TW")!.GetComponent<Piece>()!;

	private static PieceTable Hammer => ObjectDB.instance.GetItemPrefab("Hammer")!.GetComponent<ItemDrop>()!.m_itemData.m_shared.m_buildPieces!;

	[Fact]
	public void TheHammerBuildsTheArmoryAtTheForgeInTheWarfareTab()
	{
		_ = Game.StartLog;
		Assert.Contains(Armory.gameObject, Hammer.m_pieces);
		// Categories and labels are parallel lists: the label sits at the same index as the
		// piece's category.
		Assert.Equal("Warfare", Hammer.m_categoryLabels[Hammer.m_categories.IndexOf(Armory.m_category)]);
		Assert.Same(ZNetScene.instance.GetPrefab("forge")!.GetComponent<CraftingStation>(), Armory.m_craftingStation);
		Assert.Equal("Stone 20, BronzeNails 40, Bronze 10, SurtlingCore 5, TrophyEikthyr 1", string.Join(", ", Armory.m_resources.Select(r => $"{r.m_resItem.name} {r.m_amount}")));
		Assert.All(Armory.m_resources, r => Assert.True(r.m_recover));
	}

	[Fact]
	public void EditingItsCostsInTheFileChangesThePiece()
	{
		_ = Game.StartLog;
		try
		{
			// Two name:amount:recover entries are written, but the wait is for one. Only Stone
			// remains, with amount 5 and recover false.
			Game.EditConfig("Armory_TW", "Crafting Costs", "Stone:5:False,Resin:2:True", () => Armory.m_resources.Length == 1);
			Assert.Equal(("Stone", 5, false), (Armory.m_resources[0].m_resItem.name, Armory.m_resources[0].m_amount, Armory.m_resources[0].m_recover));
		}
		finally
		{
			Game.EditConfig("Armory_TW", "Crafting Costs", "Stone:20:True,BronzeNails:40:True,Bronze:10:True,SurtlingCore:5:True,TrophyEikthyr:1:True", () => Armory.m_resources.Length == 5);
		}
	}

	[Fact]
	public void ACustomCategoryKeepsItsValueAndItsOneTab()
	{
		_ = Game.StartLog;
		Piece.PieceCategory warfare = Armory.m_category;
		Assert.True((int)warfare > (int)Enum.GetValues<Piece.PieceCategory>().Max());
		Game.EditConfig("Armory_TW", "Build Table Category", "Furniture", () => Armory.m_category == Piece.PieceCategory.Furniture);
		Game.EditConfig("Armory_TW", "Build Table Category", "Warfare", () => Armory.m_category == warfare);
		// Switching away and back must reuse the tab, leaving exactly one Warfare label.
		Assert.Single(Hammer.m_categoryLabels, "Warfare");
	}

	[Fact]
	public void RegisteredPrefabsGetTheCreatureShaderAtTheScenesAwake()
	{
		_ = Game.StartLog;
		foreach (string helmet in new[] { "HelmetFenrir_TW", "HelmetFenrirBM_TW", "HelmetFenrirCarapace_TW", "HelmetFenrirTyranium_TW" })
		{
			Assert.Equal("Custom/Creature", Assert.Single(ObjectDB.instance.GetItemPrefab(helmet)!.GetComponent<Renderer>().sharedMaterials).shader.name);
		}

		Material razorback = new(Shader.Find("Standard"));
		ObjectDB.instance.GetItemPrefab("HelmetRazorback_TW")!.AddComponent<Renderer>().sharedMaterials = new[] { razorback };
		ZNetScene.instance.Awake();
		// HelmetRazorback_TW gets its renderer only now. Running the scene's Awake again leaves
		// its Standard shader, so the swap does not reach a material added after start.
		Assert.Equal("Standard", razorback.shader.name);
	}

	[Fact]
	public void TheCategoryListKeepsEntriesInOrder()
	{
		// Needs no world: Misc keeps an empty custom name, and a string becomes Custom carrying
		// that name, in the order added.
		BuildingPieceCategoryList list = new();
		list.Add(BuildPieceCategory.Misc);
		list.Add("Warfare");
		Assert.Equal(new[] { (BuildPieceCategory.Misc, ""), (BuildPieceCategory.Custom, "Warfare") }, list.BuildPieceCategories.Select(c => (c.Category, c.custom)));
	}
}
