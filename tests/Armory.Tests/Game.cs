using Armory;
using BepInEx;
using Example;
using Jewelcrafting;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Armory.Tests;

/// <summary>
/// The plug-in can start once a process: every test shares the world the example's host starts, in a new config folder.
/// </summary>
internal static class Game
{
	private static readonly Lazy<string> startLog = new(StartWorld);

	/// <summary>What the host and the plug-ins logged while the world started.</summary>
	public static string StartLog => startLog.Value;

	public static string ConfigFile => Path.Combine(Paths.ConfigPath, "Tellarix.Armory.cfg");

	private static string StartWorld()
	{
		Paths.ConfigPath = Directory.CreateTempSubdirectory("armory-tests").FullName;
		TextWriter console = Console.Out;
		StringWriter log = new();
		Console.SetOut(log);
		try
		{
			GameHost.BuildScene();
			GameHost.LoadPlugin<JewelcraftingPlugin>();
			GameHost.LoadPlugin<ArmoryPlugin>();
			GameHost.StartWorld();
		}
		finally
		{
			Console.SetOut(console);
		}

		return log.ToString();
	}

	public static Recipe RecipeOf(string item) => ObjectDB.instance.GetRecipe(ObjectDB.instance.GetItemPrefab(item)!.GetComponent<ItemDrop>()!.m_itemData)!;

	public static string Resources(Piece.Requirement[] resources) => string.Join(", ", resources.Select(r => $"{r.m_resItem.name} {r.m_amount}/{r.m_amountPerLevel}"));

	/// <summary>
	/// Edits one value in the cfg file on disk, as a user would, then runs the host's frames until <paramref name="done"/> holds.
	/// </summary>
	public static void EditConfig(string section, string key, string value, Func<bool> done)
	{
		List<string> lines = File.ReadAllLines(ConfigFile).ToList();
		int line = lines.FindIndex(lines.IndexOf($"[{section}]"), l => l.StartsWith(key + " = "));
		lines[line] = $"{key} = {value}";
		File.WriteAllLines(ConfigFile, lines);
		for (int frame = 0; frame < 250 && !done(); ++frame)
		{
			Thread.Sleep(20);
			ThreadingHelper.Instance.Update();
		}

		Assert.True(done(), $"editing {key} of [{section}] had no effect");
	}

	public static T Place<T>(GameObject prefab, float x) where T : MonoBehaviour
	{
		GameObject placed = UnityEngine.Object.Instantiate(prefab);
		placed.transform.position = new Vector3(x, 0, 0);
		placed.GetComponent<CraftingStation>()?.Start();
		placed.GetComponent<StationExtension>()?.Start();
		return placed.GetComponent<T>()!;
	}
}
