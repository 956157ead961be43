// Starts the plug-in as the game would and prints what the game holds afterwards.
using Armory;
using BepInEx;
using Example;
using Jewelcrafting;

// Runs the plug-ins the way the game would, then prints what the game holds. The config folder is
// set first because each plug-in's constructor builds its config file path from Paths.ConfigPath.
// The gem mod is loaded before the armory plug-in, so its API reports loaded during the armory's
// Awake. StartWorld then fires the Awake patches that add prefabs, items, recipes and hammer
// pieces.
Paths.ConfigPath = Path.Combine(AppContext.BaseDirectory, "BepInEx", "config");
GameHost.BuildScene();
GameHost.LoadPlugin<JewelcraftingPlugin>();
GameHost.LoadPlugin<ArmoryPlugin>();
GameHost.StartWorld();

ObjectDB objectDB = ObjectDB.instance;
Console.WriteLine();
Console.WriteLine($"Config file: {Path.Combine(Paths.ConfigPath, "Tellarix.Armory.cfg")}");
Console.WriteLine($"Scene prefabs: {ZNetScene.instance.m_prefabs.Count}, items: {objectDB.m_items.Count}, recipes: {objectDB.m_recipes.Count}");
Console.WriteLine($"Localize(\"$piece_armory_TW\"): {Localization.instance.Localize("$piece_armory_TW")}");

foreach (Piece piece in GameHost.HammerPieces.m_pieces.Select(p => p.GetComponent<Piece>()!))
{
	// Labels are stored in the same order as m_categories, so the category's index picks its tab
	// label, custom tabs included.
	string category = GameHost.HammerPieces.m_categoryLabels[GameHost.HammerPieces.m_categories.IndexOf(piece.m_category)];
	Console.WriteLine($"Hammer piece {piece.name}: tab {category}, station {piece.m_craftingStation?.m_name}, costs {string.Join(", ", piece.m_resources.Select(r => $"{r.m_resItem.name} {r.m_amount}{(r.m_recover ? " (recovered)" : "")}"))}");
}

// The ! operators assume the helmet prefab and its recipe exist once the world has started; if
// either is missing, this line throws.
Recipe recipe = objectDB.GetRecipe(objectDB.GetItemPrefab("HelmetVigorous_TW")!.GetComponent<ItemDrop>()!.m_itemData)!;
Console.WriteLine($"Recipe {recipe.m_item.name}: station {recipe.m_craftingStation?.m_name} level {recipe.m_minStationLevel}, amount {recipe.m_amount}, " +
	$"resources (craft/per level) {string.Join(", ", recipe.m_resources.Select(r => $"{r.m_resItem.name} {r.m_amount}/{r.m_amountPerLevel}"))}");
