using System;
using System.IO;
using System.Linq;
using UnityEngine;

namespace CoreWoodExtras.Example
{
  /// <summary>
  /// Starts the plug-in in the game's stand-in, runs a few seconds of frames and prints what was
  /// registered. The optional argument is the folder that plays BepInEx's config folder.
  /// </summary>
  internal static class Program
  {
    private static void Main(string[] args)
    {
      string configPath = args.Length > 0 ? args[0] : Path.Combine(Environment.CurrentDirectory, "BepInEx", "config");
      Host.Start(configPath);
      EngineLoop.Run(2f);

      System.Console.WriteLine();
      System.Console.WriteLine($"Config folder: {BepInEx.Paths.ConfigPath}");
      var hammer = ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>();
      System.Console.WriteLine($"Hammer pieces: {hammer.m_pieces.Count}");
      foreach (var category in hammer.m_pieces.GroupBy(p => p.GetComponent<Piece>().m_category))
      {
        string label = hammer.m_categoryLabels[hammer.m_categories.IndexOf(category.Key)];
        System.Console.WriteLine($"  {label}: {category.Count()}");
      }
      System.Console.WriteLine($"Items: {ObjectDB.instance.m_items.Count}, recipes: {ObjectDB.instance.m_recipes.Count}, status effects: {ObjectDB.instance.m_StatusEffects.Count}");
      System.Console.WriteLine($"Prefabs in the scene: {ZNetScene.instance.m_prefabs.Count}");
    }
  }
}
