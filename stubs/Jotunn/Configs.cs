// Stand-in for Jotunn's configs (Jotunn.Configs: PieceConfig, ItemConfig, RequirementConfig, PieceUsages), written from this project's callers; not the real Jotunn.
namespace Jotunn.Configs
{
  public class RequirementConfig
  {
    /// <summary>Prefab name of the item (an ItemDrop prefab).</summary>
    public string Item { get; set; } = string.Empty;
    public int Amount { get; set; } = 1;
    public bool Recover { get; set; }
  }

  public class PieceConfig
  {
    /// <summary>Token or text for Piece.m_name; left as the prefab has it when null.</summary>
    public string Name { get; set; }
    public string Description { get; set; }
    /// <summary>Prefab name of the piece table, e.g. "_HammerPieceTable".</summary>
    public string PieceTable { get; set; } = string.Empty;
    public string Category { get; set; } = string.Empty;
    /// <summary>Prefab name of the crafting station needed nearby, e.g. "piece_workbench".</summary>
    public string CraftingStation { get; set; } = string.Empty;
    public string[] Usage { get; set; } = new string[0];
    public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
  }

  public class ItemConfig
  {
    /// <summary>How many items one craft gives.</summary>
    public int Amount { get; set; } = 1;
    /// <summary>Prefab name of the crafting station of the recipe.</summary>
    public string CraftingStation { get; set; } = string.Empty;
    public RequirementConfig[] Requirements { get; set; } = new RequirementConfig[0];
  }

  /// <summary>Usage labels a piece config can carry (only informative here).</summary>
  public static class PieceUsages
  {
    public static string Misc { get; } = "Misc";
    public static string Crafting { get; } = "Crafting";
    public static string Building { get; } = "Building";
    public static string Floor { get; } = "Floor";
    public static string Wall { get; } = "Wall";
    public static string Roof { get; } = "Roof";
    public static string Furniture { get; } = "Furniture";
    public static string Lighting { get; } = "Lighting";
    public static string Decor { get; } = "Decor";
    public static string Storage { get; } = "Storage";
    public static string Defense { get; } = "Defense";
    public static string Stacks { get; } = "Stacks";
    public static string Stairs { get; } = "Stairs";
    public static string Doors { get; } = "Doors";
  }
}
