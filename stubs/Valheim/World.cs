// Stand-in for the game's scene, item database, player, crafting and start screen: plain bodies, as a game would do
// them. The methods the plug-ins patch are never inlined, so their patches run whoever calls them.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;

public class ZNetScene : MonoBehaviour
{
	public static ZNetScene instance { get; private set; }

	public List<GameObject> m_prefabs = new();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake() => instance = this;

	public GameObject GetPrefab(string name) => m_prefabs.FirstOrDefault(p => p.name == name);
}

public class ObjectDB : MonoBehaviour
{
	public static ObjectDB instance { get; private set; }

	public List<GameObject> m_items = new();
	public List<Recipe> m_recipes = new();

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake() => instance = this;

	public GameObject GetItemPrefab(string name) => m_items.FirstOrDefault(i => i.name == name);

	public Recipe GetRecipe(ItemDrop.ItemData item) => m_recipes.FirstOrDefault(r => r.m_item && r.m_item.m_itemData.m_shared.m_name == item.m_shared.m_name);
}

public class FejdStartup : MonoBehaviour
{
	[MethodImpl(MethodImplOptions.NoInlining)]
	public void Awake()
	{
	}
}

public class Player : MonoBehaviour
{
	public static Player m_localPlayer;

	private readonly Inventory m_inventory = new();

	public Inventory GetInventory() => m_inventory;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void OnSpawned() => m_localPlayer = this;
}

public class Inventory
{
	private readonly List<ItemDrop.ItemData> m_inventory = new();

	public void AddItem(ItemDrop.ItemData item) => m_inventory.Add(item);

	/// <summary>
	/// Each item entry counts as one unit, since there are no stacks here, while the game takes the
	/// amount from stack sizes.
	/// </summary>
	public void RemoveItem(string name, int amount)
	{
		foreach (ItemDrop.ItemData item in m_inventory.Where(i => i.m_shared.m_name == name).Take(amount).ToList())
		{
			m_inventory.Remove(item);
		}
	}

	public ItemDrop.ItemData GetItem(string name, int quality = -1, bool isPrefabName = false) =>
		m_inventory.FirstOrDefault(i => (isPrefabName ? i.m_dropPrefab?.name : i.m_shared.m_name) == name && (quality < 0 || i.m_quality == quality));
}

public class InventoryGui : MonoBehaviour
{
	public Recipe m_craftRecipe;

	[MethodImpl(MethodImplOptions.NoInlining)]
	public void DoCrafting(Player player)
	{
		Inventory inventory = player.GetInventory();
		foreach (Piece.Requirement requirement in m_craftRecipe.m_resources)
		{
			inventory.RemoveItem(requirement.m_resItem.m_itemData.m_shared.m_name, requirement.m_amount);
		}

		inventory.AddItem(m_craftRecipe.m_item.m_itemData.Clone());
	}
}

public class Localization
{
	private readonly Dictionary<string, string> m_translations = new();

	public static Localization instance { get; } = new();

	public void AddWord(string key, string value) => m_translations[key] = value;

	public string Localize(string text) => Regex.Replace(text, @"\$(\w+)", m => m_translations.TryGetValue(m.Groups[1].Value, out string word) ? word : m.Value);
}
