/*
 * Checks what the plug-in's start leaves behind. The cfg file opens with the general section, and
 * the lock entry in it is marked as synced. ConfigSync holds that entry, the plug-in's Harmony id
 * owns the patches, and the embedded translations reach Localization. ConfigSync is read from the
 * plug-in's private static field by reflection.
 */
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using ServerSync;
using Xunit;

namespace Armory.Tests;

public class StartTests
{
	private static ConfigSync ConfigSync => (ConfigSync)typeof(ArmoryPlugin).GetField("ConfigSync", BindingFlags.NonPublic | BindingFlags.Static)!.GetValue(null)!;

	[Fact]
	public void AwakeWritesTheLockingEntryHandsItToConfigSyncAndAppliesThePatches()
	{
		_ = Game.StartLog;
		string[] lines = File.ReadAllLines(Game.ConfigFile);
		int entry = Array.IndexOf(lines, "Lock Configuration = On");
		Assert.Equal("[1 - General]", lines[0]);
		Assert.True(entry > 0);
		Assert.EndsWith("[Synced with Server]", lines[entry - 1]);
		Assert.Equal("Lock Configuration", ConfigSync.LockingConfigEntry!.Key);
		Assert.Contains("Tellarix.Armory", Harmony.GetPatchInfo(AccessTools.Method(typeof(ObjectDB), nameof(ObjectDB.Awake))).Owners);
	}

	[Fact]
	public void EditingTheFileOnDiskChangesTheEntry()
	{
		_ = Game.StartLog;
		ConfigEntryBase locking = ConfigSync.LockingConfigEntry!;
		// Two collection rounds with finalizers run before the edit, so the test proves the file
		// change still reaches the entry afterwards.
		GC.Collect();
		GC.WaitForPendingFinalizers();
		GC.Collect();
		GC.WaitForPendingFinalizers();
		try
		{
			Game.EditConfig("1 - General", "Lock Configuration", "Off", () => ArmoryPlugin.Toggle.Off.Equals(locking.BoxedValue));
		}
		finally
		{
			// Set back to On, because the entry and the file are shared with every later test.
			locking.BoxedValue = ArmoryPlugin.Toggle.On;
		}
	}

	[Fact]
	public void TheEmbeddedTranslationsReachTheGame()
	{
		_ = Game.StartLog;
		Assert.Equal("Armory", Localization.instance.Localize("$piece_armory_TW"));
	}
}
