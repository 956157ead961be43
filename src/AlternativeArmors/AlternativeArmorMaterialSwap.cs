/*
 * Once per session, on the first player spawn, rewrites the recipes of three armor items so one
 * ingredient becomes another item with new creation and per-level amounts, each only when its
 * creature prefab is loaded. A static flag blocks repeats, and the main menu's Awake clears it so
 * a later spawn applies the swaps again.
 */
using HarmonyLib;
using UnityEngine;

namespace AlternativeArmors;

public class AlternativeArmorMaterialSwap
{
	[HarmonyPatch(typeof(Player), nameof(Player.OnSpawned))]
	[HarmonyPriority(Priority.Last)]
	private static class Player_OnSpawned_Patch_AlternativeArmorMaterialSwap
	{
		public static bool FirstInit;

		/// <summary>
		/// Returns without change if the creature, item or recipe is missing; matching requirements
		/// are edited in place inside the ObjectDB recipe.
		/// </summary>
		private static void ReplaceItem(string monsterName, string itemName, string itemIWantToReplace, string itemIWillReplaceTo, int quantityForCreation, int quantityForUpgrade)
		{
			if (!ZNetScene.instance.GetPrefab(monsterName))
			{
				return;
			}

			GameObject template = ObjectDB.instance.GetItemPrefab(itemName);
			if (!template)
			{
				return;
			}

			Recipe templateRecipe = ObjectDB.instance.GetRecipe(template.GetComponent<ItemDrop>().m_itemData);
			if (!templateRecipe)
			{
				return;
			}

			foreach (Piece.Requirement resource in templateRecipe.m_resources)
			{
				if (resource.m_resItem.name == itemIWantToReplace)
				{
					// The replacement item must exist in ObjectDB. For example, DeerHide becomes
					// FoxPelt_TW, needing 3 to craft and 2 per upgrade level.
					resource.m_resItem = ObjectDB.instance.GetItemPrefab(itemIWillReplaceTo).GetComponent<ItemDrop>();
					resource.m_amount = quantityForCreation;
					resource.m_amountPerLevel = quantityForUpgrade;
				}
			}
		}

		[HarmonyPriority(Priority.Last)]
		private static void Postfix(Player __instance)
		{
			if (FirstInit)
			{
				return;
			}

			FirstInit = true;

			ReplaceItem("Fox_TW", "ArmorLeatherLegs_TW", "DeerHide", "FoxPelt_TW", 3, 2);
			ReplaceItem("Fox_TW", "ArmorLeatherChest_TW", "LeatherScraps", "FoxPelt_TW", 3, 2);
			ReplaceItem("GrizzlyBear_TW", "ArmorVidarChest_TW", "WolfPelt", "GrizzlyBearPelt_TW", 4, 2);
		}

		[HarmonyPatch(typeof(FejdStartup), nameof(FejdStartup.Awake))]
		private static class FejdStartup_Awake_Patch
		{
			private static void Postfix(FejdStartup __instance)
			{
				FirstInit = false;
			}
		}
	}
}
