/*
 * Checks what the plug-in registers at start: bundles, sounds, the seed item and status effect,
 * and hammer pieces with their categories, stations and costs. It also checks effects, item
 * recipes, mixer routing, ripple settings, and the hiding of replaced pieces when the Fortified
 * plug-in is present. Expected pieces and costs are not written here. They are parsed with regular
 * expressions from the plug-in's own source files, found by walking up from the test output
 * folder. Describe turns a station and its requirements into the same "station
 * item:amount:recover" text that Blocks builds from the source, and the two are compared as
 * strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using BepInEx;
using BepInEx.Bootstrap;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class RegistrationTests
  {
    /// <summary>
    /// Source files whose category and pieces are checked against the hammer.
    /// </summary>
    private static readonly string[] PieceFiles = { "AddBuilding.cs", "AddDecor.cs", "AddGreenHouse.cs", "AddMarket.cs", "AddStructures.cs" };

    /// <summary>
    /// Sound prefabs that must be in the scene after start.
    /// </summary>
    private static readonly string[] Sounds =
    {
      "sfx_open_gate_mm", "sfx_close_gate_mm", "sfx_open_bridge_mm", "sfx_break_glass_mm", "sfx_tower_bridge_mm",
      "sfx_elevator_mm", "sfx_elevator_long_mm", "sfx_water_fountain", "sfx_frog_croaking", "sfx_water_bucket",
      "sfx_bartender_bye", "sfx_bartender_greet", "sfx_bartender_random", "sfx_bartender_trade", "sfx_shower_cwe",
      "sfx_elevator_cwe_01", "sfx_elevator_cwe_02", "sfx_elevator_cwe_03", "sfx_elevator_cwe_04",
    };

    /// <summary>
    /// Kept for StartLog, the log of the start alone.
    /// </summary>
    private readonly GameFixture m_game;

    public RegistrationTests(GameFixture game)
    {
      m_game = game;
    }

    [Fact]
    public void StartLoadsBothBundlesSoundsSeedAndStatusEffectWithoutErrors()
    {
      Assert.NotNull(CoreWoodPlugin.cwextras_new);
      Assert.NotNull(CoreWoodPlugin.cwextras_fixed);
      Assert.All(Sounds, s => Assert.NotNull(ZNetScene.instance.GetPrefab(s)));
      Assert.NotNull(ObjectDB.instance.GetItemPrefab("mm_mystical_seed").GetComponent<ItemDrop>());
      Assert.Contains(ObjectDB.instance.m_StatusEffects, se => se is SE_Stats && se.name == "NoMonstersStatusEffect");

      // StartLog was taken right after the start, so messages from other tests cannot show up
      // here.
      Assert.DoesNotContain(m_game.StartLog, l => l.StartsWith("[Error]") || l.StartsWith("[Exception]"));
      Assert.DoesNotContain(m_game.StartLog, l => l.Contains("Exception caught while adding") || l.Contains("not found"));
    }

    [Fact]
    public void HammerHoldsEveryPieceUnderItsCategoryWithStationAndRequirements()
    {
      PieceTable hammer = Hammer();
      foreach (string file in PieceFiles)
      {
        string src = Source(file);
        // The category string the file assigns to its pieces.
        string category = Regex.Match(src, @"Category\s*=\s*""([^""]+)""").Groups[1].Value;
        Dictionary<string, string> expected = Blocks(src);
        // The hammer's pieces whose category label equals that string.
        List<GameObject> inCategory = hammer.m_pieces.Where(p => Label(hammer, p) == category).ToList();

        // The count of TryAddPiece calls, and the set of loaded prefab names, must both match the
        // pieces in the category.
        Assert.Equal(Regex.Matches(src, @"TryAddPiece\(").Count, inCategory.Count);
        Assert.Equal(expected.Keys.OrderBy(k => k), inCategory.Select(p => p.name).OrderBy(k => k));
        foreach (GameObject prefab in inCategory)
        {
          Piece piece = prefab.GetComponent<Piece>();
          // Putting the name in front makes a failing assert name the piece.
          Assert.Equal(prefab.name + " " + expected[prefab.name], prefab.name + " " + Describe(piece.m_craftingStation, piece.m_resources));
          // Every piece name must localize to text with no "$" left.
          Assert.DoesNotContain("$", Localization.instance.Localize(piece.m_name));
        }
      }
      Assert.Equal("Core Wood Window Animated (L)", Localization.instance.Localize(GameFixture.Prefab("mm_corewood_window_animated_l").GetComponent<Piece>().m_name));
      Assert.Equal("Core Wood Shutter Animated (L)", Localization.instance.Localize(GameFixture.Prefab("mm_corewood_shutter_animated_l").GetComponent<Piece>().m_name));
    }

    [Fact]
    public void PiecesKeepTheirEffectsDoorSoundsAndFuel()
    {
      // Each case gives a piece, which effect list or fuel to read, and the expected prefab names
      // joined with "+".
      var cases = new (string Piece, string What, string Expected)[]
      {
        ("mm_corewood_palisadefence", "place", "sfx_build_hammer_wood"), ("mm_corewood_palisadefence", "break", "sfx_wood_break"),
        ("mm_water_fountain", "place", "sfx_build_hammer_stone"), ("mm_water_fountain", "hit", "sfx_rock_hit"),
        ("mm_saucepan_01", "hit", "sfx_metal_blocked"), ("mm_corewood_greenhouse_door", "break", "sfx_break_glass_mm"),
        ("mm_corewood_greenhouse_workbench", "switch", "vfx_Place_workbench"),
        ("mm_corewood_gate_left", "open", "sfx_door_open"), ("mm_corewood_wall_cabinet", "close", "sfx_door_close"),
        ("mm_corewood_outhouse", "open", "sfx_door_open"), ("mm_corewood_chest_public", "chest", "sfx_chest_open"),
        ("mm_corewood_liftgate", "open", "sfx_open_gate_mm"), ("mm_corewood_liftgate", "close", "sfx_close_gate_mm"),
        ("mm_corewood_drawbridge", "open", "sfx_open_bridge_mm"), ("mm_corewood_tower_drawbridge", "close", "sfx_tower_bridge_mm"),
        ("mm_corewood_elevator_small", "open", "sfx_elevator_mm"), ("mm_corewood_elevator_large_9m", "close", "sfx_elevator_long_mm"),
        ("mm_horn_walltorch", "fuel", "Resin"), ("mm_deerchandelier", "fuel", "Resin"), ("mm_corewood_skull_candles", "fuel", "Resin"),
        ("mm_corewood_brazier", "fuel", "Coal"), ("mm_corewood_palisade_beacon", "fuel", "Coal"),
        ("mm_corewood_brazier", "fuelfx", "vfx_walltorch_addFuel+sfx_FireAddFuel"),
      };
      foreach (var c in cases)
      {
        GameObject go = GameFixture.Prefab(c.Piece);
        // "fuelfx" and any other unknown kind fall to the default arm, the fuel-added effects.
        string actual = c.What switch
        {
          "place" => Fx(go.GetComponent<Piece>().m_placeEffect),
          "hit" => Fx(go.GetComponent<WearNTear>().m_hitEffect),
          "break" => Fx(go.GetComponent<WearNTear>().m_destroyedEffect),
          "switch" => Fx(go.GetComponent<WearNTear>().m_switchEffect),
          "open" => Fx(go.GetComponent<Door>().m_openEffects),
          "close" => Fx(go.GetComponent<Door>().m_closeEffects),
          "chest" => Fx(go.GetComponent<Container>().m_openEffects),
          "fuel" => go.GetComponent<Fireplace>().m_fuelItem.name,
          _ => Fx(go.GetComponent<Fireplace>().m_fuelAddedEffects),
        };
        // The piece and kind go in front, so a failing assert names the case.
        Assert.Equal($"{c.Piece} {c.What} {c.Expected}", $"{c.Piece} {c.What} {actual}");
      }
      // The fish pond and the outhouse route their own sounds to the game's ambient mixer.
      Assert.Same(global::AudioMan.instance.m_ambientMixer, GameFixture.Prefab("mm_corewood_pond").GetComponentInChildren<AudioSource>().outputAudioMixerGroup);
      Assert.Same(global::AudioMan.instance.m_ambientMixer, GameFixture.Prefab("mm_corewood_outhouse").GetComponentInChildren<AudioSource>().outputAudioMixerGroup);
    }

    [Fact]
    public void PlantersAndVasesAreItemsWithRecipesAtTheGreenhouseWorkbench()
    {
      Dictionary<string, string> expected = Blocks(Source("AddItems.cs"));
      // AddItems.cs is parsed the same way and configures five items.
      Assert.Equal(5, expected.Count);
      Assert.NotNull(GameFixture.Prefab("mm_corewood_greenhouse_workbench").GetComponent<CraftingStation>());
      Assert.Contains(GameFixture.Prefab("mm_corewood_greenhouse_workbench"), Hammer().m_pieces);
      foreach (KeyValuePair<string, string> item in expected)
      {
        ItemDrop drop = ObjectDB.instance.GetItemPrefab(item.Key).GetComponent<ItemDrop>();
        // Exactly one recipe makes each item.
        Recipe recipe = Assert.Single(ObjectDB.instance.m_recipes, r => r.m_item == drop);
        // Each item's source block names the greenhouse workbench as its station.
        Assert.StartsWith("mm_corewood_greenhouse_workbench ", item.Value);
        Assert.Equal(item.Value, Describe(recipe.m_craftingStation, recipe.m_resources));
      }
    }

    [Fact]
    public void SceneStartRoutesSoundsToTheAmbientMixerAndZeroesRipples()
    {
      foreach (string sound in Sounds)
      {
        Assert.Same(global::AudioMan.instance.m_ambientMixer, GameFixture.Prefab(sound).GetComponentInChildren<AudioSource>().outputAudioMixerGroup);
      }
      // Collects the distinct shared materials with a ripple property across prefabs whose names
      // start with mm_corewood, in any letter case.
      List<Material> rippling = ZNetScene.instance.m_prefabs.Where(p => p.name.ToLower().StartsWith("mm_corewood"))
        .SelectMany(p => p.GetComponentsInChildren<MeshRenderer>()).Select(r => r.sharedMaterial)
        .Where(m => m && m.HasProperty("_RippleDistance")).Distinct().ToList();
      Assert.Equal(2, rippling.Count);
      // Ripple distance 0.01, frequency and noise 0.
      Assert.All(rippling, m => Assert.Equal((0.01f, 0f, 0f), (m.GetFloat("_RippleDistance"), m.GetFloat("_RippleFreq"), m.GetFloat("_ValueNoise"))));
    }

    [Fact]
    public void FortifiedHidesTheReplacedPiecesAndOnlyThem()
    {
      string[] replaced =
      {
        "mm_corewood_palisade_entrance", "mm_corewood_palisade_wall", "mm_corewood_palisade_corner", "mm_corewood_palisadefence_gates",
        "mm_corewood_liftgate", "mm_corewood_palisadefence", "mm_corewood_palisadefenceTall", "mm_corewood_drawbridge2",
      };
      PieceTable hammer = Hammer();
      // Refreshes with no cost, so the baseline count does not depend on what the player can
      // afford.
      hammer.UpdateAvailable(null, Host.LocalPlayer, false, true);
      int offered = hammer.m_availablePieces.Count;
      Assert.All(replaced, n => Assert.Contains(hammer.m_availablePieces, p => p.name == n));

      // An entry under the Fortified GUID is enough for the next refresh to hide the replaced
      // pieces.
      Chainloader.PluginInfos[CoreWoodPlugin.FortifiedGUID] = new PluginInfo();
      try
      {
        hammer.UpdateAvailable(null, Host.LocalPlayer, false, true);
        Assert.Equal(offered - replaced.Length, hammer.m_availablePieces.Count);
        // Exactly eight fewer, and the category lists together hold as many as the flat list.
        Assert.Equal(hammer.m_availablePieces.Count, hammer.m_availablePiecesByCategory.Sum(l => l.Count));
        Assert.DoesNotContain(hammer.m_availablePieces, p => replaced.Contains(p.name));
        Assert.Contains(hammer.m_availablePieces, p => p.name == "mm_corewood_palisade_beacon");
      }
      finally
      {
        // Removes the entry and refreshes, even when an assert fails, so the table is offered in
        // full again.
        Chainloader.PluginInfos.Remove(CoreWoodPlugin.FortifiedGUID);
        hammer.UpdateAvailable(null, Host.LocalPlayer, false, true);
      }
      Assert.Equal(offered, hammer.m_availablePieces.Count);
    }

    private static PieceTable Hammer() => ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>();


    /// <summary>
    /// Finds the piece's category in m_categories and takes the label at the same index.
    /// </summary>
    private static string Label(PieceTable table, GameObject prefab) =>
      table.m_categoryLabels[table.m_categories.IndexOf(prefab.GetComponent<Piece>().m_category)];

    /// <summary>
    /// Effect prefab names joined with "+"; an entry whose prefab is missing or destroyed is
    /// written as "null".
    /// </summary>
    private static string Fx(EffectList list) => string.Join("+", list.m_effectPrefabs.Select(e => e.m_prefab ? e.m_prefab.name : "null"));

    /// <summary>
    /// "-" stands for no station, and the recover flag is lower-cased to match the true/false
    /// written in source. For example, a station named S with 2 Wood recovered gives "S
    /// Wood:2:true".
    /// </summary>
    private static string Describe(CraftingStation station, Piece.Requirement[] resources) =>
      (station ? station.name : "-") + " " + string.Join(",", resources.Select(r => $"{r.m_resItem.name}:{r.m_amount}:{r.m_recover.ToString().ToLower()}"));

    // The file's code without comments, read from the source tree beside the test output.
    private static string Source(string file)
    {
      // Walks up the parent folders until one holds src/CoreWoodExtras/file; if no folder above
      // has it, dir ends as null and the loop throws.
      var dir = new DirectoryInfo(AppContext.BaseDirectory);
      while (!File.Exists(Path.Combine(dir.FullName, "src", "CoreWoodExtras", file))) dir = dir.Parent;
      // Cuts every // to the end of its line before the regexes run, so commented-out calls are
      // not counted.
      return Regex.Replace(File.ReadAllText(Path.Combine(dir.FullName, "src", "CoreWoodExtras", file)), @"//[^\n]*", "");
    }

    // Prefab name -> "station item:amount:recover,..." as each LoadAsset block of the source configures it.
    private static Dictionary<string, string> Blocks(string src) =>
      Regex.Split(src, @"LoadAsset<GameObject>\(""").Skip(1).ToDictionary(b => b.Substring(0, b.IndexOf('"')), b =>
        Regex.Match(b, @"CraftingStation\s*=\s*""(\w+)""").Groups[1].Value + " " + string.Join(",",
          Regex.Matches(b, @"Item\s*=\s*""(\w+)"",\s*Amount\s*=\s*(\d+),\s*Recover\s*=\s*(true|false)").Select(m => $"{m.Groups[1]}:{m.Groups[2]}:{m.Groups[3]}")));
  }
}
