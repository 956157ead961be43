/*
 * Registers a crafting station build piece and a large set of armor items with their recipes, sets
 * up one server-synced configuration entry, and installs the Harmony patches that make the station
 * work. Awake does all of the registration in a fixed order: translations, the lock setting, the
 * station piece, the shared effect and sound prefabs, then every item recipe, and last the patches
 * and the config file watcher. The station is named "Armory_TW", and the item recipes and both
 * StationExtension patches refer to it by that name. The two StationExtension patches let forge
 * extensions placed near the station count toward its level. The crafting patch copies gem sockets
 * from the item being upgraded onto the crafted result when the gem plug-in is loaded, then clears
 * them again in a finalizer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using ItemManager;
using JetBrains.Annotations;
using Jewelcrafting;
using LocalizationManager;
using PieceManager;
using ServerSync;
using UnityEngine;
using static ItemManager.PrefabManager;

namespace Armory
{
    /// <summary>
    /// The plug-in identity is built from the constants below. Under BepInEx rules the hard
    /// dependency must be present or the plug-in will not load. The soft dependency only orders
    /// loading when that plug-in exists, so the crafting patch checks Jewelcrafting.API.IsLoaded at
    /// runtime instead of assuming it.
    /// </summary>
    [BepInPlugin(ModGUID, ModName, ModVersion)]
    [BepInDependency("org.bepinex.plugins.jewelcrafting", BepInDependency.DependencyFlags.SoftDependency)]
    [BepInDependency("Tellarix.Warfare", BepInDependency.DependencyFlags.HardDependency)]
    public class ArmoryPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// ModName also names the log source and becomes the display name that ServerSync shows for
        /// this plug-in's configuration.
        /// </summary>
        internal const string ModName = "Armory";
        /// <summary>
        /// Used for both the current and the minimum required version of the sync object, so any
        /// change here changes which peers are treated as compatible.
        /// </summary>
        internal const string ModVersion = "1.1.9";
        internal const string Author = "Tellarix";
        /// <summary>
        /// The GUID is "Author.ModName". It identifies the plug-in to BepInEx and also keys the
        /// Harmony instance and the ConfigSync instance, so changing it changes all three
        /// identities together.
        /// </summary>
        private const string ModGUID = Author + "." + ModName;
        /// <summary>
        /// Created with the GUID so that every patch applied by PatchAll at the end of Awake is
        /// grouped under this plug-in's id.
        /// </summary>
        private readonly Harmony _harmony = new(ModGUID);
        
        /// <summary>
        /// Matches the GUID plus ".cfg", which is the file name BepInEx gives a plug-in's Config.
        /// That is why the watcher filter below points at this plug-in's own settings file.
        /// </summary>
        private static string ConfigFileName = Author + "." + ModName + ".cfg";
        /// <summary>
        /// Joins the BepInEx config folder and the file name with the platform separator.
        /// ReadConfigValues uses it only to check that the file still exists before reloading.
        /// </summary>
        private static string ConfigFileFullPath = BepInEx.Paths.ConfigPath + Path.DirectorySeparatorChar + ConfigFileName;
        internal static string ConnectionError = "";
        /// <summary>
        /// A static log source, so the nested static patch classes can log without a plug-in
        /// instance. Messages appear under ModName.
        /// </summary>
        public static readonly ManualLogSource ArmoryLogger =
            BepInEx.Logging.Logger.CreateLogSource(ModName);
        /// <summary>
        /// One sync object for the whole plug-in. ModRequired is set and the minimum version equals
        /// the current version, so ServerSync expects a connecting peer to run this exact version.
        /// Entries created through the config helper register with it.
        /// </summary>
        private static readonly ConfigSync ConfigSync = new(ModGUID) { DisplayName = ModName, CurrentVersion = ModVersion, MinimumRequiredVersion = ModVersion, ModRequired = true };
        /// <summary>
        /// Assigned in Awake before anything reads it. The null-forgiving initializer only silences
        /// the nullable warning.
        /// </summary>
        private static ConfigEntry<Toggle> _serverConfigLocked = null!;
        private static ConfigEntry<Toggle> _recipeIsActiveConfig = null!;
        /// <summary>
        /// Stored in the config file by name as On or Off. The explicit values 1 and 0 fix the
        /// numeric form if the enum is ever cast.
        /// </summary>
        public enum Toggle
        {
            On = 1,
            Off = 0
        }

        /// <summary>
        /// A tag object that a configuration manager UI can find in a ConfigDescription's tags and
        /// read by field name. UsedImplicitly keeps analyzers from reporting the fields as unused,
        /// because they are only read through reflection.
        /// </summary>
        [UsedImplicitly]
        [AttributeUsage(AttributeTargets.Class | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event, Inherited = true, AllowMultiple = true)]
        private class ConfigurationManagerAttributes : Attribute
        {
            /// <summary>
            /// Nullable, so that leaving the field null means the UI keeps its own default sort
            /// position for the entry.
            /// </summary>
            [UsedImplicitly] public int? Order;
            /// <summary>
            /// Null leaves visibility to the UI's default; false would hide the entry from the
            /// settings window.
            /// </summary>
            [UsedImplicitly] public bool? Browsable;
            /// <summary>
            /// Overrides the section header shown in the UI when set; null keeps the config section
            /// name.
            /// </summary>
            [UsedImplicitly] public string? Category;
            /// <summary>
            /// A delegate the UI calls to draw the entry's editor instead of its built-in control
            /// for the value type.
            /// </summary>
            [UsedImplicitly] public Action<ConfigEntryBase>? CustomDrawer;
        }

        /// <summary>
        /// Runs once when BepInEx loads the plug-in. Everything the game needs is registered here
        /// before the patches go in, and the file watcher starts last so no reload can happen while
        /// entries are still being bound.
        /// </summary>
        public void Awake()
        {
            // Loads translations first, so that display tokens registered by the piece and items
            // that follow have text available.
            Localizer.Load();

            // Goes through the config helper, so the entry is bound, registered with ConfigSync
            // and marked synced. Its description therefore ends with " [Synced with Server]".
            _serverConfigLocked = config("1 - General", "Lock Configuration", Toggle.On,
                "If on, the configuration is locked and can be changed by server admins only.");
            // Makes this toggle the lock: while it is On, ServerSync lets only server admins
            // change synced values. It has to be registered before clients connect for the lock to
            // take effect.
            ConfigSync.AddLockingConfigEntry(_serverConfigLocked);

            
            // A PieceManager switch that writes the station's build requirements to the config
            // file, so server owners can change them without a rebuild.
            BuildPiece.ConfigurationEnabled = true;
            // Loads the prefab "Armory_TW" from the "armorystation" bundle. The items below come
            // from a different bundle, "armory". The prefab name is what recipes pass to
            // Crafting.Add and what the FindExtensions patch compares, in its "(Clone)" instance
            // form.
            BuildPiece armoryPiece = new("armorystation", "Armory_TW");
            // Puts the station under the "Warfare" category tab of the build menu.
            armoryPiece.Category.Set("Warfare");
            // The station can only be placed within range of a forge, because PieceManager
            // attaches the forge as the required crafting station for building it.
            armoryPiece.Crafting.Set(PieceManager.CraftingTable.Forge);
            // The third argument marks each cost as recoverable, so deconstructing the station
            // refunds it. The full cost is 20 stone, 40 bronze nails, 10 bronze, 5 surtling cores
            // and 1 Eikthyr trophy.
            armoryPiece.RequiredItems.Add("Stone", 20, true);
            armoryPiece.RequiredItems.Add("BronzeNails", 40, true);
            armoryPiece.RequiredItems.Add("Bronze", 10, true);
            armoryPiece.RequiredItems.Add("SurtlingCore", 5, true);
            // The trophy is consumed at placement and refunded like the other costs because
            // recover is true.
            armoryPiece.RequiredItems.Add("TrophyEikthyr", 1, true);

            // Registers effect and sound prefabs from the "armory" bundle by name, so that objects
            // referring to them, such as the station's fuel and ore effects, can find them at
            // runtime. Each line asks for the same bundle name again.
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "vfx_smelter_addfuel_TW");
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "vfx_smelter_addore_TW");
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "vfx_smelter_produce_TW");
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "sfx_smelter_add_TW");
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "sfx_smelter_produce_TW");
            // The chest open and close sounds are registered the same way. Nothing else in this
            // file uses them.
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "sfx_chest_open_TW");
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "sfx_chest_close_TW");
            // Registered as a standalone prefab rather than as an item, so it gets no recipe and
            // does not appear in any crafting list.
            ItemManager.PrefabManager.RegisterPrefab(ItemManager.PrefabManager.RegisterAssetBundle("armory"), "CargoCrate_TW");
            
            // Helmet Razorback
            Item helmetRazorback = new("armory", "HelmetRazorback_TW");
            
            // Exposes only the recipe in the config file, not the item's stats. The same setting
            // is repeated for every item so server owners can retune any cost.
            helmetRazorback.Configurable = ItemManager.Configurability.Recipe;
            // "Armory_TW" must match the piece prefab name above, or the recipe points at a
            // station that does not exist. The 1 is the minimum station level, which a bare
            // station with no extensions already meets.
            helmetRazorback.Crafting.Add("Armory_TW", 1);
            // The first resource here is a material. The gem-keeping patch looks only at the first
            // resource, so it finds no socketed item for this recipe and does nothing.
            helmetRazorback.RequiredItems.Add("RazorbackLeather_TW", 8);
            helmetRazorback.RequiredItems.Add("RazorbackTusk_TW", 6);
            helmetRazorback.RequiredItems.Add("TrophyBoar", 2);
            // Upgrade costs are listed separately from the initial recipe. Here they are half of
            // the first two initial costs, 4 leather against 8 and 3 tusks against 6. The boar
            // trophy is needed only for the first craft.
            helmetRazorback.RequiredUpgradeItems.Add("RazorbackLeather_TW", 4);
            helmetRazorback.RequiredUpgradeItems.Add("RazorbackTusk_TW", 3);
            // One item per craft. Armor does not stack, so a larger value would produce several
            // separate pieces.
            helmetRazorback.CraftAmount = 1;
            
            // Razorback Chest
            Item armorRazorbackChest = new("armory", "ArmorRazorbackChest_TW");
            
            armorRazorbackChest.Configurable = ItemManager.Configurability.Recipe;
            // Crafted at station level 1, like the razorback helmet. The chest adds bronze, so
            // players need bronze before they can build the full set.
            armorRazorbackChest.Crafting.Add("Armory_TW", 1);
            armorRazorbackChest.RequiredItems.Add("RazorbackLeather_TW", 12);
            armorRazorbackChest.RequiredItems.Add("Bronze", 6);
            armorRazorbackChest.RequiredItems.Add("RazorbackTusk_TW", 2);
            // Upgrading takes 6 leather and 3 bronze and no tusks, although the initial craft uses
            // 2 tusks.
            armorRazorbackChest.RequiredUpgradeItems.Add("RazorbackLeather_TW", 6);
            armorRazorbackChest.RequiredUpgradeItems.Add("Bronze", 3);
            armorRazorbackChest.CraftAmount = 1;
            
            // Razorback Greaves
            Item armorRazorbackLegs = new("armory", "ArmorRazorbackLegs_TW");
            
            armorRazorbackLegs.Configurable = ItemManager.Configurability.Recipe;
            // Same station level as the chest. The leg piece costs 8 leather instead of 12; bronze
            // and tusk amounts are the same as the chest.
            armorRazorbackLegs.Crafting.Add("Armory_TW", 1);
            armorRazorbackLegs.RequiredItems.Add("RazorbackLeather_TW", 8);
            armorRazorbackLegs.RequiredItems.Add("Bronze", 6);
            armorRazorbackLegs.RequiredItems.Add("RazorbackTusk_TW", 2);
            armorRazorbackLegs.RequiredUpgradeItems.Add("RazorbackLeather_TW", 4);
            armorRazorbackLegs.RequiredUpgradeItems.Add("Bronze", 3);
            armorRazorbackLegs.CraftAmount = 1;
            
            // Helmet Black Bear
            Item helmetBlackBear = new("armory", "HelmetBlackBear_TW");
            
            helmetBlackBear.Configurable = ItemManager.Configurability.Recipe;
            // Needs station level 2, which is reached only through forge extensions counted by the
            // FindExtensions patch below.
            helmetBlackBear.Crafting.Add("Armory_TW", 2);
            helmetBlackBear.RequiredItems.Add("DeerHide", 6);
            helmetBlackBear.RequiredItems.Add("Bronze", 12);
            // TrollBone_TW is an item name from the required dependency. Names are resolved when
            // the game loads, so a misspelled name compiles without error and leaves the recipe
            // unusable.
            helmetBlackBear.RequiredItems.Add("TrollBone_TW", 4);
            helmetBlackBear.RequiredUpgradeItems.Add("DeerHide", 3);
            helmetBlackBear.RequiredUpgradeItems.Add("Bronze", 6);
            helmetBlackBear.CraftAmount = 1;
            
            // Helmet Grizzlybear
            Item helmetGrizzlyBear = new("armory", "HelmetGrizzlyBear_TW");
            
            helmetGrizzlyBear.Configurable = ItemManager.Configurability.Recipe;
            // Needs level 4, the highest level any recipe in this file asks for.
            helmetGrizzlyBear.Crafting.Add("Armory_TW", 4);
            helmetGrizzlyBear.RequiredItems.Add("WolfPelt", 8);
            helmetGrizzlyBear.RequiredItems.Add("Silver", 18);
            helmetGrizzlyBear.RequiredItems.Add("WolfFang", 6);
            // Obsidian is needed for the first craft only; the upgrade list covers pelts, silver
            // and fangs.
            helmetGrizzlyBear.RequiredItems.Add("Obsidian", 12);
            helmetGrizzlyBear.RequiredUpgradeItems.Add("WolfPelt", 4);
            helmetGrizzlyBear.RequiredUpgradeItems.Add("Silver", 9);
            helmetGrizzlyBear.RequiredUpgradeItems.Add("WolfFang", 3);
            helmetGrizzlyBear.CraftAmount = 1;
            
            // Helmet Arcticbear
            Item helmetArcticBear = new("armory", "HelmetArcticBear_TW");
            
            helmetArcticBear.Configurable = ItemManager.Configurability.Recipe;
            // Another level 4 recipe. All four materials come back in the upgrade list, at about
            // half the initial amounts: 6 of 12, 8 of 15, 6 of 12 and 8 of 15.
            helmetArcticBear.Crafting.Add("Armory_TW", 4);
            helmetArcticBear.RequiredItems.Add("ArcticBearPelt_TW", 12);
            helmetArcticBear.RequiredItems.Add("TyraniumBar_TW", 15);
            helmetArcticBear.RequiredItems.Add("FrozenFang_TW", 12);
            helmetArcticBear.RequiredItems.Add("FrozenClaw_TW", 15);
            helmetArcticBear.RequiredUpgradeItems.Add("ArcticBearPelt_TW", 6);
            helmetArcticBear.RequiredUpgradeItems.Add("TyraniumBar_TW", 8);
            helmetArcticBear.RequiredUpgradeItems.Add("FrozenFang_TW", 6);
            helmetArcticBear.RequiredUpgradeItems.Add("FrozenClaw_TW", 8);
            helmetArcticBear.CraftAmount = 1;
            
            // Helmet Ullr
            Item helmetUllr = new("armory", "HelmetUllr_TW");
            
            helmetUllr.Configurable = ItemManager.Configurability.Recipe;
            // The three Ullr pieces each cost 8 to 10 DemonicEssence_TW for the first craft and 6
            // per upgrade, so a full set takes 26 at first.
            helmetUllr.Crafting.Add("Armory_TW", 4);
            helmetUllr.RequiredItems.Add("DemonicEssence_TW", 8);
            helmetUllr.RequiredItems.Add("ArcticMammothTusk_TW", 20);
            helmetUllr.RequiredItems.Add("MinotaurHorn_TW", 20);
            // At 20 each, tusks, horns and black ice make up most of the helmet's cost; each
            // upgrade takes 8, 6 and 8 of them.
            helmetUllr.RequiredItems.Add("BlackIce_TW", 20);
            helmetUllr.RequiredUpgradeItems.Add("DemonicEssence_TW", 6);
            helmetUllr.RequiredUpgradeItems.Add("ArcticMammothTusk_TW", 8);
            helmetUllr.RequiredUpgradeItems.Add("MinotaurHorn_TW", 6);
            helmetUllr.RequiredUpgradeItems.Add("BlackIce_TW", 8);
            helmetUllr.CraftAmount = 1;
            
            // Ullr Chest
            Item armorUllrChest = new("armory", "ArmorUllrChest_TW");
            
            armorUllrChest.Configurable = ItemManager.Configurability.Recipe;
            armorUllrChest.Crafting.Add("Armory_TW", 4);
            armorUllrChest.RequiredItems.Add("DemonicEssence_TW", 10);
            // The chest draws on 30 scales, 30 fangs and 20 arctic bear pelts, the largest
            // single-item totals in the Ullr set.
            armorUllrChest.RequiredItems.Add("AshenScale_TW", 30);
            armorUllrChest.RequiredItems.Add("AshenFang_TW", 30);
            armorUllrChest.RequiredItems.Add("ArcticBearPelt_TW", 20);
            armorUllrChest.RequiredUpgradeItems.Add("DemonicEssence_TW", 6);
            armorUllrChest.RequiredUpgradeItems.Add("AshenScale_TW", 8);
            armorUllrChest.RequiredUpgradeItems.Add("AshenFang_TW", 6);
            armorUllrChest.RequiredUpgradeItems.Add("ArcticBearPelt_TW", 8);
            armorUllrChest.CraftAmount = 1;
            
            // Ullr Legs
            Item armorUllrLegs = new("armory", "ArmorUllrLegs_TW");
            
            armorUllrLegs.Configurable = ItemManager.Configurability.Recipe;
            armorUllrLegs.Crafting.Add("Armory_TW", 4);
            armorUllrLegs.RequiredItems.Add("DemonicEssence_TW", 8);
            // Two materials at 30 each. The upgrade amounts, 8 and 6, do not follow the half
            // pattern used by most other recipes.
            armorUllrLegs.RequiredItems.Add("FrozenClaw_TW", 30);
            armorUllrLegs.RequiredItems.Add("ArcticWolfPelt_TW", 30);
            armorUllrLegs.RequiredItems.Add("AshenFur_TW", 20);
            armorUllrLegs.RequiredUpgradeItems.Add("DemonicEssence_TW", 6);
            armorUllrLegs.RequiredUpgradeItems.Add("FrozenClaw_TW", 8);
            armorUllrLegs.RequiredUpgradeItems.Add("ArcticWolfPelt_TW", 6);
            armorUllrLegs.RequiredUpgradeItems.Add("AshenFur_TW", 8);
            armorUllrLegs.CraftAmount = 1;
            
            // Belt Ymir
            Item beltYmir = new("armory", "BeltYmir_TW");
            
            beltYmir.Configurable = ItemManager.Configurability.Recipe;
            // One of the few items built at the game's own mage table, level 2, instead of at the
            // plug-in's station. ItemManager.CraftingTable selects a built-in table.
            beltYmir.Crafting.Add(ItemManager.CraftingTable.MageTable, 2);
            // Consumes one existing strength belt, so the new belt replaces it rather than being
            // crafted from raw materials only.
            beltYmir.RequiredItems.Add("BeltStrength", 1);
            beltYmir.RequiredItems.Add("DemonicEssence_TW", 20);
            beltYmir.RequiredItems.Add("YmirRemains", 10);
            // No upgrade items are listed for the belt, so ItemManager adds no upgrade
            // requirements for it.
            beltYmir.CraftAmount = 1;
            
            // Cape Black Troll
            Item capeBlackTroll = new("armory", "CapeTrollBlack_TW");
            
            capeBlackTroll.Configurable = ItemManager.Configurability.Recipe;
            // Built at the workbench, level 2. The workbench has its own extensions, so the armory
            // patches do not affect this recipe.
            capeBlackTroll.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
            capeBlackTroll.RequiredItems.Add("TrollHide", 8);
            capeBlackTroll.RequiredItems.Add("Coal", 8);
            // Consumes the game's own troll hide cape. The patch below would move gems only if
            // that cape were the first resource, and here it is third.
            capeBlackTroll.RequiredItems.Add("CapeTrollHide", 1);
            capeBlackTroll.RequiredUpgradeItems.Add("TrollHide", 3);
            capeBlackTroll.RequiredUpgradeItems.Add("Coal", 3);
            // Bone fragments appear only in the upgrade list, where they replace the cape as an
            // ingredient.
            capeBlackTroll.RequiredUpgradeItems.Add("BoneFragments", 2);
            capeBlackTroll.CraftAmount = 1;

            // Helmet Leather
            Item helmetLeather = new("armory", "HelmetLeather_TW");
            
            helmetLeather.Configurable = ItemManager.Configurability.Recipe;
            // The leather set is built at the workbench, level 2, not at the armory.
            helmetLeather.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
            // The base helmet is the first resource, so when the gem plug-in is loaded, the gem
            // patch looks up the player's leather helmet by name and carries its gems onto this
            // result.
            helmetLeather.RequiredItems.Add("HelmetLeather", 1);
            helmetLeather.RequiredItems.Add("TrophyDeer", 1);
            helmetLeather.RequiredItems.Add("DeerHide", 4);
            // Leather scraps are needed for upgrades only; the first craft uses the trophy and 4
            // hides instead.
            helmetLeather.RequiredUpgradeItems.Add("LeatherScraps", 2);
            helmetLeather.RequiredUpgradeItems.Add("DeerHide", 2);
            helmetLeather.CraftAmount = 1;
            
            // Chest Leather
            Item armorLeatherChest = new("armory", "ArmorLeatherChest_TW");
            
            armorLeatherChest.Configurable = ItemManager.Configurability.Recipe;
            armorLeatherChest.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
            // The base chest comes first again, so any gems in it carry over to the new chest.
            armorLeatherChest.RequiredItems.Add("ArmorLeatherChest", 1);
            armorLeatherChest.RequiredItems.Add("DeerHide", 6);
            // The chest takes 6 hides and 3 scraps; the legs below reverse the weights with 6
            // scraps and 3 hides.
            armorLeatherChest.RequiredItems.Add("LeatherScraps", 3);
            armorLeatherChest.RequiredUpgradeItems.Add("LeatherScraps", 2);
            armorLeatherChest.RequiredUpgradeItems.Add("DeerHide", 3);
            armorLeatherChest.CraftAmount = 1;
            
            // Legs Leather
            Item armorLeatherLegs = new("armory", "ArmorLeatherLegs_TW");
            
            armorLeatherLegs.Configurable = ItemManager.Configurability.Recipe;
            armorLeatherLegs.Crafting.Add(ItemManager.CraftingTable.Workbench, 2);
            armorLeatherLegs.RequiredItems.Add("ArmorLeatherLegs", 1);
            // The upgrade cost of 3 scraps and 2 hides is roughly half of the initial amounts.
            armorLeatherLegs.RequiredItems.Add("LeatherScraps", 6);
            armorLeatherLegs.RequiredItems.Add("DeerHide", 3);
            armorLeatherLegs.RequiredUpgradeItems.Add("LeatherScraps", 3);
            armorLeatherLegs.RequiredUpgradeItems.Add("DeerHide", 2);
            armorLeatherLegs.CraftAmount = 1;
            
            // Helmet Rogue
            Item helmetRogueLeather = new("armory", "HelmetRogue_TW");
            
            helmetRogueLeather.Configurable = ItemManager.Configurability.Recipe;
            // Starts the Rogue line at station level 1. Each later Rogue helmet consumes the one
            // before it, from iron and silver up to black metal, carapace and tyranium.
            helmetRogueLeather.Crafting.Add("Armory_TW", 1);
            // The first resource is the game's troll leather helmet, which the gem patch inspects
            // for sockets.
            helmetRogueLeather.RequiredItems.Add("HelmetTrollLeather", 1);
            helmetRogueLeather.RequiredItems.Add("TrollHide", 8);
            helmetRogueLeather.RequiredItems.Add("GreydwarfEye", 8);
            helmetRogueLeather.RequiredUpgradeItems.Add("TrollHide", 4);
            helmetRogueLeather.RequiredUpgradeItems.Add("GreydwarfEye", 4);
            // Coal is needed only for upgrades and is not part of the first craft.
            helmetRogueLeather.RequiredUpgradeItems.Add("Coal", 3);
            helmetRogueLeather.CraftAmount = 1;
            
            // Rogue Chest
            Item armorRogueChest = new("armory", "ArmorRogueChest_TW");
            
            armorRogueChest.Configurable = ItemManager.Configurability.Recipe;
            armorRogueChest.Crafting.Add("Armory_TW", 1);
            // The troll leather chest is listed first, so its gems follow it into this chest.
            armorRogueChest.RequiredItems.Add("ArmorTrollLeatherChest", 1);
            armorRogueChest.RequiredItems.Add("BoneFragments", 10);
            armorRogueChest.RequiredItems.Add("TrollBone_TW", 2);
            // The upgrade asks for troll hide, which the initial recipe does not use; the first
            // craft takes bone fragments and troll bones instead.
            armorRogueChest.RequiredUpgradeItems.Add("TrollHide", 3);
            armorRogueChest.RequiredUpgradeItems.Add("BoneFragments", 4);
            armorRogueChest.RequiredUpgradeItems.Add("TrollBone_TW", 1);
            armorRogueChest.CraftAmount = 1;
            
            // Rogue Legs
            Item armorRogueLegs = new("armory", "ArmorRogueLegs_TW");
            
            armorRogueLegs.Configurable = ItemManager.Configurability.Recipe;
            armorRogueLegs.Crafting.Add("Armory_TW", 1);
            // The troll leather legs are consumed. Hide and deer hide upgrades are about half of
            // the 8 and 6 needed at first.
            armorRogueLegs.RequiredItems.Add("ArmorTrollLeatherLegs", 1);
            armorRogueLegs.RequiredItems.Add("TrollHide", 8);
            armorRogueLegs.RequiredItems.Add("DeerHide", 6);
            armorRogueLegs.RequiredUpgradeItems.Add("TrollHide", 4);
            armorRogueLegs.RequiredUpgradeItems.Add("BoneFragments", 3);
            armorRogueLegs.RequiredUpgradeItems.Add("DeerHide", 3);
            armorRogueLegs.CraftAmount = 1;
            
            // Helmet Iron
            Item helmetRogueIron = new("armory", "HelmetRogueIron_TW");
            
            helmetRogueIron.Configurable = ItemManager.Configurability.Recipe;
            // Level 2 is the first tier that needs at least one forge extension in range of the
            // station.
            helmetRogueIron.Crafting.Add("Armory_TW", 2);
            // Consumes the level 1 Rogue helmet by its prefab name, so the two Rogue definitions
            // must keep the same name for this link to work.
            helmetRogueIron.RequiredItems.Add("HelmetRogue_TW", 1);
            helmetRogueIron.RequiredItems.Add("Iron", 12);
            helmetRogueIron.RequiredItems.Add("RottenPelt_TW", 4);
            helmetRogueIron.RequiredUpgradeItems.Add("Iron", 6);
            helmetRogueIron.RequiredUpgradeItems.Add("RottenPelt_TW", 2);
            // Ooze is needed only for upgrades.
            helmetRogueIron.RequiredUpgradeItems.Add("Ooze", 3);
            helmetRogueIron.CraftAmount = 1;
            
            // Iron Chest
            Item armorRogueIronChest = new("armory", "ArmorRogueIronChest_TW");
            
            armorRogueIronChest.Configurable = ItemManager.Configurability.Recipe;
            armorRogueIronChest.Crafting.Add("Armory_TW", 2);
            // Links to the level 1 Rogue chest by name. Gems from that chest carry over because it
            // is the first resource.
            armorRogueIronChest.RequiredItems.Add("ArmorRogueChest_TW", 1);
            armorRogueIronChest.RequiredItems.Add("Iron", 12);
            armorRogueIronChest.RequiredItems.Add("RottenPelt_TW", 6);
            armorRogueIronChest.RequiredUpgradeItems.Add("Iron", 6);
            armorRogueIronChest.RequiredUpgradeItems.Add("RottenPelt_TW", 3);
            // Withered bone is needed only for upgrades.
            armorRogueIronChest.RequiredUpgradeItems.Add("WitheredBone", 2);
            armorRogueIronChest.CraftAmount = 1;
            
            // Iron Legs
            Item armorRogueIronLegs = new("armory", "ArmorRogueIronLegs_TW");
            
            armorRogueIronLegs.Configurable = ItemManager.Configurability.Recipe;
            armorRogueIronLegs.Crafting.Add("Armory_TW", 2);
            // The base legs come first, as in every tier-up recipe in the Rogue line.
            armorRogueIronLegs.RequiredItems.Add("ArmorRogueLegs_TW", 1);
            armorRogueIronLegs.RequiredItems.Add("Iron", 12);
            armorRogueIronLegs.RequiredItems.Add("RottenPelt_TW", 4);
            armorRogueIronLegs.RequiredUpgradeItems.Add("Iron", 6);
            armorRogueIronLegs.RequiredUpgradeItems.Add("RottenPelt_TW", 2);
            // Entrails are needed only for upgrades.
            armorRogueIronLegs.RequiredUpgradeItems.Add("Entrails", 4);
            armorRogueIronLegs.CraftAmount = 1;
            
            // Helmet Silver
            Item helmetRogueSilver = new("armory", "HelmetRogueSilver_TW");
            
            helmetRogueSilver.Configurable = ItemManager.Configurability.Recipe;
            // Station level 3 for the silver Rogue tier.
            helmetRogueSilver.Crafting.Add("Armory_TW", 3);
            // Consumes the iron Rogue helmet, keeping the chain unbroken from the level 1 helmet.
            helmetRogueSilver.RequiredItems.Add("HelmetRogueIron_TW", 1);
            helmetRogueSilver.RequiredItems.Add("Silver", 14);
            helmetRogueSilver.RequiredItems.Add("WolfFang", 4);
            // Red jute appears in all three silver Rogue pieces: 2 for the helmet, 6 for the chest
            // and 4 for the legs.
            helmetRogueSilver.RequiredItems.Add("JuteRed", 2);
            helmetRogueSilver.RequiredUpgradeItems.Add("Silver", 7);
            helmetRogueSilver.RequiredUpgradeItems.Add("WolfFang", 2);
            helmetRogueSilver.RequiredUpgradeItems.Add("JuteRed", 1);
            helmetRogueSilver.CraftAmount = 1;
            
            // Silver Chest
            Item armorRogueSilverChest = new("armory", "ArmorRogueSilverChest_TW");
            
            armorRogueSilverChest.Configurable = ItemManager.Configurability.Recipe;
            armorRogueSilverChest.Crafting.Add("Armory_TW", 3);
            // Consumes the iron Rogue chest.
            armorRogueSilverChest.RequiredItems.Add("ArmorRogueIronChest_TW", 1);
            armorRogueSilverChest.RequiredItems.Add("Silver", 14);
            armorRogueSilverChest.RequiredItems.Add("JuteRed", 6);
            armorRogueSilverChest.RequiredItems.Add("WolfPelt", 4);
            // The upgrade amounts 7, 3 and 2 are exactly half of the initial 14, 6 and 4.
            armorRogueSilverChest.RequiredUpgradeItems.Add("Silver", 7);
            armorRogueSilverChest.RequiredUpgradeItems.Add("JuteRed", 3);
            armorRogueSilverChest.RequiredUpgradeItems.Add("WolfPelt", 2);
            armorRogueSilverChest.CraftAmount = 1;
            
            // Silver Legs
            Item armorRogueSilverLegs = new("armory", "ArmorRogueSilverLegs_TW");
            
            armorRogueSilverLegs.Configurable = ItemManager.Configurability.Recipe;
            armorRogueSilverLegs.Crafting.Add("Armory_TW", 3);
            // Consumes the iron Rogue legs.
            armorRogueSilverLegs.RequiredItems.Add("ArmorRogueIronLegs_TW", 1);
            armorRogueSilverLegs.RequiredItems.Add("Silver", 14);
            // The upgrade takes 4 obsidian, half of the initial 8.
            armorRogueSilverLegs.RequiredItems.Add("Obsidian", 8);
            armorRogueSilverLegs.RequiredItems.Add("JuteRed", 4);
            armorRogueSilverLegs.RequiredUpgradeItems.Add("Silver", 7);
            armorRogueSilverLegs.RequiredUpgradeItems.Add("Obsidian", 4);
            armorRogueSilverLegs.RequiredUpgradeItems.Add("JuteRed", 2);
            armorRogueSilverLegs.CraftAmount = 1;
            
            // Helmet Black Metal
            Item helmetRogueBM = new("armory", "HelmetRogueBM_TW");
            
            helmetRogueBM.Configurable = ItemManager.Configurability.Recipe;
            // Level 4 from here on in the Rogue line.
            helmetRogueBM.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Rogue helmet.
            helmetRogueBM.RequiredItems.Add("HelmetRogueSilver_TW", 1);
            helmetRogueBM.RequiredItems.Add("BlackMetal", 16);
            // Linen thread 8 and lox pelts 4 fall to 4 and 2 on upgrade.
            helmetRogueBM.RequiredItems.Add("LinenThread", 8);
            helmetRogueBM.RequiredItems.Add("LoxPelt", 4);
            helmetRogueBM.RequiredUpgradeItems.Add("BlackMetal", 8);
            helmetRogueBM.RequiredUpgradeItems.Add("LinenThread", 4);
            helmetRogueBM.RequiredUpgradeItems.Add("LoxPelt", 2);
            helmetRogueBM.CraftAmount = 1;
            
            // Black Metal Chest
            Item armorRogueBMChest = new("armory", "ArmorRogueBMChest_TW");
            
            armorRogueBMChest.Configurable = ItemManager.Configurability.Recipe;
            armorRogueBMChest.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Rogue chest.
            armorRogueBMChest.RequiredItems.Add("ArmorRogueSilverChest_TW", 1);
            armorRogueBMChest.RequiredItems.Add("BlackMetal", 16);
            armorRogueBMChest.RequiredItems.Add("LoxPelt", 6);
            // LoxBone_TW is an item from the required dependency, looked up by name when the
            // recipe is built.
            armorRogueBMChest.RequiredItems.Add("LoxBone_TW", 4);
            armorRogueBMChest.RequiredUpgradeItems.Add("BlackMetal", 8);
            armorRogueBMChest.RequiredUpgradeItems.Add("LoxPelt", 3);
            armorRogueBMChest.RequiredUpgradeItems.Add("LoxBone_TW", 2);
            armorRogueBMChest.CraftAmount = 1;
            
            // Black Metal Legs
            Item armorRogueBMLegs = new("armory", "ArmorRogueBMLegs_TW");
            
            armorRogueBMLegs.Configurable = ItemManager.Configurability.Recipe;
            armorRogueBMLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Rogue legs.
            armorRogueBMLegs.RequiredItems.Add("ArmorRogueSilverLegs_TW", 1);
            armorRogueBMLegs.RequiredItems.Add("BlackMetal", 16);
            armorRogueBMLegs.RequiredItems.Add("LinenThread", 6);
            // Needles 6 initially and 3 per upgrade.
            armorRogueBMLegs.RequiredItems.Add("Needle", 6);
            armorRogueBMLegs.RequiredUpgradeItems.Add("BlackMetal", 8);
            armorRogueBMLegs.RequiredUpgradeItems.Add("LinenThread", 3);
            armorRogueBMLegs.RequiredUpgradeItems.Add("Needle", 3);
            armorRogueBMLegs.CraftAmount = 1;
            
            // Helmet Carapace
            Item helmetRogueCarapace = new("armory", "HelmetRogueCarapace_TW");
            
            helmetRogueCarapace.Configurable = ItemManager.Configurability.Recipe;
            helmetRogueCarapace.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Rogue helmet; the carapace tier stays at level 4.
            helmetRogueCarapace.RequiredItems.Add("HelmetRogueBM_TW", 1);
            // 18 soft tissue at first and 9 per upgrade, the same in all three carapace Rogue
            // pieces.
            helmetRogueCarapace.RequiredItems.Add("Softtissue", 18);
            helmetRogueCarapace.RequiredItems.Add("Eitr", 6);
            helmetRogueCarapace.RequiredItems.Add("VenomousFang_TW", 6);
            helmetRogueCarapace.RequiredUpgradeItems.Add("Softtissue", 9);
            helmetRogueCarapace.RequiredUpgradeItems.Add("Eitr", 3);
            helmetRogueCarapace.RequiredUpgradeItems.Add("VenomousFang_TW", 3);
            helmetRogueCarapace.CraftAmount = 1;
            
            // Carapace Chest
            Item armorRogueCarapaceChest = new("armory", "ArmorRogueCarapaceChest_TW");
            
            armorRogueCarapaceChest.Configurable = ItemManager.Configurability.Recipe;
            armorRogueCarapaceChest.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Rogue chest.
            armorRogueCarapaceChest.RequiredItems.Add("ArmorRogueBMChest_TW", 1);
            armorRogueCarapaceChest.RequiredItems.Add("Softtissue", 18);
            // Carapace 10 and eitr 8 become 5 and 4 on upgrade.
            armorRogueCarapaceChest.RequiredItems.Add("Carapace", 10);
            armorRogueCarapaceChest.RequiredItems.Add("Eitr", 8);
            armorRogueCarapaceChest.RequiredUpgradeItems.Add("Softtissue", 9);
            armorRogueCarapaceChest.RequiredUpgradeItems.Add("Carapace", 5);
            armorRogueCarapaceChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorRogueCarapaceChest.CraftAmount = 1;
            
            // Carapace Legs
            Item armorRogueCarapaceLegs = new("armory", "ArmorRogueCarapaceLegs_TW");
            
            armorRogueCarapaceLegs.Configurable = ItemManager.Configurability.Recipe;
            armorRogueCarapaceLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Rogue legs.
            armorRogueCarapaceLegs.RequiredItems.Add("ArmorRogueBMLegs_TW", 1);
            armorRogueCarapaceLegs.RequiredItems.Add("Softtissue", 18);
            armorRogueCarapaceLegs.RequiredItems.Add("Eitr", 6);
            // DarkCrystal_TW is an item from the required dependency.
            armorRogueCarapaceLegs.RequiredItems.Add("DarkCrystal_TW", 6);
            armorRogueCarapaceLegs.RequiredUpgradeItems.Add("Softtissue", 9);
            armorRogueCarapaceLegs.RequiredUpgradeItems.Add("Eitr", 3);
            armorRogueCarapaceLegs.RequiredUpgradeItems.Add("DarkCrystal_TW", 3);
            armorRogueCarapaceLegs.CraftAmount = 1;
            
            // Helmet Tyranium
            Item helmetRogueTyranium = new("armory", "HelmetRogueTyranium_TW");
            
            helmetRogueTyranium.Configurable = ItemManager.Configurability.Recipe;
            helmetRogueTyranium.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Rogue helmet, the last step of the helmet chain.
            helmetRogueTyranium.RequiredItems.Add("HelmetRogueCarapace_TW", 1);
            // The tyranium tier takes 25 bars for each of the three Rogue pieces.
            helmetRogueTyranium.RequiredItems.Add("TyraniumBar_TW", 25);
            helmetRogueTyranium.RequiredItems.Add("GlacierCrystal_TW", 12);
            helmetRogueTyranium.RequiredItems.Add("FrozenFang_TW", 8);
            helmetRogueTyranium.RequiredUpgradeItems.Add("TyraniumBar_TW", 12);
            helmetRogueTyranium.RequiredUpgradeItems.Add("GlacierCrystal_TW", 6);
            helmetRogueTyranium.RequiredUpgradeItems.Add("FrozenFang_TW", 4);
            helmetRogueTyranium.CraftAmount = 1;
            
            // Tyranium Chest
            Item armorRogueTyraniumChest = new("armory", "ArmorRogueTyraniumChest_TW");
            
            armorRogueTyraniumChest.Configurable = ItemManager.Configurability.Recipe;
            armorRogueTyraniumChest.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Rogue chest.
            armorRogueTyraniumChest.RequiredItems.Add("ArmorRogueCarapaceChest_TW", 1);
            armorRogueTyraniumChest.RequiredItems.Add("TyraniumBar_TW", 25);
            armorRogueTyraniumChest.RequiredItems.Add("ArcticMammothPelt_TW", 12);
            armorRogueTyraniumChest.RequiredItems.Add("ArcticBearPelt_TW", 8);
            // The upgrade asks for 5 bars, while the helmet and legs of this tier ask for 12.
            armorRogueTyraniumChest.RequiredUpgradeItems.Add("TyraniumBar_TW", 5);
            armorRogueTyraniumChest.RequiredUpgradeItems.Add("ArcticMammothPelt_TW", 6);
            armorRogueTyraniumChest.RequiredUpgradeItems.Add("ArcticBearPelt_TW", 4);
            armorRogueTyraniumChest.CraftAmount = 1;
            
            // Tyranium Legs
            Item armorRogueTyraniumLegs = new("armory", "ArmorRogueTyraniumLegs_TW");
            
            armorRogueTyraniumLegs.Configurable = ItemManager.Configurability.Recipe;
            armorRogueTyraniumLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Rogue legs.
            armorRogueTyraniumLegs.RequiredItems.Add("ArmorRogueCarapaceLegs_TW", 1);
            armorRogueTyraniumLegs.RequiredItems.Add("TyraniumBar_TW", 25);
            armorRogueTyraniumLegs.RequiredItems.Add("ArcticWolfPelt_TW", 12);
            armorRogueTyraniumLegs.RequiredItems.Add("ArcticSerpentScale_TW", 8);
            armorRogueTyraniumLegs.RequiredUpgradeItems.Add("TyraniumBar_TW", 12);
            armorRogueTyraniumLegs.RequiredUpgradeItems.Add("ArcticWolfPelt_TW", 6);
            // Serpent scales 8 initially, 4 per upgrade.
            armorRogueTyraniumLegs.RequiredUpgradeItems.Add("ArcticSerpentScale_TW", 4);
            armorRogueTyraniumLegs.CraftAmount = 1;
            
            // Helmet Vigorous
            Item helmetVigorous = new("armory", "HelmetVigorous_TW");
            
            helmetVigorous.Configurable = ItemManager.Configurability.Recipe;
            // Starts the Vigorous line at level 1 from the game's bronze helmet, which the gem
            // patch inspects.
            helmetVigorous.Crafting.Add("Armory_TW", 1);
            helmetVigorous.RequiredItems.Add("HelmetBronze", 1);
            helmetVigorous.RequiredItems.Add("Bronze", 6);
            helmetVigorous.RequiredItems.Add("BoneFragments", 4);
            helmetVigorous.RequiredUpgradeItems.Add("Bronze", 3);
            // Deer hide is needed only for upgrades.
            helmetVigorous.RequiredUpgradeItems.Add("DeerHide", 1);
            helmetVigorous.RequiredUpgradeItems.Add("BoneFragments", 2);
            helmetVigorous.CraftAmount = 1;
            
            // Vigorous Chest
            Item armorVigorousChest = new("armory", "ArmorVigorousChest_TW");
            
            armorVigorousChest.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousChest.Crafting.Add("Armory_TW", 1);
            // Consumes the bronze chest.
            armorVigorousChest.RequiredItems.Add("ArmorBronzeChest", 1);
            armorVigorousChest.RequiredItems.Add("Bronze", 8);
            // Troll bones 4 at first, 2 per upgrade.
            armorVigorousChest.RequiredItems.Add("TrollBone_TW", 4);
            armorVigorousChest.RequiredUpgradeItems.Add("Bronze", 4);
            armorVigorousChest.RequiredUpgradeItems.Add("DeerHide", 2);
            armorVigorousChest.RequiredUpgradeItems.Add("TrollBone_TW", 2);
            armorVigorousChest.CraftAmount = 1;
            
            // Vigorous Legs
            Item armorVigorousLegs = new("armory", "ArmorVigorousLegs_TW");
            
            armorVigorousLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousLegs.Crafting.Add("Armory_TW", 1);
            // Consumes the bronze legs.
            armorVigorousLegs.RequiredItems.Add("ArmorBronzeLegs", 1);
            armorVigorousLegs.RequiredItems.Add("Bronze", 6);
            armorVigorousLegs.RequiredItems.Add("DeerHide", 4);
            armorVigorousLegs.RequiredUpgradeItems.Add("Bronze", 3);
            // Leather scraps are needed only for upgrades.
            armorVigorousLegs.RequiredUpgradeItems.Add("LeatherScraps", 4);
            armorVigorousLegs.RequiredUpgradeItems.Add("DeerHide", 2);
            armorVigorousLegs.CraftAmount = 1;
            
            // Helmet Iron Vigorous
            Item helmetVigorousIron = new("armory", "HelmetVigorousIron_TW");
            
            helmetVigorousIron.Configurable = ItemManager.Configurability.Recipe;
            // Level 2 iron Vigorous helmet.
            helmetVigorousIron.Crafting.Add("Armory_TW", 2);
            // Consumes the level 1 Vigorous helmet by prefab name.
            helmetVigorousIron.RequiredItems.Add("HelmetVigorous_TW", 1);
            helmetVigorousIron.RequiredItems.Add("Iron", 12);
            helmetVigorousIron.RequiredItems.Add("RottenPelt_TW", 4);
            // Ooze 4 at first and 2 per upgrade.
            helmetVigorousIron.RequiredItems.Add("Ooze", 4);
            helmetVigorousIron.RequiredUpgradeItems.Add("Iron", 6);
            helmetVigorousIron.RequiredUpgradeItems.Add("RottenPelt_TW", 2);
            helmetVigorousIron.RequiredUpgradeItems.Add("Ooze", 2);
            helmetVigorousIron.CraftAmount = 1;
            
            // Iron Vigorous Chest
            Item armorVigorousIronChest = new("armory", "ArmorVigorousIronChest_TW");
            
            armorVigorousIronChest.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousIronChest.Crafting.Add("Armory_TW", 2);
            // Consumes the level 1 Vigorous chest.
            armorVigorousIronChest.RequiredItems.Add("ArmorVigorousChest_TW", 1);
            armorVigorousIronChest.RequiredItems.Add("Iron", 12);
            armorVigorousIronChest.RequiredItems.Add("Entrails", 6);
            // Withered bone 4 at first and 2 per upgrade.
            armorVigorousIronChest.RequiredItems.Add("WitheredBone", 4);
            armorVigorousIronChest.RequiredUpgradeItems.Add("Iron", 6);
            armorVigorousIronChest.RequiredUpgradeItems.Add("Entrails", 3);
            armorVigorousIronChest.RequiredUpgradeItems.Add("WitheredBone", 2);
            armorVigorousIronChest.CraftAmount = 1;
            
            // Iron Vigorous Legs
            Item armorVigorousIronLegs = new("armory", "ArmorVigorousIronLegs_TW");
            
            armorVigorousIronLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousIronLegs.Crafting.Add("Armory_TW", 2);
            // Consumes the level 1 Vigorous legs.
            armorVigorousIronLegs.RequiredItems.Add("ArmorVigorousLegs_TW", 1);
            armorVigorousIronLegs.RequiredItems.Add("Iron", 12);
            armorVigorousIronLegs.RequiredItems.Add("RottenPelt_TW", 4);
            armorVigorousIronLegs.RequiredItems.Add("Guck", 6);
            // Upgrading asks for 12 iron, the same as the initial craft, while the other two
            // upgrade costs are half.
            armorVigorousIronLegs.RequiredUpgradeItems.Add("Iron", 12);
            armorVigorousIronLegs.RequiredUpgradeItems.Add("RottenPelt_TW", 3);
            armorVigorousIronLegs.RequiredUpgradeItems.Add("Guck", 3);
            armorVigorousIronLegs.CraftAmount = 1;
            
            // Helmet Silver Vigorous
            Item helmetVigorousSilver = new("armory", "HelmetVigorousSilver_TW");
            
            helmetVigorousSilver.Configurable = ItemManager.Configurability.Recipe;
            // Level 3 silver Vigorous tier.
            helmetVigorousSilver.Crafting.Add("Armory_TW", 3);
            // Consumes the iron Vigorous helmet.
            helmetVigorousSilver.RequiredItems.Add("HelmetVigorousIron_TW", 1);
            // 25 silver for the first craft, 12 per upgrade.
            helmetVigorousSilver.RequiredItems.Add("Silver", 25);
            helmetVigorousSilver.RequiredItems.Add("Obsidian", 12);
            helmetVigorousSilver.RequiredItems.Add("WolfFang", 6);
            helmetVigorousSilver.RequiredUpgradeItems.Add("Silver", 12);
            helmetVigorousSilver.RequiredUpgradeItems.Add("Obsidian", 6);
            helmetVigorousSilver.RequiredUpgradeItems.Add("WolfFang", 3);
            helmetVigorousSilver.CraftAmount = 1;
            
            // Silver Vigorous Chest
            Item armorVigorousSilverChest = new("armory", "ArmorVigorousSilverChest_TW");
            
            armorVigorousSilverChest.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousSilverChest.Crafting.Add("Armory_TW", 3);
            // Consumes the iron Vigorous chest.
            armorVigorousSilverChest.RequiredItems.Add("ArmorVigorousIronChest_TW", 1);
            armorVigorousSilverChest.RequiredItems.Add("Silver", 25);
            armorVigorousSilverChest.RequiredItems.Add("WolfPelt", 6);
            // Crystal 6 at first, 3 per upgrade.
            armorVigorousSilverChest.RequiredItems.Add("Crystal", 6);
            armorVigorousSilverChest.RequiredUpgradeItems.Add("Silver", 12);
            armorVigorousSilverChest.RequiredUpgradeItems.Add("WolfPelt", 3);
            armorVigorousSilverChest.RequiredUpgradeItems.Add("Crystal", 3);
            armorVigorousSilverChest.CraftAmount = 1;
            
            // Silver Vigorous Legs
            Item armorVigorousSilverLegs = new("armory", "ArmorVigorousSilverLegs_TW");
            
            armorVigorousSilverLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousSilverLegs.Crafting.Add("Armory_TW", 3);
            // Consumes the iron Vigorous legs.
            armorVigorousSilverLegs.RequiredItems.Add("ArmorVigorousIronLegs_TW", 1);
            armorVigorousSilverLegs.RequiredItems.Add("Silver", 25);
            // 15 wolf hair bundles at first, 8 per upgrade.
            armorVigorousSilverLegs.RequiredItems.Add("WolfHairBundle", 15);
            armorVigorousSilverLegs.RequiredItems.Add("WolfPelt", 8);
            armorVigorousSilverLegs.RequiredUpgradeItems.Add("Silver", 12);
            armorVigorousSilverLegs.RequiredUpgradeItems.Add("WolfHairBundle", 8);
            armorVigorousSilverLegs.RequiredUpgradeItems.Add("WolfPelt", 4);
            armorVigorousSilverLegs.CraftAmount = 1;
            
            // Helmet Black Metal Vigorous
            Item helmetVigorousBM = new("armory", "HelmetVigorousBM_TW");
            
            helmetVigorousBM.Configurable = ItemManager.Configurability.Recipe;
            // Level 4 black metal Vigorous tier.
            helmetVigorousBM.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Vigorous helmet.
            helmetVigorousBM.RequiredItems.Add("HelmetVigorousSilver_TW", 1);
            helmetVigorousBM.RequiredItems.Add("BlackMetal", 25);
            helmetVigorousBM.RequiredItems.Add("LinenThread", 12);
            helmetVigorousBM.RequiredItems.Add("Tar", 8);
            // The upgrade asks for 25 black metal, equal to the initial amount, while the chest
            // and legs of this tier ask for 12.
            helmetVigorousBM.RequiredUpgradeItems.Add("BlackMetal", 25);
            helmetVigorousBM.RequiredUpgradeItems.Add("LinenThread", 6);
            helmetVigorousBM.RequiredUpgradeItems.Add("Tar", 4);
            helmetVigorousBM.CraftAmount = 1;
            
            // Black Metal Vigorous Chest
            Item armorVigorousBMChest = new("armory", "ArmorVigorousBMChest_TW");
            
            armorVigorousBMChest.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousBMChest.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Vigorous chest.
            armorVigorousBMChest.RequiredItems.Add("ArmorVigorousSilverChest_TW", 1);
            armorVigorousBMChest.RequiredItems.Add("BlackMetal", 25);
            armorVigorousBMChest.RequiredItems.Add("LoxPelt", 8);
            // Lox bones 6 at first and 3 per upgrade.
            armorVigorousBMChest.RequiredItems.Add("LoxBone_TW", 6);
            armorVigorousBMChest.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorVigorousBMChest.RequiredUpgradeItems.Add("LoxPelt", 4);
            armorVigorousBMChest.RequiredUpgradeItems.Add("LoxBone_TW", 3);
            armorVigorousBMChest.CraftAmount = 1;
            
            // Black Metal Vigorous Legs
            Item armorVigorousBMLegs = new("armory", "ArmorVigorousBMLegs_TW");
            
            armorVigorousBMLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousBMLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Vigorous legs.
            armorVigorousBMLegs.RequiredItems.Add("ArmorVigorousSilverLegs_TW", 1);
            armorVigorousBMLegs.RequiredItems.Add("BlackMetal", 25);
            armorVigorousBMLegs.RequiredItems.Add("Tar", 10);
            // Needles 8 at first and 4 per upgrade.
            armorVigorousBMLegs.RequiredItems.Add("Needle", 8);
            armorVigorousBMLegs.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorVigorousBMLegs.RequiredUpgradeItems.Add("Tar", 5);
            armorVigorousBMLegs.RequiredUpgradeItems.Add("Needle", 4);
            armorVigorousBMLegs.CraftAmount = 1;
            
            // Helmet Carapace Vigorous
            Item helmetVigorousCarapace = new("armory", "HelmetVigorousCarapace_TW");
            
            helmetVigorousCarapace.Configurable = ItemManager.Configurability.Recipe;
            helmetVigorousCarapace.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Vigorous helmet.
            helmetVigorousCarapace.RequiredItems.Add("HelmetVigorousBM_TW", 1);
            helmetVigorousCarapace.RequiredItems.Add("Carapace", 25);
            helmetVigorousCarapace.RequiredItems.Add("Eitr", 8);
            // Mandibles 6 at first and 3 per upgrade.
            helmetVigorousCarapace.RequiredItems.Add("Mandible", 6);
            helmetVigorousCarapace.RequiredUpgradeItems.Add("Carapace", 12);
            helmetVigorousCarapace.RequiredUpgradeItems.Add("Eitr", 4);
            helmetVigorousCarapace.RequiredUpgradeItems.Add("Mandible", 3);
            helmetVigorousCarapace.CraftAmount = 1;
            
            // Carapace Vigorous Chest
            Item armorVigorousCarapaceChest = new("armory", "ArmorVigorousCarapaceChest_TW");
            
            armorVigorousCarapaceChest.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousCarapaceChest.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Vigorous chest.
            armorVigorousCarapaceChest.RequiredItems.Add("ArmorVigorousBMChest_TW", 1);
            armorVigorousCarapaceChest.RequiredItems.Add("Carapace", 25);
            armorVigorousCarapaceChest.RequiredItems.Add("Eitr", 8);
            // Scale hide 10 at first and 5 per upgrade.
            armorVigorousCarapaceChest.RequiredItems.Add("ScaleHide", 10);
            armorVigorousCarapaceChest.RequiredUpgradeItems.Add("Carapace", 12);
            armorVigorousCarapaceChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorVigorousCarapaceChest.RequiredUpgradeItems.Add("ScaleHide", 5);
            armorVigorousCarapaceChest.CraftAmount = 1;
            
            // Carapace Vigorous Legs
            Item armorVigorousCarapaceLegs = new("armory", "ArmorVigorousCarapaceLegs_TW");
            
            armorVigorousCarapaceLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousCarapaceLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Vigorous legs.
            armorVigorousCarapaceLegs.RequiredItems.Add("ArmorVigorousBMLegs_TW", 1);
            armorVigorousCarapaceLegs.RequiredItems.Add("Carapace", 25);
            armorVigorousCarapaceLegs.RequiredItems.Add("Eitr", 8);
            // Soft tissue 10 at first and 5 per upgrade.
            armorVigorousCarapaceLegs.RequiredItems.Add("Softtissue", 10);
            armorVigorousCarapaceLegs.RequiredUpgradeItems.Add("Carapace", 12);
            armorVigorousCarapaceLegs.RequiredUpgradeItems.Add("Eitr", 4);
            armorVigorousCarapaceLegs.RequiredUpgradeItems.Add("Softtissue", 5);
            armorVigorousCarapaceLegs.CraftAmount = 1;
            
            // Helmet Tyranium Vigorous
            Item helmetVigorousTyranium = new("armory", "HelmetVigorousTyranium_TW");

            helmetVigorousTyranium.Configurable = ItemManager.Configurability.Recipe;
            // Level 4 tyranium Vigorous tier, the end of the Vigorous chain.
            helmetVigorousTyranium.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Vigorous helmet.
            helmetVigorousTyranium.RequiredItems.Add("HelmetVigorousCarapace_TW", 1);
            helmetVigorousTyranium.RequiredItems.Add("TyraniumBar_TW", 30);
            helmetVigorousTyranium.RequiredItems.Add("GlacierCrystal_TW", 15);
            helmetVigorousTyranium.RequiredItems.Add("ArcticMammothTusk_TW", 8);
            helmetVigorousTyranium.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            // Glacier crystal upgrades take 12 of the initial 15, not half.
            helmetVigorousTyranium.RequiredUpgradeItems.Add("GlacierCrystal_TW", 12);
            helmetVigorousTyranium.RequiredUpgradeItems.Add("ArcticMammothTusk_TW", 4);
            helmetVigorousTyranium.CraftAmount = 1;

            // Tyranium Vigorous Chest
            Item armorVigorousTyraniumChest = new("armory", "ArmorVigorousTyraniumChest_TW");

            armorVigorousTyraniumChest.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousTyraniumChest.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Vigorous chest.
            armorVigorousTyraniumChest.RequiredItems.Add("ArmorVigorousCarapaceChest_TW", 1);
            // 30 bars at first and 15 per upgrade in all three tyranium Vigorous pieces.
            armorVigorousTyraniumChest.RequiredItems.Add("TyraniumBar_TW", 30);
            armorVigorousTyraniumChest.RequiredItems.Add("ArcticWolfPelt_TW", 8);
            armorVigorousTyraniumChest.RequiredItems.Add("FrozenClaw_TW", 8);
            armorVigorousTyraniumChest.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            armorVigorousTyraniumChest.RequiredUpgradeItems.Add("ArcticWolfPelt_TW", 4);
            armorVigorousTyraniumChest.RequiredUpgradeItems.Add("FrozenClaw_TW", 4);
            armorVigorousTyraniumChest.CraftAmount = 1;

            // Tyranium Vigorous Legs
            Item armorVigorousTyraniumLegs = new("armory", "ArmorVigorousTyraniumLegs_TW");

            armorVigorousTyraniumLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVigorousTyraniumLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Vigorous legs.
            armorVigorousTyraniumLegs.RequiredItems.Add("ArmorVigorousCarapaceLegs_TW", 1);
            armorVigorousTyraniumLegs.RequiredItems.Add("TyraniumBar_TW", 30);
            armorVigorousTyraniumLegs.RequiredItems.Add("ArcticBearPelt_TW", 8);
            // Frozen fangs 8 at first and 4 per upgrade.
            armorVigorousTyraniumLegs.RequiredItems.Add("FrozenFang_TW", 8);
            armorVigorousTyraniumLegs.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            armorVigorousTyraniumLegs.RequiredUpgradeItems.Add("ArcticBearPelt_TW", 4);
            armorVigorousTyraniumLegs.RequiredUpgradeItems.Add("FrozenFang_TW", 4);
            armorVigorousTyraniumLegs.CraftAmount = 1;
            
            // Helmet Warrior
            Item helmetWarrior = new("armory", "HelmetWarrior_TW");

            helmetWarrior.Configurable = ItemManager.Configurability.Recipe;
            // The Warrior line starts at level 2 from the game's iron helmet, not at level 1.
            helmetWarrior.Crafting.Add("Armory_TW", 2);
            // The iron helmet is the first resource, so its gems carry over when the gem plug-in
            // is loaded.
            helmetWarrior.RequiredItems.Add("HelmetIron", 1);
            helmetWarrior.RequiredItems.Add("Iron", 12);
            helmetWarrior.RequiredItems.Add("RottenPelt_TW", 6);
            helmetWarrior.RequiredItems.Add("WitheredBone", 3);
            // The upgrade iron equals the initial 12; the other two upgrade costs are lower.
            helmetWarrior.RequiredUpgradeItems.Add("Iron", 12);
            helmetWarrior.RequiredUpgradeItems.Add("RottenPelt_TW", 3);
            helmetWarrior.RequiredUpgradeItems.Add("WitheredBone", 2);
            helmetWarrior.CraftAmount = 1;
            
            // Warrior Chest
            Item armorWarriorChest = new("armory", "ArmorWarriorChest_TW");
            
            armorWarriorChest.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorChest.Crafting.Add("Armory_TW", 2);
            // Consumes the iron chest.
            armorWarriorChest.RequiredItems.Add("ArmorIronChest", 1);
            armorWarriorChest.RequiredItems.Add("Iron", 12);
            armorWarriorChest.RequiredItems.Add("RottenPelt_TW", 6);
            armorWarriorChest.RequiredItems.Add("Guck", 6);
            armorWarriorChest.RequiredUpgradeItems.Add("Iron", 12);
            armorWarriorChest.RequiredUpgradeItems.Add("RottenPelt_TW", 3);
            // Guck 6 at first and 4 per upgrade.
            armorWarriorChest.RequiredUpgradeItems.Add("Guck", 4);
            armorWarriorChest.CraftAmount = 1;
            
            // Warrior Legs
            Item armorWarriorLegs = new("armory", "ArmorWarriorLegs_TW");
            
            armorWarriorLegs.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorLegs.Crafting.Add("Armory_TW", 2);
            // Consumes the iron legs.
            armorWarriorLegs.RequiredItems.Add("ArmorIronLegs", 1);
            armorWarriorLegs.RequiredItems.Add("Iron", 12);
            // Ooze 5 and entrails 6 become 4 and 4 per upgrade.
            armorWarriorLegs.RequiredItems.Add("Ooze", 5);
            armorWarriorLegs.RequiredItems.Add("Entrails", 6);
            armorWarriorLegs.RequiredUpgradeItems.Add("Iron", 12);
            armorWarriorLegs.RequiredUpgradeItems.Add("Ooze", 4);
            armorWarriorLegs.RequiredUpgradeItems.Add("Entrails", 4);
            armorWarriorLegs.CraftAmount = 1;
            
            // Helmet Silver Warrior
            Item helmetWarriorSilver = new("armory", "HelmetWarriorSilver_TW");
            
            helmetWarriorSilver.Configurable = ItemManager.Configurability.Recipe;
            // Level 3 silver Warrior tier.
            helmetWarriorSilver.Crafting.Add("Armory_TW", 3);
            // Consumes the level 2 Warrior helmet.
            helmetWarriorSilver.RequiredItems.Add("HelmetWarrior_TW", 1);
            helmetWarriorSilver.RequiredItems.Add("Silver", 25);
            helmetWarriorSilver.RequiredItems.Add("Obsidian", 12);
            helmetWarriorSilver.RequiredItems.Add("WolfFang", 6);
            helmetWarriorSilver.RequiredUpgradeItems.Add("Silver", 12);
            helmetWarriorSilver.RequiredUpgradeItems.Add("Obsidian", 6);
            helmetWarriorSilver.RequiredUpgradeItems.Add("WolfFang", 3);
            helmetWarriorSilver.CraftAmount = 1;

            // Warrior Silver Chest
            Item armorWarriorSilverChest = new("armory", "ArmorWarriorSilverChest_TW");

            armorWarriorSilverChest.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorSilverChest.Crafting.Add("Armory_TW", 3);
            // Consumes the level 2 Warrior chest.
            armorWarriorSilverChest.RequiredItems.Add("ArmorWarriorChest_TW", 1);
            armorWarriorSilverChest.RequiredItems.Add("Silver", 25);
            armorWarriorSilverChest.RequiredItems.Add("Crystal", 10);
            // Freeze glands 6 at first and 3 per upgrade.
            armorWarriorSilverChest.RequiredItems.Add("FreezeGland", 6);
            armorWarriorSilverChest.RequiredUpgradeItems.Add("Silver", 12);
            armorWarriorSilverChest.RequiredUpgradeItems.Add("Crystal", 5);
            armorWarriorSilverChest.RequiredUpgradeItems.Add("FreezeGland", 3);
            armorWarriorSilverChest.CraftAmount = 1;

            // Warrior Silver Legs
            Item armorWarriorSilverLegs = new("armory", "ArmorWarriorSilverLegs_TW");

            armorWarriorSilverLegs.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorSilverLegs.Crafting.Add("Armory_TW", 3);
            // Consumes the level 2 Warrior legs.
            armorWarriorSilverLegs.RequiredItems.Add("ArmorWarriorLegs_TW", 1);
            // 20 silver at first and 10 per upgrade, less than the 25 and 12 used by the helmet
            // and chest.
            armorWarriorSilverLegs.RequiredItems.Add("Silver", 20);
            armorWarriorSilverLegs.RequiredItems.Add("WolfHairBundle", 15);
            armorWarriorSilverLegs.RequiredItems.Add("WolfPelt", 8);
            armorWarriorSilverLegs.RequiredUpgradeItems.Add("Silver", 10);
            armorWarriorSilverLegs.RequiredUpgradeItems.Add("WolfHairBundle", 8);
            armorWarriorSilverLegs.RequiredUpgradeItems.Add("WolfPelt", 4);
            armorWarriorSilverLegs.CraftAmount = 1;

            // Helmet Black Metal Warrior
            Item helmetWarriorBM = new("armory", "HelmetWarriorBM_TW");

            helmetWarriorBM.Configurable = ItemManager.Configurability.Recipe;
            // Level 4 black metal Warrior tier.
            helmetWarriorBM.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Warrior helmet.
            helmetWarriorBM.RequiredItems.Add("HelmetWarriorSilver_TW", 1);
            helmetWarriorBM.RequiredItems.Add("BlackMetal", 25);
            helmetWarriorBM.RequiredItems.Add("Tar", 10);
            helmetWarriorBM.RequiredItems.Add("LoxBone_TW", 6);
            helmetWarriorBM.RequiredUpgradeItems.Add("BlackMetal", 12);
            helmetWarriorBM.RequiredUpgradeItems.Add("Tar", 5);
            helmetWarriorBM.RequiredUpgradeItems.Add("LoxBone_TW", 3);
            helmetWarriorBM.CraftAmount = 1;

            // Black Metal Warrior Chest
            Item armorWarriorBMChest = new("armory", "ArmorWarriorBMChest_TW");

            armorWarriorBMChest.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorBMChest.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Warrior chest.
            armorWarriorBMChest.RequiredItems.Add("ArmorWarriorSilverChest_TW", 1);
            armorWarriorBMChest.RequiredItems.Add("BlackMetal", 25);
            armorWarriorBMChest.RequiredItems.Add("Tar", 12);
            // Needles 10 at first and 5 per upgrade.
            armorWarriorBMChest.RequiredItems.Add("Needle", 10);
            armorWarriorBMChest.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorWarriorBMChest.RequiredUpgradeItems.Add("Tar", 6);
            armorWarriorBMChest.RequiredUpgradeItems.Add("Needle", 5);
            armorWarriorBMChest.CraftAmount = 1;

            // Black Metal Warrior Legs
            Item armorWarriorBMLegs = new("armory", "ArmorWarriorBMLegs_TW");

            armorWarriorBMLegs.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorBMLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the silver Warrior legs.
            armorWarriorBMLegs.RequiredItems.Add("ArmorWarriorSilverLegs_TW", 1);
            armorWarriorBMLegs.RequiredItems.Add("BlackMetal", 25);
            armorWarriorBMLegs.RequiredItems.Add("LinenThread", 12);
            armorWarriorBMLegs.RequiredItems.Add("LoxPelt", 8);
            // The upgrade list puts linen thread before black metal; the order of requirements
            // does not change the cost.
            armorWarriorBMLegs.RequiredUpgradeItems.Add("LinenThread", 6);
            armorWarriorBMLegs.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorWarriorBMLegs.RequiredUpgradeItems.Add("LoxPelt", 4);
            armorWarriorBMLegs.CraftAmount = 1;

            // Helmet Carapace Warrior
            Item helmetWarriorCarapace = new("armory", "HelmetWarriorCarapace_TW");

            helmetWarriorCarapace.Configurable = ItemManager.Configurability.Recipe;
            helmetWarriorCarapace.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Warrior helmet.
            helmetWarriorCarapace.RequiredItems.Add("HelmetWarriorBM_TW", 1);
            helmetWarriorCarapace.RequiredItems.Add("Carapace", 25);
            helmetWarriorCarapace.RequiredItems.Add("Eitr", 8);
            helmetWarriorCarapace.RequiredItems.Add("VenomousFang_TW", 6);
            helmetWarriorCarapace.RequiredUpgradeItems.Add("Carapace", 12);
            helmetWarriorCarapace.RequiredUpgradeItems.Add("Eitr", 4);
            helmetWarriorCarapace.RequiredUpgradeItems.Add("VenomousFang_TW", 3);
            helmetWarriorCarapace.CraftAmount = 1;

            // Carapace Warrior Chest
            Item armorWarriorCarapaceChest = new("armory", "ArmorWarriorCarapaceChest_TW");

            armorWarriorCarapaceChest.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorCarapaceChest.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Warrior chest.
            armorWarriorCarapaceChest.RequiredItems.Add("ArmorWarriorBMChest_TW", 1);
            armorWarriorCarapaceChest.RequiredItems.Add("Carapace", 25);
            armorWarriorCarapaceChest.RequiredItems.Add("Eitr", 8);
            // Bile bags 6 at first and 3 per upgrade.
            armorWarriorCarapaceChest.RequiredItems.Add("Bilebag", 6);
            armorWarriorCarapaceChest.RequiredUpgradeItems.Add("Carapace", 12);
            armorWarriorCarapaceChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorWarriorCarapaceChest.RequiredUpgradeItems.Add("Bilebag", 3);
            armorWarriorCarapaceChest.CraftAmount = 1;

            // Carapace Warrior Legs
            Item armorWarriorCarapaceLegs = new("armory", "ArmorWarriorCarapaceLegs_TW");

            armorWarriorCarapaceLegs.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorCarapaceLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Warrior legs.
            armorWarriorCarapaceLegs.RequiredItems.Add("ArmorWarriorBMLegs_TW", 1);
            // This carapace piece uses soft tissue, 25 then 12, in place of carapace.
            armorWarriorCarapaceLegs.RequiredItems.Add("Softtissue", 25);
            armorWarriorCarapaceLegs.RequiredItems.Add("Eitr", 8);
            armorWarriorCarapaceLegs.RequiredItems.Add("ScaleHide", 12);
            armorWarriorCarapaceLegs.RequiredUpgradeItems.Add("Softtissue", 12);
            armorWarriorCarapaceLegs.RequiredUpgradeItems.Add("Eitr", 4);
            armorWarriorCarapaceLegs.RequiredUpgradeItems.Add("ScaleHide", 6);
            armorWarriorCarapaceLegs.CraftAmount = 1;

            // Helmet Flametal Warrior
            Item helmetWarriorFlametal = new("armory", "HelmetWarriorFlametal_TW");

            helmetWarriorFlametal.Configurable = ItemManager.Configurability.Recipe;
            // Flametal tier, the end of the Warrior chain, at level 4.
            helmetWarriorFlametal.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Warrior helmet.
            helmetWarriorFlametal.RequiredItems.Add("HelmetWarriorCarapace_TW", 1);
            // 30 flametal at first and 15 per upgrade in all three Warrior flametal pieces.
            helmetWarriorFlametal.RequiredItems.Add("Flametal", 30);
            helmetWarriorFlametal.RequiredItems.Add("MinotaurHorn_TW", 8);
            helmetWarriorFlametal.RequiredItems.Add("AshenClaw_TW", 8);
            helmetWarriorFlametal.RequiredUpgradeItems.Add("Flametal", 15);
            helmetWarriorFlametal.RequiredUpgradeItems.Add("MinotaurHorn_TW", 4);
            helmetWarriorFlametal.RequiredUpgradeItems.Add("AshenClaw_TW", 4);
            helmetWarriorFlametal.CraftAmount = 1;

            // Flametal Warrior Chest
            Item armorWarriorFlametalChest = new("armory", "ArmorWarriorFlametalChest_TW");

            armorWarriorFlametalChest.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorFlametalChest.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Warrior chest.
            armorWarriorFlametalChest.RequiredItems.Add("ArmorWarriorCarapaceChest_TW", 1);
            armorWarriorFlametalChest.RequiredItems.Add("Flametal", 30);
            armorWarriorFlametalChest.RequiredItems.Add("VolcanicCrystal_TW", 15);
            armorWarriorFlametalChest.RequiredItems.Add("AshenScale_TW", 8);
            armorWarriorFlametalChest.RequiredUpgradeItems.Add("Flametal", 15);
            armorWarriorFlametalChest.RequiredUpgradeItems.Add("VolcanicCrystal_TW", 8);
            armorWarriorFlametalChest.RequiredUpgradeItems.Add("AshenScale_TW", 4);
            armorWarriorFlametalChest.CraftAmount = 1;

            // Flametal Warrior Legs
            Item armorWarriorFlametalLegs = new("armory", "ArmorWarriorFlametalLegs_TW");

            armorWarriorFlametalLegs.Configurable = ItemManager.Configurability.Recipe;
            armorWarriorFlametalLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Warrior legs.
            armorWarriorFlametalLegs.RequiredItems.Add("ArmorWarriorCarapaceLegs_TW", 1);
            armorWarriorFlametalLegs.RequiredItems.Add("Flametal", 30);
            armorWarriorFlametalLegs.RequiredItems.Add("AshenFur_TW", 10);
            // AshenChitin_TW is an item from the required dependency, 10 at first and 5 per
            // upgrade.
            armorWarriorFlametalLegs.RequiredItems.Add("AshenChitin_TW", 10);
            armorWarriorFlametalLegs.RequiredUpgradeItems.Add("Flametal", 15);
            armorWarriorFlametalLegs.RequiredUpgradeItems.Add("AshenFur_TW", 5);
            armorWarriorFlametalLegs.RequiredUpgradeItems.Add("AshenChitin_TW", 5);
            armorWarriorFlametalLegs.CraftAmount = 1;

            // Helmet Vidar
            Item helmetVidar = new("armory", "HelmetVidar_TW");

            helmetVidar.Configurable = ItemManager.Configurability.Recipe;
            // The Vidar line starts at level 3 from the game's drake helmet.
            helmetVidar.Crafting.Add("Armory_TW", 3);
            // The drake helmet is the first resource, so its gems carry over.
            helmetVidar.RequiredItems.Add("HelmetDrake", 1);
            helmetVidar.RequiredItems.Add("Silver", 12);
            helmetVidar.RequiredItems.Add("Bronze", 10);
            helmetVidar.RequiredItems.Add("WolfFang", 4);
            // The upgrade silver equals the initial 12, and bronze drops from 10 to 6.
            helmetVidar.RequiredUpgradeItems.Add("Silver", 12);
            helmetVidar.RequiredUpgradeItems.Add("Bronze", 6);
            helmetVidar.RequiredUpgradeItems.Add("WolfFang", 3);
            helmetVidar.CraftAmount = 1;
            
            // Vidar Chest
            Item armorVidarChest = new("armory", "ArmorVidarChest_TW");

            armorVidarChest.Configurable = ItemManager.Configurability.Recipe;
            armorVidarChest.Crafting.Add("Armory_TW", 3);
            // Consumes the wolf chest.
            armorVidarChest.RequiredItems.Add("ArmorWolfChest", 1);
            armorVidarChest.RequiredItems.Add("Silver", 12);
            armorVidarChest.RequiredItems.Add("Bronze", 10);
            armorVidarChest.RequiredItems.Add("WolfPelt", 4);
            armorVidarChest.RequiredUpgradeItems.Add("Silver", 12);
            armorVidarChest.RequiredUpgradeItems.Add("Bronze", 6);
            armorVidarChest.RequiredUpgradeItems.Add("WolfPelt", 3);
            armorVidarChest.CraftAmount = 1;

            // Vidar Legs
            Item armorVidarLegs = new("armory", "ArmorVidarLegs_TW");

            armorVidarLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVidarLegs.Crafting.Add("Armory_TW", 3);
            // Consumes the wolf legs.
            armorVidarLegs.RequiredItems.Add("ArmorWolfLegs", 1);
            armorVidarLegs.RequiredItems.Add("Silver", 12);
            armorVidarLegs.RequiredItems.Add("Bronze", 10);
            // Wolf hair bundles 10 at first and 8 per upgrade.
            armorVidarLegs.RequiredItems.Add("WolfHairBundle", 10);
            armorVidarLegs.RequiredUpgradeItems.Add("Silver", 12);
            armorVidarLegs.RequiredUpgradeItems.Add("Bronze", 6);
            armorVidarLegs.RequiredUpgradeItems.Add("WolfHairBundle", 8);
            armorVidarLegs.CraftAmount = 1;

            // Helmet Vidar Black Metal
            Item helmetVidarBM = new("armory", "HelmetVidarBM_TW");

            helmetVidarBM.Configurable = ItemManager.Configurability.Recipe;
            // Level 4 black metal Vidar tier.
            helmetVidarBM.Crafting.Add("Armory_TW", 4);
            // Consumes the level 3 Vidar helmet.
            helmetVidarBM.RequiredItems.Add("HelmetVidar_TW", 1);
            helmetVidarBM.RequiredItems.Add("BlackMetal", 25);
            helmetVidarBM.RequiredItems.Add("Tar", 12);
            helmetVidarBM.RequiredItems.Add("LoxBone_TW", 6);
            helmetVidarBM.RequiredUpgradeItems.Add("BlackMetal", 12);
            helmetVidarBM.RequiredUpgradeItems.Add("Tar", 6);
            helmetVidarBM.RequiredUpgradeItems.Add("LoxBone_TW", 3);
            helmetVidarBM.CraftAmount = 1;

            // Vidar Black Metal Chest
            Item armorVidarBMChest = new("armory", "ArmorVidarBMChest_TW");

            armorVidarBMChest.Configurable = ItemManager.Configurability.Recipe;
            armorVidarBMChest.Crafting.Add("Armory_TW", 4);
            // Consumes the level 3 Vidar chest.
            armorVidarBMChest.RequiredItems.Add("ArmorVidarChest_TW", 1);
            armorVidarBMChest.RequiredItems.Add("BlackMetal", 25);
            armorVidarBMChest.RequiredItems.Add("LinenThread", 12);
            armorVidarBMChest.RequiredItems.Add("LoxPelt", 8);
            armorVidarBMChest.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorVidarBMChest.RequiredUpgradeItems.Add("LinenThread", 6);
            armorVidarBMChest.RequiredUpgradeItems.Add("LoxPelt", 4);
            armorVidarBMChest.CraftAmount = 1;

            // Vidar Black Metal Legs
            Item armorVidarBMLegs = new("armory", "ArmorVidarBMLegs_TW");

            armorVidarBMLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVidarBMLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the level 3 Vidar legs.
            armorVidarBMLegs.RequiredItems.Add("ArmorVidarLegs_TW", 1);
            armorVidarBMLegs.RequiredItems.Add("BlackMetal", 25);
            armorVidarBMLegs.RequiredItems.Add("LoxPelt", 8);
            // Needles 8 at first and 4 per upgrade.
            armorVidarBMLegs.RequiredItems.Add("Needle", 8);
            armorVidarBMLegs.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorVidarBMLegs.RequiredUpgradeItems.Add("LoxPelt", 4);
            armorVidarBMLegs.RequiredUpgradeItems.Add("Needle", 4);
            armorVidarBMLegs.CraftAmount = 1;

            // Helmet Vidar Carapace
            Item helmetVidarCarapace = new("armory", "HelmetVidarCarapace_TW");

            helmetVidarCarapace.Configurable = ItemManager.Configurability.Recipe;
            helmetVidarCarapace.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Vidar helmet.
            helmetVidarCarapace.RequiredItems.Add("HelmetVidarBM_TW", 1);
            helmetVidarCarapace.RequiredItems.Add("Carapace", 25);
            helmetVidarCarapace.RequiredItems.Add("Eitr", 8);
            helmetVidarCarapace.RequiredItems.Add("DarkCrystal_TW", 6);
            helmetVidarCarapace.RequiredUpgradeItems.Add("Carapace", 12);
            helmetVidarCarapace.RequiredUpgradeItems.Add("Eitr", 4);
            // The upgrade asks for 4 dark crystals of the initial 6, not half.
            helmetVidarCarapace.RequiredUpgradeItems.Add("DarkCrystal_TW", 4);
            helmetVidarCarapace.CraftAmount = 1;

            // Vidar Carapace Chest
            Item armorVidarCarapaceChest = new("armory", "ArmorVidarCarapaceChest_TW");

            armorVidarCarapaceChest.Configurable = ItemManager.Configurability.Recipe;
            armorVidarCarapaceChest.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Vidar chest.
            armorVidarCarapaceChest.RequiredItems.Add("ArmorVidarBMChest_TW", 1);
            armorVidarCarapaceChest.RequiredItems.Add("Carapace", 25);
            armorVidarCarapaceChest.RequiredItems.Add("Eitr", 8);
            armorVidarCarapaceChest.RequiredItems.Add("ScaleHide", 12);
            armorVidarCarapaceChest.RequiredUpgradeItems.Add("Carapace", 12);
            armorVidarCarapaceChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorVidarCarapaceChest.RequiredUpgradeItems.Add("ScaleHide", 6);
            armorVidarCarapaceChest.CraftAmount = 1;

            // Vidar Carapace Legs
            Item armorVidarCarapaceLegs = new("armory", "ArmorVidarCarapaceLegs_TW");

            armorVidarCarapaceLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVidarCarapaceLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Vidar legs.
            armorVidarCarapaceLegs.RequiredItems.Add("ArmorVidarBMLegs_TW", 1);
            armorVidarCarapaceLegs.RequiredItems.Add("Softtissue", 25);
            armorVidarCarapaceLegs.RequiredItems.Add("Eitr", 8);
            // JuteBlack_TW is an item from the required dependency, 10 at first and 5 per upgrade.
            armorVidarCarapaceLegs.RequiredItems.Add("JuteBlack_TW", 10);
            armorVidarCarapaceLegs.RequiredUpgradeItems.Add("Softtissue", 12);
            armorVidarCarapaceLegs.RequiredUpgradeItems.Add("Eitr", 4);
            armorVidarCarapaceLegs.RequiredUpgradeItems.Add("JuteBlack_TW", 5);
            armorVidarCarapaceLegs.CraftAmount = 1;

            // Helmet Vidar Flametal
            Item helmetVidarFlametal = new("armory", "HelmetVidarFlametal_TW");

            helmetVidarFlametal.Configurable = ItemManager.Configurability.Recipe;
            helmetVidarFlametal.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Vidar helmet.
            helmetVidarFlametal.RequiredItems.Add("HelmetVidarCarapace_TW", 1);
            helmetVidarFlametal.RequiredItems.Add("Flametal", 30);
            helmetVidarFlametal.RequiredItems.Add("VolcanicCrystal_TW", 15);
            helmetVidarFlametal.RequiredItems.Add("AshenFang_TW", 8);
            helmetVidarFlametal.RequiredUpgradeItems.Add("Flametal", 15);
            helmetVidarFlametal.RequiredUpgradeItems.Add("VolcanicCrystal_TW", 8);
            helmetVidarFlametal.RequiredUpgradeItems.Add("AshenFang_TW", 4);
            helmetVidarFlametal.CraftAmount = 1;

            // Vidar Flametal Chest
            Item armorVidarFlametalChest = new("armory", "ArmorVidarFlametalChest_TW");

            armorVidarFlametalChest.Configurable = ItemManager.Configurability.Recipe;
            armorVidarFlametalChest.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Vidar chest.
            armorVidarFlametalChest.RequiredItems.Add("ArmorVidarCarapaceChest_TW", 1);
            armorVidarFlametalChest.RequiredItems.Add("Flametal", 30);
            armorVidarFlametalChest.RequiredItems.Add("AshenScale_TW", 12);
            // Lava glands 8 at first and 4 per upgrade.
            armorVidarFlametalChest.RequiredItems.Add("LavaGland_TW", 8);
            armorVidarFlametalChest.RequiredUpgradeItems.Add("Flametal", 15);
            armorVidarFlametalChest.RequiredUpgradeItems.Add("AshenScale_TW", 6);
            armorVidarFlametalChest.RequiredUpgradeItems.Add("LavaGland_TW", 4);
            armorVidarFlametalChest.CraftAmount = 1;

            // Vidar Flametal Legs
            Item armorVidarFlametalLegs = new("armory", "ArmorVidarFlametalLegs_TW");

            armorVidarFlametalLegs.Configurable = ItemManager.Configurability.Recipe;
            armorVidarFlametalLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Vidar legs.
            armorVidarFlametalLegs.RequiredItems.Add("ArmorVidarCarapaceLegs_TW", 1);
            armorVidarFlametalLegs.RequiredItems.Add("Flametal", 30);
            armorVidarFlametalLegs.RequiredItems.Add("AshenFur_TW", 12);
            armorVidarFlametalLegs.RequiredItems.Add("AshenChitin_TW", 8);
            // The upgrade takes 12 flametal here, while the Vidar flametal helmet and chest take
            // 15.
            armorVidarFlametalLegs.RequiredUpgradeItems.Add("Flametal", 12);
            armorVidarFlametalLegs.RequiredUpgradeItems.Add("AshenFur_TW", 6);
            armorVidarFlametalLegs.RequiredUpgradeItems.Add("AshenChitin_TW", 4);
            armorVidarFlametalLegs.CraftAmount = 1;
            
            // Helmet Fenrir
            Item helmetFenrir = new("armory", "HelmetFenrir_TW");

            // Switches the helmet prefab's materials to the CustomCreature shader through
            // PieceManager's replacer. Only the four Fenrir helmets get this call; their chest and
            // leg pieces do not.
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(helmetFenrir.Prefab, PieceManager.MaterialReplacer.ShaderType.CustomCreature);

            helmetFenrir.Configurable = ItemManager.Configurability.Recipe;
            // The Fenrir line starts at level 3 from the game's Fenring helmet, which is the first
            // resource and therefore the one checked for gems.
            helmetFenrir.Crafting.Add("Armory_TW", 3);
            helmetFenrir.RequiredItems.Add("HelmetFenring", 1);
            helmetFenrir.RequiredItems.Add("Silver", 20);
            helmetFenrir.RequiredItems.Add("JuteRed", 6);
            helmetFenrir.RequiredItems.Add("WolfFang", 6);
            helmetFenrir.RequiredUpgradeItems.Add("Silver", 10);
            helmetFenrir.RequiredUpgradeItems.Add("JuteRed", 3);
            helmetFenrir.RequiredUpgradeItems.Add("WolfFang", 3);
            helmetFenrir.CraftAmount = 1;
            
            // Fenrir Chest
            Item armorFenrirChest = new("armory", "ArmorFenrirChest_TW");

            armorFenrirChest.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirChest.Crafting.Add("Armory_TW", 3);
            // Consumes the Fenring chest.
            armorFenrirChest.RequiredItems.Add("ArmorFenringChest", 1);
            armorFenrirChest.RequiredItems.Add("Silver", 20);
            armorFenrirChest.RequiredItems.Add("JuteRed", 8);
            armorFenrirChest.RequiredItems.Add("WolfPelt", 6);
            armorFenrirChest.RequiredUpgradeItems.Add("Silver", 10);
            armorFenrirChest.RequiredUpgradeItems.Add("JuteRed", 4);
            armorFenrirChest.RequiredUpgradeItems.Add("WolfPelt", 3);
            armorFenrirChest.CraftAmount = 1;

            // Fenrir Legs
            Item armorFenrirLegs = new("armory", "ArmorFenrirLegs_TW");

            armorFenrirLegs.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirLegs.Crafting.Add("Armory_TW", 3);
            // Consumes the Fenring legs.
            armorFenrirLegs.RequiredItems.Add("ArmorFenringLegs", 1);
            armorFenrirLegs.RequiredItems.Add("Silver", 20);
            // 20 wolf hair bundles and 12 obsidian at first, 10 and 6 per upgrade.
            armorFenrirLegs.RequiredItems.Add("WolfHairBundle", 20);
            armorFenrirLegs.RequiredItems.Add("Obsidian", 12);
            armorFenrirLegs.RequiredUpgradeItems.Add("Silver", 10);
            armorFenrirLegs.RequiredUpgradeItems.Add("WolfHairBundle", 10);
            armorFenrirLegs.RequiredUpgradeItems.Add("Obsidian", 6);
            armorFenrirLegs.CraftAmount = 1;

            // Helmet Fenrir Black Metal
            Item helmetFenrirBM = new("armory", "HelmetFenrirBM_TW");

            // Same shader swap as the level 3 Fenrir helmet, applied to this helmet's own prefab.
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(helmetFenrirBM.Prefab, PieceManager.MaterialReplacer.ShaderType.CustomCreature);

            helmetFenrirBM.Configurable = ItemManager.Configurability.Recipe;
            helmetFenrirBM.Crafting.Add("Armory_TW", 4);
            // Consumes the level 3 Fenrir helmet.
            helmetFenrirBM.RequiredItems.Add("HelmetFenrir_TW", 1);
            helmetFenrirBM.RequiredItems.Add("BlackMetal", 20);
            helmetFenrirBM.RequiredItems.Add("LinenThread", 12);
            helmetFenrirBM.RequiredItems.Add("LoxPelt", 8);
            helmetFenrirBM.RequiredUpgradeItems.Add("BlackMetal", 10);
            helmetFenrirBM.RequiredUpgradeItems.Add("LinenThread", 6);
            helmetFenrirBM.RequiredUpgradeItems.Add("LoxPelt", 4);
            helmetFenrirBM.CraftAmount = 1;

            // Fenrir Black Metal Chest
            Item armorFenrirBMChest = new("armory", "ArmorFenrirBMChest_TW");

            armorFenrirBMChest.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirBMChest.Crafting.Add("Armory_TW", 4);
            // Consumes the level 3 Fenrir chest.
            armorFenrirBMChest.RequiredItems.Add("ArmorFenrirChest_TW", 1);
            armorFenrirBMChest.RequiredItems.Add("BlackMetal", 20);
            armorFenrirBMChest.RequiredItems.Add("LinenThread", 12);
            armorFenrirBMChest.RequiredItems.Add("LoxBone_TW", 8);
            armorFenrirBMChest.RequiredUpgradeItems.Add("BlackMetal", 10);
            armorFenrirBMChest.RequiredUpgradeItems.Add("LinenThread", 6);
            armorFenrirBMChest.RequiredUpgradeItems.Add("LoxBone_TW", 4);
            armorFenrirBMChest.CraftAmount = 1;

            // Fenrir Black Metal Legs
            Item armorFenrirBMLegs = new("armory", "ArmorFenrirBMLegs_TW");

            armorFenrirBMLegs.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirBMLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the level 3 Fenrir legs.
            armorFenrirBMLegs.RequiredItems.Add("ArmorFenrirLegs_TW", 1);
            armorFenrirBMLegs.RequiredItems.Add("BlackMetal", 20);
            armorFenrirBMLegs.RequiredItems.Add("Tar", 12);
            armorFenrirBMLegs.RequiredItems.Add("Needle", 8);
            armorFenrirBMLegs.RequiredUpgradeItems.Add("BlackMetal", 10);
            armorFenrirBMLegs.RequiredUpgradeItems.Add("Tar", 6);
            armorFenrirBMLegs.RequiredUpgradeItems.Add("Needle", 4);
            armorFenrirBMLegs.CraftAmount = 1;

            // Helmet Fenrir Carapace
            Item helmetFenrirCarapace = new("armory", "HelmetFenrirCarapace_TW");

            // Shader swap for the carapace Fenrir helmet prefab.
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(helmetFenrirCarapace.Prefab, PieceManager.MaterialReplacer.ShaderType.CustomCreature);

            helmetFenrirCarapace.Configurable = ItemManager.Configurability.Recipe;
            helmetFenrirCarapace.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Fenrir helmet.
            helmetFenrirCarapace.RequiredItems.Add("HelmetFenrirBM_TW", 1);
            helmetFenrirCarapace.RequiredItems.Add("Carapace", 25);
            helmetFenrirCarapace.RequiredItems.Add("Eitr", 8);
            helmetFenrirCarapace.RequiredItems.Add("VenomousFang_TW", 6);
            helmetFenrirCarapace.RequiredUpgradeItems.Add("Carapace", 12);
            helmetFenrirCarapace.RequiredUpgradeItems.Add("Eitr", 4);
            helmetFenrirCarapace.RequiredUpgradeItems.Add("VenomousFang_TW", 3);
            helmetFenrirCarapace.CraftAmount = 1;

            // Fenrir Carapace Chest
            Item armorFenrirCarapaceChest = new("armory", "ArmorFenrirCarapaceChest_TW");

            armorFenrirCarapaceChest.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirCarapaceChest.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Fenrir chest. Soft tissue replaces carapace for this chest.
            armorFenrirCarapaceChest.RequiredItems.Add("ArmorFenrirBMChest_TW", 1);
            armorFenrirCarapaceChest.RequiredItems.Add("Softtissue", 25);
            armorFenrirCarapaceChest.RequiredItems.Add("Eitr", 8);
            armorFenrirCarapaceChest.RequiredItems.Add("JuteBlack_TW", 10);
            armorFenrirCarapaceChest.RequiredUpgradeItems.Add("Softtissue", 12);
            armorFenrirCarapaceChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorFenrirCarapaceChest.RequiredUpgradeItems.Add("JuteBlack_TW", 5);
            armorFenrirCarapaceChest.CraftAmount = 1;

            // Fenrir Carapace Legs
            Item armorFenrirCarapaceLegs = new("armory", "ArmorFenrirCarapaceLegs_TW");

            armorFenrirCarapaceLegs.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirCarapaceLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the black metal Fenrir legs.
            armorFenrirCarapaceLegs.RequiredItems.Add("ArmorFenrirBMLegs_TW", 1);
            armorFenrirCarapaceLegs.RequiredItems.Add("Softtissue", 25);
            armorFenrirCarapaceLegs.RequiredItems.Add("Eitr", 8);
            armorFenrirCarapaceLegs.RequiredItems.Add("ScaleHide", 12);
            armorFenrirCarapaceLegs.RequiredUpgradeItems.Add("Softtissue", 12);
            armorFenrirCarapaceLegs.RequiredUpgradeItems.Add("Eitr", 4);
            armorFenrirCarapaceLegs.RequiredUpgradeItems.Add("ScaleHide", 6);
            armorFenrirCarapaceLegs.CraftAmount = 1;

            // Helmet Fenrir Tyranium
            Item helmetFenrirTyranium = new("armory", "HelmetFenrirTyranium_TW");

            // Shader swap for the tyranium Fenrir helmet, the last of the four.
            PieceManager.MaterialReplacer.RegisterGameObjectForShaderSwap(helmetFenrirTyranium.Prefab, PieceManager.MaterialReplacer.ShaderType.CustomCreature);

            helmetFenrirTyranium.Configurable = ItemManager.Configurability.Recipe;
            helmetFenrirTyranium.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Fenrir helmet.
            helmetFenrirTyranium.RequiredItems.Add("HelmetFenrirCarapace_TW", 1);
            helmetFenrirTyranium.RequiredItems.Add("TyraniumBar_TW", 30);
            helmetFenrirTyranium.RequiredItems.Add("ArcticWolfPelt_TW", 12);
            // PrimalFenrisHairBundle_TW appears in all three tyranium Fenrir pieces, 8, 8 and 10
            // at first.
            helmetFenrirTyranium.RequiredItems.Add("PrimalFenrisHairBundle_TW", 8);
            helmetFenrirTyranium.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            helmetFenrirTyranium.RequiredUpgradeItems.Add("ArcticWolfPelt_TW", 6);
            helmetFenrirTyranium.RequiredUpgradeItems.Add("PrimalFenrisHairBundle_TW", 4);
            helmetFenrirTyranium.CraftAmount = 1;

            // Fenrir Tyranium Chest
            Item armorFenrirTyraniumChest = new("armory", "ArmorFenrirTyraniumChest_TW");

            armorFenrirTyraniumChest.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirTyraniumChest.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Fenrir chest.
            armorFenrirTyraniumChest.RequiredItems.Add("ArmorFenrirCarapaceChest_TW", 1);
            armorFenrirTyraniumChest.RequiredItems.Add("TyraniumBar_TW", 30);
            armorFenrirTyraniumChest.RequiredItems.Add("ArcticSerpentScale_TW", 12);
            armorFenrirTyraniumChest.RequiredItems.Add("PrimalFenrisHairBundle_TW", 8);
            armorFenrirTyraniumChest.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            armorFenrirTyraniumChest.RequiredUpgradeItems.Add("ArcticSerpentScale_TW", 8);
            armorFenrirTyraniumChest.RequiredUpgradeItems.Add("PrimalFenrisHairBundle_TW", 4);
            armorFenrirTyraniumChest.CraftAmount = 1;

            // Fenrir Tyranium Legs
            Item armorFenrirTyraniumLegs = new("armory", "ArmorFenrirTyraniumLegs_TW");

            armorFenrirTyraniumLegs.Configurable = ItemManager.Configurability.Recipe;
            armorFenrirTyraniumLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Fenrir legs.
            armorFenrirTyraniumLegs.RequiredItems.Add("ArmorFenrirCarapaceLegs_TW", 1);
            armorFenrirTyraniumLegs.RequiredItems.Add("TyraniumBar_TW", 30);
            armorFenrirTyraniumLegs.RequiredItems.Add("PrimalFenrisHairBundle_TW", 10);
            armorFenrirTyraniumLegs.RequiredItems.Add("FrozenClaw_TW", 8);
            armorFenrirTyraniumLegs.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            armorFenrirTyraniumLegs.RequiredUpgradeItems.Add("PrimalFenrisHairBundle_TW", 5);
            armorFenrirTyraniumLegs.RequiredUpgradeItems.Add("FrozenClaw_TW", 4);
            armorFenrirTyraniumLegs.CraftAmount = 1;
            
            // Helmet Sturdy
            Item helmetBold = new("armory", "HelmetBold_TW");
            
            helmetBold.Configurable = ItemManager.Configurability.Recipe;
            // The Bold line starts directly at level 4 from the game's padded helmet, which the
            // gem patch inspects.
            helmetBold.Crafting.Add("Armory_TW", 4);
            helmetBold.RequiredItems.Add("HelmetPadded", 1);
            helmetBold.RequiredItems.Add("BlackMetal", 12);
            helmetBold.RequiredItems.Add("LoxPelt", 6);
            helmetBold.RequiredItems.Add("LoxBone_TW", 4);
            // The upgrade black metal equals the initial 12.
            helmetBold.RequiredUpgradeItems.Add("BlackMetal", 12);
            helmetBold.RequiredUpgradeItems.Add("LoxPelt", 4);
            helmetBold.RequiredUpgradeItems.Add("LoxBone_TW", 3);
            helmetBold.CraftAmount = 1;
            
            // Sturdy Chest
            Item armorBoldChest = new("armory", "ArmorBoldChest_TW");
            
            armorBoldChest.Configurable = ItemManager.Configurability.Recipe;
            armorBoldChest.Crafting.Add("Armory_TW", 4);
            // Consumes the padded cuirass.
            armorBoldChest.RequiredItems.Add("ArmorPaddedCuirass", 1);
            armorBoldChest.RequiredItems.Add("BlackMetal", 12);
            armorBoldChest.RequiredItems.Add("Tar", 6);
            armorBoldChest.RequiredItems.Add("LoxPelt", 6);
            armorBoldChest.RequiredUpgradeItems.Add("BlackMetal", 12);
            // The upgrade tar equals the initial 6.
            armorBoldChest.RequiredUpgradeItems.Add("Tar", 6);
            armorBoldChest.RequiredUpgradeItems.Add("LoxPelt", 4);
            armorBoldChest.CraftAmount = 1;
            
            // Sturdy Greaves
            Item armorBoldLegs = new("armory", "ArmorBoldLegs_TW");
            
            armorBoldLegs.Configurable = ItemManager.Configurability.Recipe;
            armorBoldLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the padded greaves.
            armorBoldLegs.RequiredItems.Add("ArmorPaddedGreaves", 1);
            armorBoldLegs.RequiredItems.Add("BlackMetal", 12);
            armorBoldLegs.RequiredItems.Add("LinenThread", 10);
            armorBoldLegs.RequiredItems.Add("Needle", 6);
            armorBoldLegs.RequiredUpgradeItems.Add("BlackMetal", 12);
            armorBoldLegs.RequiredUpgradeItems.Add("LinenThread", 6);
            armorBoldLegs.RequiredUpgradeItems.Add("Needle", 4);
            armorBoldLegs.CraftAmount = 1;
            
            // Helmet Sturdy Carapace
            Item helmetBoldCarapace = new("armory", "HelmetBoldCarapace_TW");
            
            helmetBoldCarapace.Configurable = ItemManager.Configurability.Recipe;
            helmetBoldCarapace.Crafting.Add("Armory_TW", 4);
            // Consumes the level 4 Bold helmet.
            helmetBoldCarapace.RequiredItems.Add("HelmetBold_TW", 1);
            helmetBoldCarapace.RequiredItems.Add("Carapace", 25);
            helmetBoldCarapace.RequiredItems.Add("Eitr", 8);
            helmetBoldCarapace.RequiredItems.Add("DarkCrystal_TW", 6);
            helmetBoldCarapace.RequiredUpgradeItems.Add("Carapace", 12);
            helmetBoldCarapace.RequiredUpgradeItems.Add("Eitr", 4);
            helmetBoldCarapace.RequiredUpgradeItems.Add("DarkCrystal_TW", 3);
            helmetBoldCarapace.CraftAmount = 1;
            
            // Sturdy Carapace Chest
            Item armorBoldCarapaceChest = new("armory", "ArmorBoldCarapaceChest_TW");
            
            armorBoldCarapaceChest.Configurable = ItemManager.Configurability.Recipe;
            armorBoldCarapaceChest.Crafting.Add("Armory_TW", 4);
            // Consumes the level 4 Bold chest.
            armorBoldCarapaceChest.RequiredItems.Add("ArmorBoldChest_TW", 1);
            armorBoldCarapaceChest.RequiredItems.Add("Carapace", 25);
            armorBoldCarapaceChest.RequiredItems.Add("Eitr", 8);
            // Scale hide 15 at first and 8 per upgrade.
            armorBoldCarapaceChest.RequiredItems.Add("ScaleHide", 15);
            armorBoldCarapaceChest.RequiredUpgradeItems.Add("Carapace", 12);
            armorBoldCarapaceChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorBoldCarapaceChest.RequiredUpgradeItems.Add("ScaleHide", 8);
            armorBoldCarapaceChest.CraftAmount = 1;
            
            // Sturdy Carapace Legs
            Item armorBoldCarapaceLegs = new("armory", "ArmorBoldCarapaceLegs_TW");
            
            armorBoldCarapaceLegs.Configurable = ItemManager.Configurability.Recipe;
            armorBoldCarapaceLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the level 4 Bold legs.
            armorBoldCarapaceLegs.RequiredItems.Add("ArmorBoldLegs_TW", 1);
            armorBoldCarapaceLegs.RequiredItems.Add("Carapace", 25);
            armorBoldCarapaceLegs.RequiredItems.Add("Eitr", 8);
            armorBoldCarapaceLegs.RequiredItems.Add("Softtissue", 15);
            armorBoldCarapaceLegs.RequiredUpgradeItems.Add("Carapace", 12);
            armorBoldCarapaceLegs.RequiredUpgradeItems.Add("Eitr", 4);
            armorBoldCarapaceLegs.RequiredUpgradeItems.Add("Softtissue", 8);
            armorBoldCarapaceLegs.CraftAmount = 1;
            
            // Helmet Sturdy Flametal
            Item helmetBoldFlametal = new("armory", "HelmetBoldFlametal_TW");
            
            helmetBoldFlametal.Configurable = ItemManager.Configurability.Recipe;
            helmetBoldFlametal.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Bold helmet.
            helmetBoldFlametal.RequiredItems.Add("HelmetBoldCarapace_TW", 1);
            helmetBoldFlametal.RequiredItems.Add("Flametal", 30);
            helmetBoldFlametal.RequiredItems.Add("AshenFang_TW", 12);
            helmetBoldFlametal.RequiredItems.Add("LavaGland_TW", 8);
            helmetBoldFlametal.RequiredUpgradeItems.Add("Flametal", 15);
            helmetBoldFlametal.RequiredUpgradeItems.Add("AshenFang_TW", 6);
            helmetBoldFlametal.RequiredUpgradeItems.Add("LavaGland_TW", 4);
            helmetBoldFlametal.CraftAmount = 1;
            
            // Sturdy Flametal Chest
            Item armorBoldFlametalChest = new("armory", "ArmorBoldFlametalChest_TW");
            
            armorBoldFlametalChest.Configurable = ItemManager.Configurability.Recipe;
            armorBoldFlametalChest.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Bold chest.
            armorBoldFlametalChest.RequiredItems.Add("ArmorBoldCarapaceChest_TW", 1);
            armorBoldFlametalChest.RequiredItems.Add("Flametal", 30);
            armorBoldFlametalChest.RequiredItems.Add("VolcanicCrystal_TW", 15);
            armorBoldFlametalChest.RequiredItems.Add("AshenScale_TW", 8);
            armorBoldFlametalChest.RequiredUpgradeItems.Add("Flametal", 15);
            armorBoldFlametalChest.RequiredUpgradeItems.Add("VolcanicCrystal_TW", 8);
            // The upgrade ash scales equal the initial 8.
            armorBoldFlametalChest.RequiredUpgradeItems.Add("AshenScale_TW", 8);
            armorBoldFlametalChest.CraftAmount = 1;
            
            // Sturdy Flametal Legs
            Item armorBoldFlametalLegs = new("armory", "ArmorBoldFlametalLegs_TW");
            
            armorBoldFlametalLegs.Configurable = ItemManager.Configurability.Recipe;
            armorBoldFlametalLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the carapace Bold legs.
            armorBoldFlametalLegs.RequiredItems.Add("ArmorBoldCarapaceLegs_TW", 1);
            armorBoldFlametalLegs.RequiredItems.Add("Flametal", 30);
            armorBoldFlametalLegs.RequiredItems.Add("AshenFur_TW", 12);
            armorBoldFlametalLegs.RequiredItems.Add("AshenClaw_TW", 8);
            armorBoldFlametalLegs.RequiredUpgradeItems.Add("Flametal", 15);
            armorBoldFlametalLegs.RequiredUpgradeItems.Add("AshenFur_TW", 6);
            // The upgrade claws equal the initial 8.
            armorBoldFlametalLegs.RequiredUpgradeItems.Add("AshenClaw_TW", 8);
            armorBoldFlametalLegs.CraftAmount = 1;
            
            // Helmet Legion
            Item helmetLegion = new("armory", "HelmetLegion_TW");
            
            helmetLegion.Configurable = ItemManager.Configurability.Recipe;
            // The Legion line starts at level 4 from the game's carapace helmet and has only one
            // more tier, flametal.
            helmetLegion.Crafting.Add("Armory_TW", 4);
            // The carapace helmet is the first resource, so its gems carry over.
            helmetLegion.RequiredItems.Add("HelmetCarapace", 1);
            helmetLegion.RequiredItems.Add("Carapace", 12);
            helmetLegion.RequiredItems.Add("Eitr", 8);
            helmetLegion.RequiredItems.Add("Mandible", 4);
            helmetLegion.RequiredUpgradeItems.Add("Carapace", 12);
            helmetLegion.RequiredUpgradeItems.Add("Eitr", 4);
            helmetLegion.RequiredUpgradeItems.Add("Mandible", 2);
            helmetLegion.CraftAmount = 1;
            
            // Legion Chest
            Item armorLegionChest = new("armory", "ArmorLegionChest_TW");
            
            armorLegionChest.Configurable = ItemManager.Configurability.Recipe;
            armorLegionChest.Crafting.Add("Armory_TW", 4);
            // Consumes the game's carapace chest.
            armorLegionChest.RequiredItems.Add("ArmorCarapaceChest", 1);
            armorLegionChest.RequiredItems.Add("Carapace", 12);
            armorLegionChest.RequiredItems.Add("Eitr", 8);
            armorLegionChest.RequiredItems.Add("DarkCrystal_TW", 6);
            armorLegionChest.RequiredUpgradeItems.Add("Carapace", 12);
            armorLegionChest.RequiredUpgradeItems.Add("Eitr", 4);
            armorLegionChest.RequiredUpgradeItems.Add("DarkCrystal_TW", 3);
            armorLegionChest.CraftAmount = 1;
            
            // Legion Legs
            Item armorLegionLegs = new("armory", "ArmorLegionLegs_TW");
            
            armorLegionLegs.Configurable = ItemManager.Configurability.Recipe;
            armorLegionLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the game's carapace legs.
            armorLegionLegs.RequiredItems.Add("ArmorCarapaceLegs", 1);
            armorLegionLegs.RequiredItems.Add("Softtissue", 12);
            armorLegionLegs.RequiredItems.Add("Eitr", 8);
            armorLegionLegs.RequiredItems.Add("ScaleHide", 8);
            armorLegionLegs.RequiredUpgradeItems.Add("Softtissue", 12);
            armorLegionLegs.RequiredUpgradeItems.Add("Eitr", 4);
            armorLegionLegs.RequiredUpgradeItems.Add("ScaleHide", 4);
            armorLegionLegs.CraftAmount = 1;
            
            // Helmet Legion Flametal
            Item helmetLegionFlametal = new("armory", "HelmetLegionFlametal_TW");
            
            helmetLegionFlametal.Configurable = ItemManager.Configurability.Recipe;
            helmetLegionFlametal.Crafting.Add("Armory_TW", 4);
            // Consumes the Legion helmet.
            helmetLegionFlametal.RequiredItems.Add("HelmetLegion_TW", 1);
            helmetLegionFlametal.RequiredItems.Add("Flametal", 30);
            helmetLegionFlametal.RequiredItems.Add("AshenChitin_TW", 12);
            helmetLegionFlametal.RequiredItems.Add("AshenFang_TW", 8);
            helmetLegionFlametal.RequiredUpgradeItems.Add("Flametal", 15);
            helmetLegionFlametal.RequiredUpgradeItems.Add("AshenChitin_TW", 6);
            helmetLegionFlametal.RequiredUpgradeItems.Add("AshenFang_TW", 4);
            helmetLegionFlametal.CraftAmount = 1;
            
            // Legion Flametal Chest
            Item armorLegionFlametalChest = new("armory", "ArmorLegionFlametalChest_TW");
            
            armorLegionFlametalChest.Configurable = ItemManager.Configurability.Recipe;
            armorLegionFlametalChest.Crafting.Add("Armory_TW", 4);
            // Consumes the Legion chest.
            armorLegionFlametalChest.RequiredItems.Add("ArmorLegionChest_TW", 1);
            armorLegionFlametalChest.RequiredItems.Add("Flametal", 30);
            armorLegionFlametalChest.RequiredItems.Add("AshenScale_TW", 12);
            armorLegionFlametalChest.RequiredItems.Add("LavaGland_TW", 8);
            armorLegionFlametalChest.RequiredUpgradeItems.Add("Flametal", 15);
            armorLegionFlametalChest.RequiredUpgradeItems.Add("AshenScale_TW", 6);
            armorLegionFlametalChest.RequiredUpgradeItems.Add("LavaGland_TW", 4);
            armorLegionFlametalChest.CraftAmount = 1;
            
            // Legion Flametal Legs
            Item armorLegionFlametalLegs = new("armory", "ArmorLegionFlametalLegs_TW");
            
            armorLegionFlametalLegs.Configurable = ItemManager.Configurability.Recipe;
            armorLegionFlametalLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the Legion legs.
            armorLegionFlametalLegs.RequiredItems.Add("ArmorLegionLegs_TW", 1);
            armorLegionFlametalLegs.RequiredItems.Add("Flametal", 30);
            armorLegionFlametalLegs.RequiredItems.Add("AshenFur_TW", 12);
            armorLegionFlametalLegs.RequiredItems.Add("AshenClaw_TW", 8);
            armorLegionFlametalLegs.RequiredUpgradeItems.Add("Flametal", 15);
            // Upgrade fur is 8 of the initial 12, not half.
            armorLegionFlametalLegs.RequiredUpgradeItems.Add("AshenFur_TW", 8);
            armorLegionFlametalLegs.RequiredUpgradeItems.Add("AshenClaw_TW", 4);
            armorLegionFlametalLegs.CraftAmount = 1;
            
            // Helmet Destruction
            Item helmetDestruction = new("armory", "HelmetDestruction_TW");
            
            helmetDestruction.Configurable = ItemManager.Configurability.Recipe;
            // Destruction starts at level 4 from the mage helmet. Sacrifice below also consumes
            // the same mage helmet, chest and legs, so one base set can become only one of the
            // two.
            helmetDestruction.Crafting.Add("Armory_TW", 4);
            // The mage helmet is the first resource, so its gems carry over.
            helmetDestruction.RequiredItems.Add("HelmetMage", 1);
            helmetDestruction.RequiredItems.Add("Softtissue", 12);
            helmetDestruction.RequiredItems.Add("Eitr", 10);
            helmetDestruction.RequiredItems.Add("DarkCrystal_TW", 8);
            helmetDestruction.RequiredUpgradeItems.Add("Softtissue", 12);
            helmetDestruction.RequiredUpgradeItems.Add("Eitr", 5);
            helmetDestruction.RequiredUpgradeItems.Add("DarkCrystal_TW", 4);
            helmetDestruction.CraftAmount = 1;
            
            // Destruction Chest
            Item armorDestructionChest = new("armory", "ArmorDestructionChest_TW");
            
            armorDestructionChest.Configurable = ItemManager.Configurability.Recipe;
            armorDestructionChest.Crafting.Add("Armory_TW", 4);
            // Consumes the mage chest.
            armorDestructionChest.RequiredItems.Add("ArmorMageChest", 1);
            armorDestructionChest.RequiredItems.Add("Softtissue", 12);
            armorDestructionChest.RequiredItems.Add("Eitr", 10);
            // Giant blood sacks 8 at first and 4 per upgrade.
            armorDestructionChest.RequiredItems.Add("GiantBloodSack", 8);
            armorDestructionChest.RequiredUpgradeItems.Add("Softtissue", 12);
            armorDestructionChest.RequiredUpgradeItems.Add("Eitr", 5);
            armorDestructionChest.RequiredUpgradeItems.Add("GiantBloodSack", 4);
            armorDestructionChest.CraftAmount = 1;
            
            // Destruction Legs
            Item armorDestructionLegs = new("armory", "ArmorDestructionLegs_TW");
            
            armorDestructionLegs.Configurable = ItemManager.Configurability.Recipe;
            armorDestructionLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the mage legs.
            armorDestructionLegs.RequiredItems.Add("ArmorMageLegs", 1);
            armorDestructionLegs.RequiredItems.Add("Softtissue", 12);
            armorDestructionLegs.RequiredItems.Add("Eitr", 10);
            armorDestructionLegs.RequiredItems.Add("ScaleHide", 8);
            armorDestructionLegs.RequiredUpgradeItems.Add("Softtissue", 12);
            armorDestructionLegs.RequiredUpgradeItems.Add("Eitr", 5);
            armorDestructionLegs.RequiredUpgradeItems.Add("ScaleHide", 6);
            armorDestructionLegs.CraftAmount = 1;
            
            // Helmet Destruction Tyranium
            Item helmetDestructionTyranium = new("armory", "HelmetDestructionTyranium_TW");
            
            helmetDestructionTyranium.Configurable = ItemManager.Configurability.Recipe;
            helmetDestructionTyranium.Crafting.Add("Armory_TW", 4);
            // Consumes the Destruction helmet; tyranium is this line's last tier.
            helmetDestructionTyranium.RequiredItems.Add("HelmetDestruction_TW", 1);
            helmetDestructionTyranium.RequiredItems.Add("TyraniumBar_TW", 30);
            helmetDestructionTyranium.RequiredItems.Add("GlacierCrystal_TW", 20);
            helmetDestructionTyranium.RequiredItems.Add("ArcticMammothTusk_TW", 10);
            helmetDestructionTyranium.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            helmetDestructionTyranium.RequiredUpgradeItems.Add("GlacierCrystal_TW", 10);
            helmetDestructionTyranium.RequiredUpgradeItems.Add("ArcticMammothTusk_TW", 5);
            helmetDestructionTyranium.CraftAmount = 1;
            
            // Destruction Tyranium Chest
            Item armorDestructionTyraniumChest = new("armory", "ArmorDestructionTyraniumChest_TW");
            
            armorDestructionTyraniumChest.Configurable = ItemManager.Configurability.Recipe;
            armorDestructionTyraniumChest.Crafting.Add("Armory_TW", 4);
            // Consumes the Destruction chest.
            armorDestructionTyraniumChest.RequiredItems.Add("ArmorDestructionChest_TW", 1);
            armorDestructionTyraniumChest.RequiredItems.Add("TyraniumBar_TW", 30);
            armorDestructionTyraniumChest.RequiredItems.Add("GlacierGland_TW", 14);
            armorDestructionTyraniumChest.RequiredItems.Add("ArcticSerpentScale_TW", 8);
            // 12 bars per upgrade here, against 15 for the helmet and legs of this tier.
            armorDestructionTyraniumChest.RequiredUpgradeItems.Add("TyraniumBar_TW", 12);
            armorDestructionTyraniumChest.RequiredUpgradeItems.Add("GlacierGland_TW", 7);
            armorDestructionTyraniumChest.RequiredUpgradeItems.Add("ArcticSerpentScale_TW", 4);
            armorDestructionTyraniumChest.CraftAmount = 1;
            
            // Destruction Tyranium Legs
            Item armorDestructionTyraniumLegs = new("armory", "ArmorDestructionTyraniumLegs_TW");
            
            armorDestructionTyraniumLegs.Configurable = ItemManager.Configurability.Recipe;
            armorDestructionTyraniumLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the Destruction legs.
            armorDestructionTyraniumLegs.RequiredItems.Add("ArmorDestructionLegs_TW", 1);
            armorDestructionTyraniumLegs.RequiredItems.Add("TyraniumBar_TW", 30);
            armorDestructionTyraniumLegs.RequiredItems.Add("FrozenFang_TW", 12);
            // JotunnTooth_TW is an item from the required dependency, 8 at first and 4 per
            // upgrade.
            armorDestructionTyraniumLegs.RequiredItems.Add("JotunnTooth_TW", 8);
            armorDestructionTyraniumLegs.RequiredUpgradeItems.Add("TyraniumBar_TW", 15);
            armorDestructionTyraniumLegs.RequiredUpgradeItems.Add("FrozenFang_TW", 6);
            armorDestructionTyraniumLegs.RequiredUpgradeItems.Add("JotunnTooth_TW", 4);
            armorDestructionTyraniumLegs.CraftAmount = 1;
            
            // Helmet Sacrifice
            Item helmetSacrifice = new("armory", "HelmetSacrifice_TW");
            
            helmetSacrifice.Configurable = ItemManager.Configurability.Recipe;
            // Sacrifice also starts from the mage helmet at level 4, the same base the Destruction
            // helmet consumes.
            helmetSacrifice.Crafting.Add("Armory_TW", 4);
            helmetSacrifice.RequiredItems.Add("HelmetMage", 1);
            helmetSacrifice.RequiredItems.Add("Carapace", 12);
            helmetSacrifice.RequiredItems.Add("Eitr", 10);
            // Dark crystals 10 at first and 5 per upgrade.
            helmetSacrifice.RequiredItems.Add("DarkCrystal_TW", 10);
            helmetSacrifice.RequiredUpgradeItems.Add("Carapace", 12);
            helmetSacrifice.RequiredUpgradeItems.Add("Eitr", 5);
            helmetSacrifice.RequiredUpgradeItems.Add("DarkCrystal_TW", 5);
            helmetSacrifice.CraftAmount = 1;
            
            // Sacrifice Chest
            Item armorSacrificeChest = new("armory", "ArmorSacrificeChest_TW");
            
            armorSacrificeChest.Configurable = ItemManager.Configurability.Recipe;
            armorSacrificeChest.Crafting.Add("Armory_TW", 4);
            // Consumes the mage chest, the same base the Destruction chest uses.
            armorSacrificeChest.RequiredItems.Add("ArmorMageChest", 1);
            armorSacrificeChest.RequiredItems.Add("ScaleHide", 10);
            armorSacrificeChest.RequiredItems.Add("Eitr", 10);
            armorSacrificeChest.RequiredItems.Add("JuteBlack_TW", 10);
            // The upgrade asks for 6 jute, more than half of the initial 10.
            armorSacrificeChest.RequiredUpgradeItems.Add("ScaleHide", 6);
            armorSacrificeChest.RequiredUpgradeItems.Add("Eitr", 5);
            armorSacrificeChest.RequiredUpgradeItems.Add("JuteBlack_TW", 6);
            armorSacrificeChest.CraftAmount = 1;
            
            // Sacrifice Legs
            Item armorSacrificeLegs = new("armory", "ArmorSacrificeLegs_TW");
            
            armorSacrificeLegs.Configurable = ItemManager.Configurability.Recipe;
            armorSacrificeLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the mage legs.
            armorSacrificeLegs.RequiredItems.Add("ArmorMageLegs", 1);
            armorSacrificeLegs.RequiredItems.Add("Softtissue", 12);
            armorSacrificeLegs.RequiredItems.Add("Eitr", 10);
            armorSacrificeLegs.RequiredItems.Add("VenomousFang_TW", 8);
            armorSacrificeLegs.RequiredUpgradeItems.Add("Softtissue", 12);
            armorSacrificeLegs.RequiredUpgradeItems.Add("Eitr", 5);
            armorSacrificeLegs.RequiredUpgradeItems.Add("VenomousFang_TW", 4);
            armorSacrificeLegs.CraftAmount = 1;
            
            // Helmet Sacrifice Flametal
            Item helmetSacrificeFlametal = new("armory", "HelmetSacrificeFlametal_TW");
            
            helmetSacrificeFlametal.Configurable = ItemManager.Configurability.Recipe;
            helmetSacrificeFlametal.Crafting.Add("Armory_TW", 4);
            // Consumes the Sacrifice helmet; flametal is this line's last tier.
            helmetSacrificeFlametal.RequiredItems.Add("HelmetSacrifice_TW", 1);
            helmetSacrificeFlametal.RequiredItems.Add("Flametal", 30);
            helmetSacrificeFlametal.RequiredItems.Add("MinotaurHorn_TW", 12);
            helmetSacrificeFlametal.RequiredItems.Add("DemonicEssence_TW", 12);
            helmetSacrificeFlametal.RequiredUpgradeItems.Add("Flametal", 15);
            helmetSacrificeFlametal.RequiredUpgradeItems.Add("MinotaurHorn_TW", 6);
            helmetSacrificeFlametal.RequiredUpgradeItems.Add("DemonicEssence_TW", 6);
            helmetSacrificeFlametal.CraftAmount = 1;
            
            // Sacrifice Flametal Chest
            Item armorSacrificeFlametalChest = new("armory", "ArmorSacrificeFlametalChest_TW");
            
            armorSacrificeFlametalChest.Configurable = ItemManager.Configurability.Recipe;
            armorSacrificeFlametalChest.Crafting.Add("Armory_TW", 4);
            // Consumes the Sacrifice chest.
            armorSacrificeFlametalChest.RequiredItems.Add("ArmorSacrificeChest_TW", 1);
            armorSacrificeFlametalChest.RequiredItems.Add("Flametal", 30);
            armorSacrificeFlametalChest.RequiredItems.Add("AshenScale_TW", 14);
            armorSacrificeFlametalChest.RequiredItems.Add("VolcanicCrystal_TW", 14);
            armorSacrificeFlametalChest.RequiredUpgradeItems.Add("Flametal", 15);
            armorSacrificeFlametalChest.RequiredUpgradeItems.Add("AshenScale_TW", 7);
            armorSacrificeFlametalChest.RequiredUpgradeItems.Add("VolcanicCrystal_TW", 7);
            armorSacrificeFlametalChest.CraftAmount = 1;
            
            // Sacrifice Flametal Legs
            Item armorSacrificeFlametalLegs = new("armory", "ArmorSacrificeFlametalLegs_TW");
            
            armorSacrificeFlametalLegs.Configurable = ItemManager.Configurability.Recipe;
            armorSacrificeFlametalLegs.Crafting.Add("Armory_TW", 4);
            // Consumes the Sacrifice legs.
            armorSacrificeFlametalLegs.RequiredItems.Add("ArmorSacrificeLegs_TW", 1);
            armorSacrificeFlametalLegs.RequiredItems.Add("Flametal", 30);
            armorSacrificeFlametalLegs.RequiredItems.Add("AshenClaw_TW", 12);
            armorSacrificeFlametalLegs.RequiredItems.Add("DemonicEssence_TW", 12);
            armorSacrificeFlametalLegs.RequiredUpgradeItems.Add("Flametal", 15);
            armorSacrificeFlametalLegs.RequiredUpgradeItems.Add("AshenClaw_TW", 6);
            armorSacrificeFlametalLegs.RequiredUpgradeItems.Add("DemonicEssence_TW", 6);
            // This is the last item. Everything has been declared before PatchAll, so the ObjectDB
            // postfix runs later with all recipes in place.
            armorSacrificeFlametalLegs.CraftAmount = 1;

            // Load Harmony patches
            Assembly assembly = Assembly.GetExecutingAssembly();
            // Applies every HarmonyPatch-attributed nested class in this assembly, which covers
            // the three StationExtension and ObjectDB patches and the crafting patch below.
            _harmony.PatchAll(assembly);
            // Starts watching the config file only after all entries are bound, so a reload never
            // meets a half-built configuration.
            SetupWatcher();
        }

        /// <summary>
        /// Unity calls this when the plug-in object is destroyed. Saving writes the current entry
        /// values, including any that ServerSync or a reload changed, back to the config file.
        /// </summary>
        private void OnDestroy()
        {
            Config.Save();
        }

        // Held by the plug-in: a watcher that nothing references is collected, and its events stop.
        private FileSystemWatcher _watcher = null!;

        /// <summary>
        /// Reloads the configuration whenever the plug-in's own config file is written, created or
        /// renamed.
        /// </summary>
        private void SetupWatcher()
        {
            // Watches the BepInEx config folder with the file name as the filter, so only events
            // for this plug-in's settings file raise events.
            FileSystemWatcher watcher = _watcher = new(BepInEx.Paths.ConfigPath, ConfigFileName);
            // All three events call the same handler; a rename raises Renamed instead of Changed,
            // so listening to both catches editors that save by swapping files.
            watcher.Changed += ReadConfigValues;
            watcher.Created += ReadConfigValues;
            watcher.Renamed += ReadConfigValues;
            // Subdirectories are included, so a file with the same name in a subfolder of the
            // config folder also triggers a reload of the main file.
            watcher.IncludeSubdirectories = true;
            // Sends the watcher's events through BepInEx's synchronizing object, so the handler
            // runs on the Unity main thread and not on a thread-pool thread.
            watcher.SynchronizingObject = ThreadingHelper.SynchronizingObject;
            // Events start only after all handlers and settings are in place.
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// The handler for all watcher events. It reloads the whole Config from disk, and failures
        /// only log.
        /// </summary>
        private void ReadConfigValues(object sender, FileSystemEventArgs e)
        {
            // A rename away or a delete also raises events; without this check Reload would run
            // against a missing file.
            if (!File.Exists(ConfigFileFullPath)) return;
            try
            {
                // Logged at debug level because one save in an editor can raise several events in
                // a row.
                ArmoryLogger.LogDebug("ReadConfigValues called");
                // Rereads every bound entry from disk. Synced entries are then handled by
                // ServerSync as usual.
                Config.Reload();
            }
            catch
            {
                // A bare catch swallows any exception, so a malformed file never stops the game;
                // the user only sees these two log lines.
                ArmoryLogger.LogError($"There was an issue loading your {ConfigFileName}");
                ArmoryLogger.LogError("Please check your config entries for spelling and format!");
            }
        }

        #region ConfigOptions

        /// <summary>
        /// Binds an entry and registers it with ConfigSync in one step. For example, group "1 -
        /// General", name "Lock Configuration", value On and synchronizedSetting true give an entry
        /// whose description ends with " [Synced with Server]".
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, ConfigDescription description,
            bool synchronizedSetting = true)
        {
            // Rebuilds the description so the sync note is added while the acceptable-value range
            // and tags stay as they were.
            ConfigDescription extendedDescription =
                new(
                    description.Description +
                    (synchronizedSetting ? " [Synced with Server]" : " [Not Synced with Server]"),
                    description.AcceptableValues, description.Tags);
            // Bind returns the existing entry if the file already holds this group and name, so
            // the saved value wins over the default.
            ConfigEntry<T> configEntry = Config.Bind(group, name, value, extendedDescription);

            // Every entry goes to ConfigSync, even unsynced ones; the flag below decides whether
            // its value is actually sent from the server.
            SyncedConfigEntry<T> syncedConfigEntry = ConfigSync.AddConfigEntry(configEntry);
            syncedConfigEntry.SynchronizedConfig = synchronizedSetting;

            return configEntry;
        }

        /// <summary>
        /// An overload that takes a plain string description and wraps it in a ConfigDescription
        /// with no range or tags, then uses the method above.
        /// </summary>
        private ConfigEntry<T> config<T>(string group, string name, T value, string description,
            bool synchronizedSetting = true) =>
            config(group, name, value, new ConfigDescription(description), synchronizedSetting);

        #endregion

        /// <summary>
        /// Replaces the game's search for extensions when the station asking is an armory, so forge
        /// extensions count toward the armory's level.
        /// </summary>
        [HarmonyPatch(typeof(StationExtension), nameof(StationExtension.FindExtensions))]
        private static class StationExtension_FindExtensionsArmory_Patch
        {
            /// <summary>
            /// Returning false skips the original method; returning true runs it unchanged for
            /// every other station.
            /// </summary>
            private static bool Prefix(StationExtension __instance, CraftingStation station, Vector3 pos,
                ref List<StationExtension> extensions)
            {
                // The check compares the instance name, which Unity builds from the prefab name
                // plus "(Clone)". Renaming the piece prefab means this string must change with it.
                if (station.gameObject.name == "Armory_TW(Clone)")
                {
                    // Walks every extension in the game, not only those attached to this station,
                    // and keeps the forge ones that are close enough.
                    foreach (StationExtension stationExtension in StationExtension.m_allExtensions)
                    {
                        // Skips extensions 30 or more units from the given position, and any
                        // extension whose station is not the forge. For example, an extension 29.5
                        // units away is kept and one 30 units away is skipped.
                        if (!(Vector3.Distance(stationExtension.transform.position, pos) < 30.0) ||
                            !(stationExtension.m_craftingStation.m_name == "$piece_forge"))
                            continue;
                        // Stacking extensions are always added; a non-stacking one is added only
                        // if ExtensionInList reports it is not already there, so two copies of the
                        // same non-stacking extension count once.
                        if (stationExtension.m_stack || !StationExtension.ExtensionInList(extensions, stationExtension))
                        {
                            extensions.Add(stationExtension);
                        }
                    }

                    // The list is filled in place through the ref parameter, so skipping the
                    // original still returns a result to the caller.
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Changes how a forge extension finds its station, so it can attach to an armory when no
        /// forge is near.
        /// </summary>
        [HarmonyPatch(typeof(StationExtension), nameof(StationExtension.FindClosestStationInRange),
            new Type[] { typeof(Vector3) })]
        private static class StationExtension_FindClosestStationInRangeArmory_Patch
        {
            // Only forge extensions are redirected; any other extension runs the original method.
            private static bool Prefix(StationExtension __instance, ref CraftingStation __result, Vector3 center)
            {
                // Compares the station's m_name token, not the object name, so the forge's own
                // identity string must stay "$piece_forge".
                if (__instance.m_craftingStation.m_name == "$piece_forge")
                {
                    // A forge within 30 units is preferred. With both a forge and an armory in
                    // range, the extension stays with the forge.
                    __result = CraftingStation.FindClosestStationInRange(__instance.m_craftingStation.m_name, center, 30f);
                    // Unity's bool conversion is false for null and for destroyed objects, so both
                    // cases fall through to the armory search.
                    if (!__result)
                    {
                        // The armory is found by its station token "$piece_armory_TW", so the
                        // station prefab's m_name must carry that token. If neither lookup finds a
                        // station, __result stays empty.
                        __result = CraftingStation.FindClosestStationInRange("$piece_armory_TW", center, 30f);
                    }

                    // The original method is skipped, so the 30-unit range here applies instead of
                    // whatever range it would use.
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Runs after ObjectDB.Awake, once the game's recipe list exists, and turns off recipes
        /// whose item prefab names are listed.
        /// </summary>
        [HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.Awake))]
        private static class DisableRecipesArmory
        {
            /// <summary>
            /// Names are matched exactly and case-sensitively against each recipe's item prefab
            /// name. While the list is empty, the loop changes no recipe.
            /// </summary>
            private static readonly List<string> disabledRecipes = new()
            {
            };

            /// <summary>
            /// Called every time ObjectDB.Awake runs, so recipes are disabled again each time the
            /// database is built.
            /// </summary>
            private static void Postfix(ObjectDB __instance)
            {
                foreach (Recipe recipe in __instance.m_recipes)
                {
                    // Some recipes have no item; the Unity null check skips them before .name is
                    // read.
                    if (!recipe.m_item)
                    {
                        continue;
                    }

                    // Disabling sets m_enabled and keeps the recipe in the list, so other code can
                    // still find it.
                    if (disabledRecipes.Contains(recipe.m_item.name))
                    {
                        ArmoryLogger.LogInfo("ODB Disabling recipe for " + recipe.m_item.name);
                        recipe.m_enabled = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Wraps InventoryGui.DoCrafting so that crafting a new item from a socketed one keeps the
        /// gem sockets.
        /// </summary>
        [HarmonyPatch(typeof(InventoryGui), nameof(InventoryGui.DoCrafting))]
        private static class KeepSocketsWhileUpgrading
        {
            /// <summary>
            /// Finds the item the recipe is about to consume and, if it has gems, writes them onto
            /// the recipe's template item data before the craft runs. __state passes that template
            /// to the finalizer.
            /// </summary>
            [UsedImplicitly]
            private static void Prefix(InventoryGui __instance, out ItemDrop.ItemData? __state)
            {
                // Runs only when the gem plug-in is loaded and the recipe has at least one
                // resource; indexing [0] on an empty array would throw.
                if (Jewelcrafting.API.IsLoaded() && __instance.m_craftRecipe.m_resources.Length > 0)
                {
                    // Uses the first resource only. The tier-up recipes above list the previous
                    // armor piece first, so this finds that piece in the local player's inventory
                    // by its shared name.
                    ItemDrop.ItemData? oldItem = Player.m_localPlayer.GetInventory()
                        .GetItem(__instance.m_craftRecipe.m_resources[0].m_resItem.m_itemData.m_shared.m_name,
                            -1, false);
                    // If no item with that name is in the inventory, for example when the first
                    // resource is a material the player has stacked elsewhere, nothing is changed.
                    if (oldItem != null)
                    {
                        List<Jewelcrafting.API.GemInfo> gems = Jewelcrafting.API.GetGems(oldItem);

                        // A socketless item returns an empty or null list; either way __state
                        // becomes null and the template is left alone.
                        if (gems is not null && gems.Count > 0)
                        {
                            // __state holds the recipe's template ItemData, which is shared by
                            // every later craft of that recipe. That is why the finalizer has to
                            // clear it.
                            __state = __instance.m_craftRecipe.m_item.m_itemData;
                            // Points the template's drop prefab at the recipe item's game object
                            // before the gems are written to it.
                            __instance.m_craftRecipe.m_item.m_itemData.m_dropPrefab =
                                __instance.m_craftRecipe.m_item.gameObject;
                            // Writes the old item's gems onto the template, so the crafted copy
                            // that DoCrafting makes from it starts with the same sockets and
                            // stones.
                            Jewelcrafting.API.SetGems(__state,
                                gems);
                            // The resulting item will retain gem sockets
                            return;
                        }
                    }
                }

                // Do nothing
                __state = null;
            }

            /// <summary>
            /// A Harmony finalizer runs after DoCrafting even when it throws, so the template is
            /// always reset if the prefix changed it.
            /// </summary>
            [HarmonyFinalizer]
            private static void Finalizer(ItemDrop.ItemData? __state)
            {
                // Only templates the prefix changed are reset; a null state means there is nothing
                // to undo.
                if (__state is not null)
                {
                    // Setting an empty gem list clears the template. Without this, every later
                    // craft of the same recipe would start with the previous item's gems.
                    Jewelcrafting.API
                        .SetGems(__state, new List<Jewelcrafting.API.GemInfo>());
                }
            }
        }
    }

}
