// Stand-in for the game's crafting stations and their extensions: placed ones join the static lists at Start(),
// which the host calls where the engine would.
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;

public class CraftingStation : MonoBehaviour
{
	public static readonly List<CraftingStation> m_allStations = new();

	public string m_name = "";

	/// <summary>
	/// Nothing here removes a station from the list, unlike the game, which drops it when the
	/// station is destroyed.
	/// </summary>
	public void Start() => m_allStations.Add(this);

	public static CraftingStation FindClosestStationInRange(string name, Vector3 point, float range) =>
		m_allStations.Where(s => s.m_name == name && Vector3.Distance(s.transform.position, point) < range).OrderBy(s => Vector3.Distance(s.transform.position, point)).FirstOrDefault();
}

public class StationExtension : MonoBehaviour
{
	public static readonly List<StationExtension> m_allExtensions = new();

	public CraftingStation m_craftingStation;
	public float m_maxStationDistance = 5f;
	public bool m_stack;

	public void Start() => m_allExtensions.Add(this);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public static void FindExtensions(CraftingStation station, Vector3 pos, List<StationExtension> extensions)
	{
		foreach (StationExtension extension in m_allExtensions)
		{
			if (extension.m_craftingStation.m_name == station.m_name && Vector3.Distance(extension.transform.position, pos) < extension.m_maxStationDistance && (extension.m_stack || !ExtensionInList(extensions, extension)))
			{
				extensions.Add(extension);
			}
		}
	}

	public static bool ExtensionInList(List<StationExtension> extensions, StationExtension extension) => extensions.Any(e => e.name == extension.name);

	[MethodImpl(MethodImplOptions.NoInlining)]
	public CraftingStation FindClosestStationInRange(Vector3 center) => CraftingStation.FindClosestStationInRange(m_craftingStation.m_name, center, m_maxStationDistance);
}
