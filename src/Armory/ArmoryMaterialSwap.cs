using HarmonyLib;
using UnityEngine;

namespace Armory;

public class ArmoryMaterialSwap
{
	/// <summary>
	/// Postfix on Player.OnSpawned, given last priority among patches, that edits crafting recipes
	/// in place the first time a player spawns.
	/// </summary>
	[HarmonyPatch(typeof(Player), "OnSpawned")]
	[HarmonyPriority(Priority.Last)]
	private static class Player_OnSpawned_Patch_ArmoryMaterialSwap
	{
		/// <summary>
		/// Shared with the nested FejdStartup patch: set here after the first run, cleared when
		/// FejdStartup.Awake runs, so the edits run once per pass through startup.
		/// </summary>
		public static bool FirstInit;

		/// <summary>
		/// Quietly does nothing if the monster prefab, the item prefab or the item's recipe is not
		/// found; otherwise it rewrites each requirement of that recipe matching by name.
		/// </summary>
		private static void ReplaceItem(string monsterName, string itemName, string itemIWantToReplace, string itemIWillReplaceTo, int quantityForCreation, int quantityForUpgrade)
		{
			if (!ZNetScene.instance.GetPrefab(monsterName))
			{
				return;
			}

			GameObject itemPrefab = ObjectDB.instance.GetItemPrefab(itemName);
			if (!itemPrefab)
			{
				return;
			}
			Recipe recipe = ObjectDB.instance.GetRecipe(itemPrefab.GetComponent<ItemDrop>().m_itemData);
			if (!recipe)
			{
				return;
			}
			foreach (Piece.Requirement resource in recipe.m_resources)
			{
				// Compares the prefab name, so every requirement with that name is swapped, each
				// to the same item and amounts.
				if (resource.m_resItem.name == itemIWantToReplace)
				{
					resource.m_resItem = ObjectDB.instance.GetItemPrefab(itemIWillReplaceTo).GetComponent<ItemDrop>();
					// Creation amount is for level 1; the per-level amount is charged per upgrade,
					// for example 3 and 2 here.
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

			ReplaceItem("BlackBear_TW", "HelmetBlackBear_TW", "TrollBone_TW", "TrophyBlackBear_TW", 1, 0);
			// Same helmet recipe as the line above, but a different requirement, so both edits
			// apply.
			ReplaceItem("BlackBear_TW", "HelmetBlackBear_TW", "DeerHide", "BlackBearPelt_TW", 6, 3);

			ReplaceItem("GrizzlyBear_TW", "HelmetGrizzlyBear_TW", "Obsidian", "TrophyGrizzlyBear_TW", 1, 0);
			ReplaceItem("GrizzlyBear_TW", "HelmetGrizzlyBear_TW", "WolfPelt", "GrizzlyBearPelt_TW", 10, 5);

			ReplaceItem("ArcticBear_TW", "HelmetArcticBear_TW", "FrozenClaw_TW", "TrophyArcticBear_TW", 1, 1);
			
			ReplaceItem("Razorback_TW", "HelmetRazorback_TW", "TrophyBoar", "TrophyRazorback_TW", 1, 0);

			ReplaceItem("SummonedImp_TW", "BeltYmir_TW", "DemonicEssence_TW", "ReginEssence_TW", 6, 0);
			ReplaceItem("SummonedImp_TW", "HelmetUllr_TW", "DemonicEssence_TW", "ReginEssence_TW", 8, 4);
			ReplaceItem("SummonedImp_TW", "ArmorUllrChest_TW", "DemonicEssence_TW", "ReginEssence_TW", 10, 5);
			ReplaceItem("SummonedImp_TW", "ArmorUllrLegs_TW", "DemonicEssence_TW", "ReginEssence_TW", 8, 4);
		}

		[HarmonyPatch(typeof(FejdStartup), "Awake")]
		private static class FejdStartup_Awake_Patch
		{
			private static void Postfix(FejdStartup __instance)
			{
				// Clearing the flag lets the recipe edits run again on the next spawn.
				FirstInit = false;
			}
		}
	}
}
