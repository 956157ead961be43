using System.Collections.Generic;
using JetBrains.Annotations;

namespace PieceManager;

/// <summary>
/// Container object for categories of how to place the building piece into a place where the categories are available. Mainly used when adding to a custom table of pieces.
/// </summary>
[PublicAPI]
public class BuildingPieceCategoryList
{
	public void Add(BuildPieceCategory category) => BuildPieceCategories.Add(new BuildPieceTableConfig { Category = category });

	/// <summary>
	/// Custom names are stored with Category set to Custom.
	/// </summary>
	public void Add(string customCategory) => BuildPieceCategories.Add(new BuildPieceTableConfig { Category = BuildPieceCategory.Custom, custom = customCategory });

	/// <summary>
	/// Entries keep the order they were added in; duplicates are not filtered.
	/// </summary>
	public readonly List<BuildPieceTableConfig> BuildPieceCategories = new();
}
