// Stand-in for the game's item, recipe and build-piece classes: public fields as the game names them, no logic
// beyond what the plug-in's patches sit on.
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
	public ItemData m_itemData = new();

	public class ItemData
	{
		public SharedData m_shared = new();
		public int m_quality = 1;
		public GameObject m_dropPrefab;
		public Dictionary<string, string> m_customData = new();

		public ItemData Clone()
		{
			ItemData clone = (ItemData)MemberwiseClone();
			clone.m_customData = new Dictionary<string, string>(m_customData);
			return clone;
		}

		public class SharedData
		{
			public string m_name = "";
			public PieceTable m_buildPieces;
		}
	}
}

public class Recipe : ScriptableObject
{
	public ItemDrop m_item;
	public int m_amount = 1;
	public bool m_enabled = true;
	public CraftingStation m_craftingStation;
	public int m_minStationLevel = 1;
	public Piece.Requirement[] m_resources = Array.Empty<Piece.Requirement>();
}

public class Piece : MonoBehaviour
{
	public string m_name = "";
	public PieceCategory m_category;
	public CraftingStation m_craftingStation;
	public Requirement[] m_resources = Array.Empty<Requirement>();

	/// <summary>
	/// Five categories only, without the game's Max and All members.
	/// </summary>
	public enum PieceCategory
	{
		Misc,
		Crafting,
		BuildingWorkbench,
		BuildingStonecutter,
		Furniture,
	}

	public class Requirement
	{
		public ItemDrop m_resItem;
		public int m_amount = 1;
		public int m_amountPerLevel = 1;
		public bool m_recover = true;
	}
}

public class PieceTable : MonoBehaviour
{
	public List<GameObject> m_pieces = new();
	public List<Piece.PieceCategory> m_categories = new();
	public List<string> m_categoryLabels = new();
}
