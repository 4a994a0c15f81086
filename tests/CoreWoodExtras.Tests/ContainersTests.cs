/*
 * Exercises the mod's containers in the shared world of the "Game" fixture: the carrot crate,
 * dynamic stack and trough refusing items they don't accept, the trough's food list, its
 * collection of dropped food and its feeding of tamed animals, the crate's fill meshes, and naming
 * the stackable chest by typed text or a hotbar item. Tests place pieces with GameFixture.Place at
 * separate coordinates, advance time with EngineLoop.Step and EngineLoop.Run, and read results
 * from inventories, piece children and the player. The local player and its bag are shared by all
 * tests, so items handed to the player are moved on or removed, and changed settings are set back,
 * before a test ends.
 */
using System.Linq;
using CoreWoodExtras.Containers;
using CoreWoodExtras.Example;
using UnityEngine;
using Xunit;

namespace CoreWoodExtras.Tests
{
  /// <summary>
  /// Joining the "Game" collection makes xUnit run these tests one after another with the rest of
  /// that collection, sharing one GameFixture and so one world and player.
  /// </summary>
  [Collection("Game")]
  public class ContainersTests
  {
    /// <summary>
    /// The fixture is requested only so xUnit sets it up first; nothing keeps it, since the tests
    /// reach the world through static instances.
    /// </summary>
    public ContainersTests(GameFixture game)
    {
    }

    private static Inventory Bag => Host.LocalPlayer.GetInventory();

    /// <summary>
    /// Makes a stack of amount items from the prefab's item data and puts it into the bag at grid
    /// position (x, y), failing the test at once if the bag refuses that place; y is 3 unless
    /// given.
    /// </summary>
    private static ItemDrop.ItemData Give(string prefab, int amount, int x, int y = 3)
    {
      var item = ObjectDB.instance.GetItemPrefab(prefab).GetComponent<ItemDrop>().m_itemData.Clone();
      item.m_stack = amount;
      Assert.True(Bag.AddItem(item, x, y));
      return item;
    }

    /// <summary>
    /// Spawns the prefab as a loose item at position with the given stack, for the trough's
    /// collection tests.
    /// </summary>
    private static ItemDrop Drop(string prefab, Vector3 position, int amount)
    {
      var drop = Object.Instantiate(ZNetScene.instance.GetPrefab(prefab), position, Quaternion.identity).GetComponent<ItemDrop>();
      drop.SetStack(amount);
      return drop;
    }

    /// <summary>
    /// Components are mapped to their GameObject for ZNetScene.Destroy; null entries, such as drops
    /// a trough has already taken, are skipped.
    /// </summary>
    private static void Remove(params Object[] objects)
    {
      foreach (var o in objects.Where(o => o != null))
      {
        ZNetScene.instance.Destroy(o is Component c ? c.gameObject : (GameObject)o);
      }
    }

    [Fact]
    public void RestrictedContainersRefuseOtherItems()
    {
      // Each restricted piece is paired with an item it accepts; Wood is the item none of the
      // three accepts.
      foreach (var (prefab, own) in new[] { ("mm_corewood_crate_carrot", "Carrot"), ("mm_corewood_dynamic_stack", "RoundLog"), ("mm_corewood_trough", "Carrot") })
      {
        var go = GameFixture.Place(prefab, new Vector3(300, 0, 300));
        Inventory box = go.GetComponent<Container>().GetInventory();
        var good = Give(own, 3, 0);
        Assert.True(box.MoveItemToThis(Bag, good, 3, 0, 0));
        var wood = Give("Wood", 2, 1);
        // Clearing the last HUD message first lets the check below show that this refused move
        // produced it.
        MessageHud.s_lastMessage = null;
        Assert.False(box.MoveItemToThis(Bag, wood, 2, 1, 0));
        Assert.Equal("Item Resticted!", MessageHud.s_lastMessage);
        Assert.Equal(3, box.CountItems(good.m_shared.m_name));
        Assert.Equal(0, box.CountItems("$item_wood"));
        // All 3 accepted items left the bag, so the move took the whole stack.
        Assert.Equal(0, Bag.CountItems(good.m_shared.m_name));
        // The quick move: the right item goes in, a wrong one stays with the player.
        box.MoveItemToThis(Bag, Give(own, 2, 2));
        box.MoveItemToThis(Bag, wood);
        // The box now holds 3 + 2 = 5 of the good item, while the Wood is still in the bag, which
        // RemoveItem returning true confirms.
        Assert.Equal(5, box.CountItems(good.m_shared.m_name));
        Assert.Equal(0, Bag.CountItems(good.m_shared.m_name));
        Assert.Equal(0, box.CountItems("$item_wood"));
        Assert.True(Bag.RemoveItem(wood));
        Remove(go);
      }
    }

    [Fact]
    public void PlainChestTakesAnythingAndRestrictedMovesInsideStay()
    {
      var chest = GameFixture.Place("mm_corewood_chest_public", new Vector3(300, 0, 310));
      var crate = GameFixture.Place("mm_corewood_crate_carrot", new Vector3(300, 0, 320));
      var wood = Give("Wood", 2, 0);
      // The public chest has no restriction, so the same Wood move that the restricted pieces
      // refuse succeeds here.
      Assert.True(chest.GetComponent<Container>().GetInventory().MoveItemToThis(Bag, wood, 2, 0, 0));
      // Inside the crate an item moves freely.
      Inventory box = crate.GetComponent<Container>().GetInventory();
      box.AddItem(ObjectDB.instance.GetItemPrefab("Carrot"), 5);
      // The 5 carrots go from slot (0, 0) to slot (3, 1) of the same crate, leaving the first slot
      // empty.
      Assert.True(box.MoveItemToThis(box, box.GetItemAt(0, 0), 5, 3, 1));
      Assert.Equal(5, box.GetItemAt(3, 1).m_stack);
      Assert.Null(box.GetItemAt(0, 0));
      Remove(chest, crate);
    }

    [Fact]
    public void TroughFoodListGrowsFromTameableCreatures()
    {
      // foods is the trough's own list: later additions show up in it and the test takes its Stone
      // out at the end, so later tests don't find it.
      Assert.True(RestrictContainers.IsRestrictedContainer("$piece_mm_corewood_trough", out var foods));
      Assert.Contains("Turnip", foods);
      Assert.Contains("Mushroom", foods);
      // A logged line reports the foods added from tameable creatures when the list was built.
      Assert.Contains(Debug.Snapshot(), l => l.Contains("Trough accepts") && l.Contains("added from tameable creatures"));

      // A creature known only after the scene start is seen at the local player's spawn; an
      // untameable one is not.
      var hen = EngineLoop.CreatePrefab("TestHen");
      hen.AddComponent<MonsterAI>().m_consumeItems.Add(ObjectDB.instance.GetItemPrefab("Stone").GetComponent<ItemDrop>());
      var troll = EngineLoop.CreatePrefab("TestTroll");
      troll.AddComponent<MonsterAI>().m_consumeItems.Add(ObjectDB.instance.GetItemPrefab("Coal").GetComponent<ItemDrop>());
      // Both creatures join the scene's prefabs only now; the hen eats Stone, the troll eats Coal,
      // and neither has Tameable yet.
      ZNetScene.instance.m_prefabs.Add(hen);
      ZNetScene.instance.m_prefabs.Add(troll);
      // With no tameable creature eating Stone, this spawn adds nothing.
      Host.LocalPlayer.OnSpawned(false);
      Assert.DoesNotContain("Stone", foods);
      hen.AddComponent<Tameable>();
      // Once the hen has Tameable the next spawn adds Stone, while the troll's Coal stays out
      // because the troll is still not tameable.
      Host.LocalPlayer.OnSpawned(false);
      Assert.Contains("Stone", foods);
      Assert.DoesNotContain("Coal", foods);
      foods.Remove("Stone");
      ZNetScene.instance.m_prefabs.Remove(hen);
      ZNetScene.instance.m_prefabs.Remove(troll);
      Object.Destroy(hen);
      Object.Destroy(troll);
    }

    [Fact]
    public void TroughCollectsAcceptedFoodAndShowsItsFill()
    {
      var trough = GameFixture.Place("mm_corewood_trough", new Vector3(400, 0, 0));
      Inventory box = trough.GetComponent<Container>().GetInventory();
      var filled = Utils.FindChild(trough.transform, "Enabled").gameObject;
      // One short step lets the trough set its "Enabled" indicator, which is off while the box is
      // empty.
      EngineLoop.Step(0.05f);
      Assert.False(filled.activeSelf);
      // From the trough at (400, 0, 0): carrot 5 m, mushroom 14 m, wood 1 m, far carrot 16 m.
      // After 2.1 s both near foods are in the box and their drops gone, while the wood (not food)
      // and the carrot at 16 m stay, so the pickup reach lies between 14 and 16 m.
      var carrot = Drop("Carrot", new Vector3(405, 0, 0), 5);
      var mushroom = Drop("Mushroom", new Vector3(400, 0, 14), 2);
      var wood = Drop("Wood", new Vector3(401, 0, 0), 3);
      var far = Drop("Carrot", new Vector3(416, 0, 0), 1);
      EngineLoop.Run(2.1f);
      Assert.Equal(5, box.CountItems("$item_carrot"));
      Assert.Equal(2, box.CountItems("$item_mushroomcommon"));
      Assert.True(carrot == null && mushroom == null);
      Assert.False(wood == null || far == null);
      // The indicator is checked only after 2 more seconds, and emptying the box turns it off
      // again within 2.1 s.
      EngineLoop.Run(2f);
      Assert.True(filled.activeSelf);
      box.RemoveAll();
      EngineLoop.Run(2.1f);
      Assert.False(filled.activeSelf);
      Remove(trough, wood, far);
    }

    [Fact]
    public void TroughCollectsNothingWhileOpenOrSwitchedOff()
    {
      var trough = GameFixture.Place("mm_corewood_trough", new Vector3(400, 0, 100));
      Container container = trough.GetComponent<Container>();
      var carrot = Drop("Carrot", new Vector3(402, 0, 100), 1);
      // For the first 2.1 s the trough is open in the inventory screen, for the next 2 s
      // collection is switched off; the carrot 2 m away stays out in both.
      InventoryGui.instance.Show(container);
      EngineLoop.Run(2.1f);
      InventoryGui.instance.Hide();
      MainConfig.TroughAutoCollectEnabled.Value = false;
      EngineLoop.Run(2f);
      // Turned back on before the asserts, so a failing check cannot leave it off for later tests.
      MainConfig.TroughAutoCollectEnabled.Value = true;
      Assert.False(carrot == null);
      Assert.Equal(0, container.GetInventory().NrOfItems());
      Remove(trough, carrot);
    }

    private static (Tameable, Inventory, GameObject) TroughAndBoar(Vector3 at)
    {
      var trough = GameFixture.Place("mm_corewood_trough", at);
      Inventory box = trough.GetComponent<Container>().GetInventory();
      // The trough starts with 2 carrots and the boar appears 10 m away along x; the trough is
      // returned too so the test can remove it.
      box.AddItem(ObjectDB.instance.GetItemPrefab("Carrot"), 2);
      var boar = Object.Instantiate(ZNetScene.instance.GetPrefab("Boar"), at + new Vector3(10, 0, 0), Quaternion.identity);
      return (boar.GetComponent<Tameable>(), box, trough);
    }

    [Fact]
    public void TroughFeedsHungryTamedAnimal()
    {
      var (boar, box, trough) = TroughAndBoar(new Vector3(600, 0, 0));
      // After 10.1 s the boar has eaten: 2 carrots drop to 1, it is no longer hungry and its
      // animation got the "consume" trigger.
      EngineLoop.Run(10.1f);
      Assert.Equal(1, box.CountItems("$item_carrot"));
      Assert.False(boar.IsHungry());
      Assert.Contains("consume", boar.GetComponent<ZSyncAnimation>().m_triggers);
      Remove(trough, boar);
    }

    [Fact]
    public void FeedingWaitsForCooldownAndSkipsOpenTroughsWrongFoodAndFarAnimals()
    {
      var (boar, box, trough) = TroughAndBoar(new Vector3(600, 0, 100));
      ZDO zdo = boar.m_nview.GetZDO();
      // By this first hunger check one of the 2 carrots is already gone, yet the boar still
      // reports hungry.
      Assert.True(boar.IsHungry());
      Assert.Equal(1, box.CountItems("$item_carrot"));
      // Zeroing the tamed time keeps it hungry, but this second check takes no carrot since it
      // comes before the cooldown in the test's name has passed.
      zdo.Set(ZDOVars.s_tamedTime, 0L);
      Assert.True(boar.IsHungry());
      Assert.Equal(1, box.CountItems("$item_carrot"));

      // After 2.1 s the check is made while the trough is open in the inventory screen; the boar
      // stays hungry and the carrot stays.
      EngineLoop.Run(2.1f);
      InventoryGui.instance.Show(trough.GetComponent<Container>());
      Assert.True(boar.IsHungry());
      InventoryGui.instance.Hide();
      Assert.Equal(1, box.CountItems("$item_carrot"));

      // With only Wood in the box there is nothing the boar eats, so the Wood stays.
      box.RemoveAll();
      box.AddItem(ObjectDB.instance.GetItemPrefab("Wood"), 1);
      EngineLoop.Run(2.1f);
      Assert.True(boar.IsHungry());
      Assert.Equal(1, box.CountItems("$item_wood"));

      box.AddItem(ObjectDB.instance.GetItemPrefab("Carrot"), 1);
      // At (600, 0, 120) the boar is 20 m from the trough at (600, 0, 100), against 10 m before,
      // and the new carrot is not taken.
      boar.transform.position = new Vector3(600, 0, 120);
      EngineLoop.Run(2.1f);
      Assert.True(boar.IsHungry());
      Assert.Equal(1, box.CountItems("$item_carrot"));

      // A teleport clears the cooldowns; a death removes the animal's entry; a removed trough leaves
      // the registry.
      Character animal = boar.m_character;
      Player player = Host.LocalPlayer;
      Assert.True(UtilityMethods.LastFeedCheckTimes.ContainsKey(animal));
      // A teleport to where the player already stands is enough; 2.1 s later the boar's entry is
      // gone.
      player.TeleportTo(player.transform.position, Quaternion.identity, true);
      EngineLoop.Run(2.1f);
      Assert.False(UtilityMethods.LastFeedCheckTimes.ContainsKey(animal));
      // This hunger check puts the entry back, so its removal by OnDeath below can be seen.
      boar.IsHungry();
      animal.OnDeath();
      Assert.False(UtilityMethods.LastFeedCheckTimes.ContainsKey(animal));
      Container container = trough.GetComponent<Container>();
      Assert.Contains(container, UtilityMethods.RegisteredContainers);
      Remove(trough);
      Assert.DoesNotContain(container, UtilityMethods.RegisteredContainers);
    }

    [Fact]
    public void CrateShowsStackedMeshesByFillAndGhostHasNone()
    {
      var crate = GameFixture.Place("mm_corewood_crate_carrot", new Vector3(700, 0, 0));
      Inventory box = crate.GetComponent<Container>().GetInventory();
      var meshes = new[] { "stack1", "stack2", "stack3", "stack4" }.Select(n => Utils.FindChild(crate.transform, n).gameObject).ToArray();
      EngineLoop.Step(0.05f);
      Assert.Equal(new[] { true, false, false, false }, meshes.Select(m => m.activeSelf));
      box.AddItem(ObjectDB.instance.GetItemPrefab("Carrot"), 150);
      // With 150 carrots two meshes show and with 400 all four, checked straight after AddItem
      // with no step, so the meshes follow inventory changes at once.
      Assert.Equal(new[] { true, true, false, false }, meshes.Select(m => m.activeSelf));
      box.AddItem(ObjectDB.instance.GetItemPrefab("Carrot"), 250);
      Assert.All(meshes, m => Assert.True(m.activeSelf));

      Player player = Host.LocalPlayer;
      // Selecting the crate piece makes the player build a placement ghost on the next step; that
      // ghost carries no VisualStack.
      player.SetSelectedPiece(ZNetScene.instance.GetPrefab("mm_corewood_crate_carrot").GetComponent<Piece>());
      EngineLoop.Step(0.05f);
      Assert.NotNull(player.m_placementGhost);
      Assert.Empty(player.m_placementGhost.GetComponentsInChildren<VisualStack>());
      player.SetSelectedPiece(null);
      Remove(crate);
    }

    [Fact]
    public void StackableChestIsNamedByTextOrHotbarItem()
    {
      var chest = GameFixture.Place("mm_corewood_stackable_chest", new Vector3(800, 0, 0));
      Container container = chest.GetComponent<Container>();
      var front = chest.GetComponent<NamedChest>().textFront;
      Player player = Host.LocalPlayer;
      // Hover text is read while the chest is the player's hover object, and all three actions
      // appear in it.
      player.SetHoverObject(chest);
      string hover = container.GetHoverText();
      Assert.Contains("Open (Hold to quick stack)", hover);
      Assert.Contains("Edit text", hover);
      Assert.Contains("Set item name", hover);

      // This interaction opens the text input; the typed "Tools" reaches the front label after one
      // step.
      container.Interact(player, false, true);
      Assert.True(TextInput.IsVisible());
      TextInput.instance.setText("Tools");
      EngineLoop.Step(0.05f);
      Assert.Equal("Tools", front.text);

      // The carrot sits at (4, 0) in the bag, the slot hotbar key 5 uses below.
      var carrot = Give("Carrot", 2, 4, 0);
      Localization.instance.AddWord("German", "item_carrot", "Karotte");
      Localization.instance.SetLanguage("German");
      // German is in use only while key 5 is pressed; the label keeps "Karotte" after English is
      // back, so the name is taken in the language of that moment, and the carrot stack stays at
      // 2.
      player.UseHotbarItem(5);
      EngineLoop.Step(0.05f);
      // English is restored before the asserts so a failing check cannot leave later tests in
      // German.
      Localization.instance.SetLanguage("English");
      Assert.Equal("Karotte", front.text);
      Assert.Equal(2, carrot.m_stack);
      player.SetHoverObject(null);
      Bag.RemoveItem(carrot);
      Remove(chest);
    }

    [Fact]
    public void ChestNamingHonoursHotbarSettingInUseFlagAndOpening()
    {
      var chest = GameFixture.Place("mm_corewood_stackable_chest", new Vector3(800, 0, 100));
      Container container = chest.GetComponent<Container>();
      Sign sign = chest.GetComponent<Sign>();
      Player player = Host.LocalPlayer;
      player.SetHoverObject(chest);
      var carrot = Give("Carrot", 2, 4, 0);

      // With chestStackedHotbar on, "Set item name" leaves the hover text and key 5 uses the
      // carrot as usual: its stack drops from 2 to 1 and the label stays "...".
      MainConfig.chestStackedHotbar.Value = true;
      Assert.DoesNotContain("Set item name", container.GetHoverText());
      player.UseHotbarItem(5);
      MainConfig.chestStackedHotbar.Value = false;
      Assert.Equal(1, carrot.m_stack);
      Assert.Equal("...", sign.GetText());

      // Empty hotbar slot: the number key is used as usual.
      player.UseHotbarItem(8);
      Assert.Equal("...", sign.GetText());

      // Marked as in use, the chest answers the interaction with "$msg_inuse" and no text input,
      // and key 5 gets the same message without renaming it.
      container.m_nview.GetZDO().Set(ZDOVars.s_inUse, 1);
      player.m_lastMessage = null;
      Assert.True(container.Interact(player, false, true));
      Assert.Equal("$msg_inuse", player.m_lastMessage);
      Assert.False(TextInput.IsVisible());
      player.m_lastMessage = null;
      player.UseHotbarItem(5);
      Assert.Equal("$msg_inuse", player.m_lastMessage);
      Assert.Equal("...", sign.GetText());
      container.m_nview.GetZDO().Set(ZDOVars.s_inUse, 0);

      // Open, the label moves out to the lid's front; closed, it moves back.
      Transform canvas = Utils.FindChild(chest.transform, "CanvasFront");
      Assert.True(container.Interact(player, false, false));
      // Open, the canvas sits at z 1.795; once the inventory screen is hidden it is back at 1.003,
      // both compared to 3 decimal places.
      Assert.Equal(1.795f, canvas.localPosition.z, 3);
      InventoryGui.instance.Hide();
      Assert.Equal(1.003f, canvas.localPosition.z, 3);
      player.SetHoverObject(null);
      Bag.RemoveItem(carrot);
      Remove(chest);
    }
  }
}
