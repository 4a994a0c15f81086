/*
 * Tests the hog roast: it takes five raw meat, cooks only while a fire under it burns and hands
 * back cooked meat. It refuses wrong input, drops its meat when destroyed and is offered on the
 * hammer only once a global key is set or no key is required. Roast and fire are built at the same
 * spot, and progress is read from a float in the roast's ZDO. Clean clears what a test built,
 * every item drop and the player's inventory, and restores the cook duration, even when an assert
 * fails.
 */
using System.Linq;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class HogRoastTests
  {
    /// <summary>
    /// Item names are compared with ItemData.m_shared.m_name, which holds these tokens.
    /// </summary>
    private const string Raw = "$item_boar_meat";
    private const string Cooked = "$item_boar_meat_cooked";
    /// <summary>
    /// Fire and roast are both built at this spot, so the roast sits over the fire.
    /// </summary>
    private static readonly Vector3 Spot = new Vector3(60f, 0f, 0f);

    public HogRoastTests(GameFixture game)
    {
    }

    /// <summary>
    /// Empties the player's inventory and gives exactly this much raw meat, so counts start from a
    /// known state; zero leaves it empty.
    /// </summary>
    private static Inventory Meat(int raw)
    {
      var inventory = Host.LocalPlayer.GetInventory();
      inventory.RemoveAll();
      if (raw > 0) inventory.AddItem(ZNetScene.instance.GetPrefab("RawMeat"), raw);
      return inventory;
    }

    /// <summary>
    /// Reads the ZDO float stored under the stable hash of the progress key.
    /// </summary>
    private static float Progress(HogRoast roast) =>
      roast.GetComponent<ZNetView>().GetZDO().GetFloat("mm_hogroast_progress".GetStableHashCode());

    /// <summary>
    /// Destroys the given objects, every item drop in the scene and the player's items, and resets
    /// the cook duration, so one test's leftovers never reach the next.
    /// </summary>
    private static void Clean(params GameObject[] objects)
    {
      foreach (var go in objects) Object.Destroy(go);
      foreach (var drop in ItemDrop.s_instances.ToList()) Object.Destroy(drop.gameObject);
      Host.LocalPlayer.GetInventory().RemoveAll();
      // DefaultValue is typed object, hence the cast.
      MainConfig.HogRoastCookDuration.Value = (float)MainConfig.HogRoastCookDuration.DefaultValue;
    }

    [Fact]
    public void RoastsFiveRawMeatWhileTheFireBurnsAndHandsBackCookedMeat()
    {
      // A 30 s cook time keeps the run short: 10 s burning, 10 s paused, then 22 s covers the
      // roughly 20 s still needed.
      MainConfig.HogRoastCookDuration.Value = 30f;
      var fire = GameFixture.Place("fire_pit", Spot).GetComponent<Fireplace>();
      var roast = GameFixture.Place("mm_corewood_hog_roast", Spot).GetComponent<HogRoast>();
      // Lights the fire through the fireplace's own RPC.
      fire.m_nview.InvokeRPC("RPC_ToggleOn");
      var inventory = Meat(5);
      try
      {
        Assert.Contains("Add 5 Raw Meat", roast.GetHoverText());
        Assert.True(roast.Interact(Host.LocalPlayer, false, false));
        // All five raw meat leave the inventory in one go.
        Assert.Equal(0, inventory.CountItems(Raw));
        Assert.True(fire.IsLit());
        Assert.Contains("( Roasting )", roast.GetHoverText());

        EngineLoop.Run(10f, 0.25f);
        float before = Progress(roast);
        // Progress counts seconds of cooking: after 10 s with the fire lit it lies between 8.5 and
        // 10.5.
        Assert.InRange(before, 8.5f, 10.5f);

        fire.SetFuel(0f);
        EngineLoop.Run(10f, 0.25f);
        // With no fuel the fire is out, and progress must hold to within 0.01.
        Assert.Equal(before, Progress(roast), 0.01f);
        Assert.Contains("Paused, Needs a fire", roast.GetHoverText());

        fire.SetFuel(3f);
        EngineLoop.Run(22f, 0.25f);
        // By the end the fire is out and the roast is Ready.
        Assert.False(fire.IsLit());
        Assert.Contains("( Ready )", roast.GetHoverText());
        Assert.Contains("Collect Cooked Meat", roast.GetHoverText());

        // Collecting gives back 5 cooked meat and leaves the roast empty, offering to take meat
        // again.
        Assert.True(roast.Interact(Host.LocalPlayer, false, false));
        Assert.Equal(5, inventory.CountItems(Cooked));
        Assert.Contains("Add 5 Raw Meat", roast.GetHoverText());
      }
      finally
      {
        Clean(roast.gameObject, fire.gameObject);
      }
    }

    [Fact]
    public void MistakesAreRefusedAndRawMeatInHandStartsTheRoast()
    {
      var roast = GameFixture.Place("mm_corewood_hog_roast", Spot).GetComponent<HogRoast>();
      var inventory = Meat(5);
      GameObject fireObject = null;
      try
      {
        // With no fire under it the press is refused, the message is shown and the meat is kept.
        Assert.False(roast.Interact(Host.LocalPlayer, false, false));
        Assert.Equal("Needs a fire", MessageHud.s_lastMessage);
        Assert.Contains("Needs a fire", roast.GetHoverText());
        Assert.Equal(5, inventory.CountItems(Raw));

        fireObject = GameFixture.Place("fire_pit", Spot);
        inventory.RemoveItem(Raw, 1);
        // The fire now stands there, unlit, and the refusal is about the meat instead: four is
        // short of five.
        Assert.False(roast.Interact(Host.LocalPlayer, false, false));
        Assert.Equal("You need 5 raw meat.", MessageHud.s_lastMessage);
        Assert.Equal(4, inventory.CountItems(Raw));

        inventory.AddItem(ZNetScene.instance.GetPrefab("Wood"), 1);
        var wood = inventory.GetAllItems().First(i => i.m_shared.m_name == "$item_wood");
        // Using wood on the roast is refused.
        Assert.False(roast.UseItem(Host.LocalPlayer, wood));

        inventory.AddItem(ZNetScene.instance.GetPrefab("RawMeat"), 1);
        var raw = inventory.GetAllItems().First(i => i.m_shared.m_name == Raw);
        // Using raw meat from the hand, with five in the inventory, starts the roast and takes all
        // five, even though the fire was never lit.
        Assert.True(roast.UseItem(Host.LocalPlayer, raw));
        Assert.Equal(0, inventory.CountItems(Raw));
        Assert.Contains("( Roasting )", roast.GetHoverText());

        inventory.AddItem(ZNetScene.instance.GetPrefab("RawMeat"), 5);
        Assert.False(roast.Interact(Host.LocalPlayer, false, false));
        Assert.False(roast.Interact(Host.LocalPlayer, true, false));
        // While roasting, both press and hold are refused and the five new meat stay put.
        Assert.Equal(5, inventory.CountItems(Raw));
        Assert.Contains("( Roasting )", roast.GetHoverText());

        // Meat sent by a second player at the same time comes back.
        roast.GetComponent<ZNetView>().InvokeRPC("RPC_MM_HogRoast_Add", 5);
        // The busy roast sends back the five it was sent, so the player now holds 10.
        Assert.Equal(10, inventory.CountItems(Raw));
      }
      finally
      {
        Clean(roast.gameObject, fireObject);
      }
    }

    [Fact]
    public void DestroyedRoasterDropsItsMeatAndRelightsTheFire()
    {
      MainConfig.HogRoastCookDuration.Value = 30f;
      var fire = GameFixture.Place("fire_pit", Spot).GetComponent<Fireplace>();
      // Lets the fire be turned off, which the first case relies on.
      fire.m_canTurnOff = true;
      try
      {
        // Destroyed while roasting: the raw meat comes back; a fire the player put out stays out.
        var roast = GameFixture.Place("mm_corewood_hog_roast", Spot).GetComponent<HogRoast>();
        Meat(5);
        Assert.True(roast.Interact(Host.LocalPlayer, false, false));
        fire.m_nview.InvokeRPC("RPC_ToggleOn");
        roast.GetComponent<WearNTear>().Destroy();
        // Sums the stacks of all raw meat drops: the five that were roasting.
        Assert.Equal(5, ItemDrop.s_instances.Where(d => d.m_itemData.m_shared.m_name == Raw).Sum(d => d.m_itemData.m_stack));
        Assert.False(fire.IsLit());

        // Destroyed when done: the cooked meat comes back and the fire it put out burns again.
        fire.m_nview.InvokeRPC("RPC_ToggleOn");
        roast = GameFixture.Place("mm_corewood_hog_roast", Spot).GetComponent<HogRoast>();
        Meat(5);
        Assert.True(roast.Interact(Host.LocalPlayer, false, false));
        // 32 s passes the 30 s cook time, so the roast is done.
        EngineLoop.Run(32f, 0.5f);
        // The finished roast has left the fire out.
        Assert.False(fire.IsLit());
        roast.GetComponent<WearNTear>().Destroy();
        Assert.Equal(5, ItemDrop.s_instances.Where(d => d.m_itemData.m_shared.m_name == Cooked).Sum(d => d.m_itemData.m_stack));
        // Destroying the finished roast lights the fire again.
        Assert.True(fire.IsLit());
      }
      finally
      {
        // Only the fire is left to clean: both roasts were destroyed by the test.
        Clean(fire.gameObject);
      }
    }

    [Fact]
    public void RoasterIsOfferedOnlyOnceItsKeyIsSetOrNotNeeded()
    {
      var player = Host.LocalPlayer;
      var table = ZNetScene.instance.GetPrefab("_HammerPieceTable").GetComponent<PieceTable>();
      var keys = ZoneSystem.instance;
      // Refreshes the hammer for the local player and requires the roast to be in a category list
      // exactly when it is in the flat list.
      bool Offered(bool noCost)
      {
        table.UpdateAvailable(null, player, false, noCost);
        bool inCategories = table.m_availablePiecesByCategory.Any(l => l.Any(p => p.name == "mm_corewood_hog_roast"));
        Assert.Equal(inCategories, table.m_availablePieces.Any(p => p.name == "mm_corewood_hog_roast"));
        return inCategories;
      }
      try
      {
        // Without the key it is offered only when costs are off.
        Assert.False(Offered(false));
        Assert.True(Offered(true));
        keys.SetGlobalKey("defeated_eikthyr");
        Assert.True(Offered(false));
        keys.RemoveGlobalKey("defeated_eikthyr");
        // A blank key counts as no key needed.
        MainConfig.HogRoastRequiredKey.Value = " ";
        Assert.True(Offered(false));
      }
      finally
      {
        // Removes the key and restores the config even when an assert fails.
        keys.RemoveGlobalKey("defeated_eikthyr");
        MainConfig.HogRoastRequiredKey.Value = (string)MainConfig.HogRoastRequiredKey.DefaultValue;
      }
    }
  }
}
