/*
 * Tests the trader Burt on the corewood bar. Its stock comes from BurtItems.json in the plug-in's
 * folder and keeps only items that are enabled, name an existing prefab and have their global key
 * set; Burt is switched off when nothing is left. UseItemsFile rewrites that shared file and
 * reloads it, and every test puts the default file back when it ends. Other traders carry a fixed
 * mystical seed offer, and the traderEnabled setting shows and hides Burt.
 */
using System.IO;
using System.Linq;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class TraderTests
  {
    private static readonly string ItemsFile = Path.Combine(CoreWoodPlugin._basePath, "BurtItems.json");

    public TraderTests(GameFixture game)
    {
    }

    /// <summary>
    /// Builds one item object for the items array; an empty key means the item needs no global key,
    /// as the Wood entry shows.
    /// </summary>
    private static string Item(string prefab, int stack, int price, string key, bool enabled) =>
      $"{{\"prefabName\": \"{prefab}\", \"stack\": {stack}, \"price\": {price}, \"requiredGlobalKey\": \"{key}\", \"enabled\": {(enabled ? "true" : "false")}}}";

    // Writes BurtItems.json and has the plug-in read it again (CustomTraderItems.Load is what it reads it with at start);
    // null puts the default file back.
    private static void UseItemsFile(string json)
    {
      if (json == null) File.Delete(ItemsFile);
      else File.WriteAllText(ItemsFile, json);
      CustomTraderItems.Load();
    }

    private static GameObject PlaceBar()
    {
      var bar = GameFixture.Place("mm_corewood_bar", new Vector3(40f, 0f, 40f));
      EngineLoop.Step(0.02f);
      return bar;
    }

    private static Trader Burt(GameObject bar) => bar.transform.Find("Burt").GetComponent<Trader>();

    [Fact]
    public void BurtSellsEnabledItemsAndKeyGatedOnesOnceTheKeyIsSet()
    {
      // Four cases in one file: Wood is sold, Iron waits for a key, Stone is disabled and "Woood"
      // names no prefab.
      UseItemsFile("{\"items\": [" + Item("Wood", 5, 20, "", true) + "," + Item("Iron", 2, 50, "defeated_bonemass", true) + ","
        + Item("Stone", 3, 30, "", false) + "," + Item("Woood", 1, 1, "", true) + "]}");
      var bar = PlaceBar();
      try
      {
        var burt = Burt(bar);
        var items = burt.GetAvailableItems();
        var wood = Assert.Single(items);
        Assert.Equal(("Wood", 5, 20), (wood.m_prefab.name, wood.m_stack, wood.m_price));
        // A second query must not log the missing prefab again, so the log line is counted exactly
        // once.
        burt.GetAvailableItems();
        Assert.Equal(1, GameFixture.Logged("Trader prefab 'Woood' not found, skipping"));

        ZoneSystem.instance.SetGlobalKey("defeated_bonemass");
        items = burt.GetAvailableItems();
        // Once the key is set, Iron appears after Wood, in the order of the file.
        Assert.Equal(new[] { "Wood", "Iron" }, items.Select(i => i.m_prefab.name));
        Assert.Equal((2, 50), (items[1].m_stack, items[1].m_price));
        Assert.True(burt.gameObject.activeSelf);
      }
      finally
      {
        ZoneSystem.instance.RemoveGlobalKey("defeated_bonemass");
        UnityEngine.Object.Destroy(bar);
        UseItemsFile(null);
      }
    }

    [Fact]
    public void BurtIsDeactivatedWhenNothingIsEnabledEverythingFailsOrTheFileIsBroken()
    {
      // Three cases: null restores the default file, where nothing is enabled; an item whose
      // prefab does not exist; and JSON cut off after the opening bracket.
      foreach (string json in new[] { null, "{\"items\": [" + Item("NoSuchThing", 1, 1, "", true) + "]}", "{\"items\": [" })
      {
        UseItemsFile(json);
        var bar = PlaceBar();
        try
        {
          Assert.Empty(Burt(bar).GetAvailableItems());
          Assert.False(Burt(bar).gameObject.activeSelf);
        }
        finally
        {
          UnityEngine.Object.Destroy(bar);
        }
      }
      // Only the truncated file logs this error, and it leaves the loaded item list empty.
      Assert.Contains(UnityEngine.Debug.Snapshot(), l => l.StartsWith("[Error]") && l.Contains("Failed to load BurtItems.json"));
      Assert.Empty(CustomTraderItems.Items);
      UseItemsFile(null);
    }

    [Fact]
    public void OtherTradersSellTenMysticalSeedsForTenCoins()
    {
      var haldor = UnityEngine.Object.Instantiate(ZNetScene.instance.GetPrefab("Haldor"));
      try
      {
        var seed = Assert.Single(haldor.GetComponent<Trader>().GetAvailableItems(), i => i.m_prefab.name == "mm_mystical_seed");
        // Haldor, as an example of another trader, offers exactly one mystical seed entry, with a
        // stack of 10 for 10 coins.
        Assert.Equal((10, 10), (seed.m_stack, seed.m_price));
      }
      finally
      {
        UnityEngine.Object.Destroy(haldor);
      }
    }

    [Fact]
    public void EnableTraderHidesAndShowsBurtWithinTwoSeconds()
    {
      var bar = PlaceBar();
      try
      {
        MainConfig.traderEnabled.Value = false;
        // Two seconds of engine time is enough for Burt to follow the setting; the bar itself
        // stays active.
        EngineLoop.Run(2f);
        Assert.False(Burt(bar).gameObject.activeSelf);
        Assert.True(bar.activeSelf);
        MainConfig.traderEnabled.Value = true;
        EngineLoop.Run(2f);
        Assert.True(Burt(bar).gameObject.activeSelf);
      }
      finally
      {
        MainConfig.traderEnabled.Value = true;
        UnityEngine.Object.Destroy(bar);
      }
    }
  }
}
