/*
 * Tests the seed bed: planting seeds, germination timed by config, harvesting by hand,
 * auto-harvest into a trough, a chest or the ground, auto-replant, drops when the bed is
 * destroyed, the JSON conversion list file and how that list is sent from server to peers. The
 * constructor shortens germination to 60 s so that PlantAndRipen's 61 s run ripens the beds.
 * Dispose restores the config and clears drops and the test items from the inventory. Tests that
 * rewrite the items file call RestoreItemsFile, which deletes the file and waits for the default
 * list to be written again.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using CoreWoodExtras.Example;
using Jotunn.Managers;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace CoreWoodExtras.Tests
{
  [Collection("Game")]
  public class SeedBedTests : IDisposable
  {
    /// <summary>
    /// The skill type comes from the absolute value of the name's stable hash; it is registered
    /// only for the hand-harvest test.
    /// </summary>
    private static readonly Skills.SkillType Farming = (Skills.SkillType)Mathf.Abs("Farming".GetStableHashCode());
    private readonly GameFixture m_game;
    private readonly Player m_player = Host.LocalPlayer;

    public SeedBedTests(GameFixture game)
    {
      m_game = game;
      // xUnit builds a new instance for each test, so this 60 s germination holds for every test
      // and Dispose puts 4000 back afterwards.
      MainConfig.SeedBedGerminationDuration.Value = 60;
    }

    public void Dispose()
    {
      MainConfig.SeedBedGerminationDuration.Value = 4000;
      MainConfig.SeedBedAutoHarvest.Value = false;
      MainConfig.SeedBedAutoReplant.Value = false;
      // Iterates a copy of the drop list while destroying each drop.
      foreach (var drop in ItemDrop.s_instances.ToArray()) Object.Destroy(drop.gameObject);
      // Removes up to 999 of each item the tests give, so counts start from zero in the next test.
      foreach (var name in new[] { "$item_carrotseeds", "$item_carrot", "$item_barley", "$item_onionseeds" })
      {
        m_player.GetInventory().RemoveItem(name, 999);
      }
    }

    private static SeedBed PlaceBed(Vector3 at) => GameFixture.Place("mm_corewood_seedbed", at).GetComponent<SeedBed>();

    private static Container PlaceChest(Vector3 at, string prefab = "mm_corewood_chest_public") => GameFixture.Place(prefab, at).GetComponent<Container>();

    private void Give(string item, int amount) => m_player.GetInventory().AddItem(ZNetScene.instance.GetPrefab(item), amount);

    private int Held(string sharedName) => m_player.GetInventory().CountItems(sharedName);

    /// <summary>
    /// Sums stack sizes of drops with the given shared name within 3 units; the null check skips
    /// drops already destroyed. One stack of 15 carrots gives 15.
    /// </summary>
    private static int OnGround(string sharedName, Vector3 near) => ItemDrop.s_instances
      .Where(d => d != null && d.m_itemData.m_shared.m_name == sharedName && Vector3.Distance(d.transform.position, near) < 3f)
      .Sum(d => d.m_itemData.m_stack);

    /// <summary>
    /// Counts the spots under the given path that hold a child, so a planted 5x5 sapling grid gives
    /// 25.
    /// </summary>
    private static int Spots(SeedBed bed, string path) => bed.transform.Find(path).Cast<Transform>().Count(spot => spot.childCount > 0);

    /// <summary>
    /// Polls every 20 ms for up to 5 s, then asserts once more so that a timeout fails the test.
    /// </summary>
    private static void WaitFor(Func<bool> condition)
    {
      var watch = Stopwatch.StartNew();
      while (!condition() && watch.ElapsedMilliseconds < 5000) Thread.Sleep(20);
      Assert.True(condition());
    }

    private string ItemsFile => Path.Combine(m_game.ConfigPath, "CoreWoodExtras", "SeedBedItems.json");

    // Replaces the file in one step, waits for the watcher's reload to log, then lets its repeated events settle.
    private void WriteItems(string json, string logged)
    {
      // Counting before the write keeps an earlier identical log line from ending the wait too
      // early.
      int before = GameFixture.Logged(logged);
      // Writing to a temporary file and moving it over the target keeps the watcher from reading a
      // half-written file.
      File.WriteAllText(ItemsFile + ".tmp", json);
      File.Move(ItemsFile + ".tmp", ItemsFile, true);
      WaitFor(() => GameFixture.Logged(logged) > before);
      Thread.Sleep(200);
    }

    private void RestoreItemsFile()
    {
      // Deleting the file makes the mod write its default list again, which has 20 entries.
      File.Delete(ItemsFile);
      WaitFor(() => File.Exists(ItemsFile) && SeedBedConversions.Items.Count == 20);
    }

    /// <summary>
    /// Gives 5 of each seed, plants each bed through UseItem and then runs 61 s in 0.5 s steps,
    /// past the 60 s germination set in the constructor, so all the beds ripen together.
    /// </summary>
    private void PlantAndRipen(params (SeedBed bed, string seeds)[] beds)
    {
      foreach (var (bed, seeds) in beds)
      {
        Give(seeds, 5);
        // Matches on the drop prefab name, such as "CarrotSeeds", rather than on the shared
        // "$item_" name.
        var item = m_player.GetInventory().GetAllItems().First(i => i.m_dropPrefab.name == seeds);
        Assert.True(bed.UseItem(m_player, item));
      }
      EngineLoop.Run(61f, 0.5f);
    }

    private static int Stored(Container chest, string sharedName) => chest.GetInventory().CountItems(sharedName);

    [Fact]
    public void AutoHarvestStoresInTroughThenNearestChestElseGround()
    {
      MainConfig.SeedBedAutoHarvest.Value = true;
      var at = new Vector3(100f, 0f, 0f);
      var bed = PlaceBed(at);
      // The trough is 10 units away, farther than three of the chests, yet it is expected to take
      // the produce.
      var trough = PlaceChest(at + new Vector3(0f, 0f, 10f), "mm_corewood_trough");
      var open = PlaceChest(at + new Vector3(1f, 0f, 0f));
      var locked = PlaceChest(at + new Vector3(1.5f, 0f, 0f));
      var chest = PlaceChest(at + new Vector3(3f, 0f, 0f));
      var far = PlaceChest(at + new Vector3(20f, 0f, 0f));
      var all = new[] { trough, open, locked, chest, far };
      try
      {
        // Marking this chest as in use through its ZDO keeps auto-harvest from storing in it.
        open.m_nview.GetZDO().Set(ZDOVars.s_inUse, 1);
        // A private chest whose creator is another player id cannot be used by the bed's builder.
        locked.m_privacy = Container.PrivacySetting.Private;
        locked.m_piece.SetCreator(424242L);

        PlantAndRipen((bed, "CarrotSeeds"));
        // The extra 3 s lets the auto-harvest run after ripening; 5 carrot seeds give 15 carrots.
        EngineLoop.Run(3f, 0.5f);
        Assert.Equal(15, Stored(trough, "$item_carrot"));
        Assert.Contains("Empty", bed.GetHoverText());

        // The trough does not take seeds: they go to the nearest chest the bed's builder may use.
        PlantAndRipen((bed, "Carrot"));
        EngineLoop.Run(3f, 0.5f);
        // The chest 3 units away gets all 15 seeds; the in-use one at 1 and the private one at 1.5
        // are skipped, and the one 20 units away is not used.
        Assert.Equal(15, Stored(chest, "$item_carrotseeds"));
        Assert.All(new[] { trough, open, locked, far }, c => Assert.Equal(0, Stored(c, "$item_carrotseeds")));

        Object.Destroy(chest.gameObject);
        PlantAndRipen((bed, "Carrot"));
        EngineLoop.Run(3f, 0.5f);
        // With that chest gone, the seeds drop on the ground by the bed.
        Assert.Equal(15, OnGround("$item_carrotseeds", bed.transform.position));
      }
      finally
      {
        Object.Destroy(bed.gameObject);
        // The null check skips the chest this test already destroyed.
        foreach (var c in all) if (c != null) Object.Destroy(c.gameObject);
      }
    }

    [Fact]
    public void AutoReplantKeepsSeedsOrTakesThemFromAChest()
    {
      MainConfig.SeedBedAutoReplant.Value = true;
      var barley = PlaceBed(new Vector3(-100f, 0f, 0f));
      var carrots = PlaceBed(new Vector3(-100f, 0f, 50f));
      // The chest is near the carrot bed only and holds 7 carrot seeds for replanting.
      var chest = PlaceChest(new Vector3(-102f, 0f, 50f));
      try
      {
        chest.GetInventory().AddItem(ZNetScene.instance.GetPrefab("CarrotSeeds"), 7);
        PlantAndRipen((barley, "Barley"), (carrots, "CarrotSeeds"));
        Assert.True(barley.Interact(m_player, false, false));
        Assert.True(carrots.Interact(m_player, false, false));
        EngineLoop.Run(2f, 0.5f);

        // 10 barley on the ground while the bed germinates again shows that replanting kept part
        // of the barley harvest.
        Assert.Equal(10, OnGround("$item_barley", barley.transform.position));
        Assert.Contains("Germinating", barley.GetHoverText());
        Assert.Equal(15, OnGround("$item_carrot", carrots.transform.position));
        Assert.Contains("$item_carrot, Germinating", carrots.GetHoverText());
        // The carrot harvest stays whole at 15, and the 5 seeds to replant come from the chest,
        // leaving 7 - 5 = 2.
        Assert.Equal(2, Stored(chest, "$item_carrotseeds"));
      }
      finally
      {
        Object.Destroy(barley.gameObject);
        Object.Destroy(carrots.gameObject);
        Object.Destroy(chest.gameObject);
      }
    }

    [Fact]
    public void DestroyedBedDropsSeedsOrProduce()
    {
      var ready = PlaceBed(new Vector3(0f, 0f, 60f));
      var growing = PlaceBed(new Vector3(0f, 0f, 70f));
      // One bed is ripe with onions; the other is still germinating carrot seeds planted through
      // Interact.
      PlantAndRipen((ready, "OnionSeeds"));
      Give("CarrotSeeds", 5);
      Assert.True(growing.Interact(m_player, false, false));

      var readyAt = ready.transform.position;
      var growingAt = growing.transform.position;
      // A destroyed ripe bed drops its produce and no seeds; a germinating one gives back its 5
      // seeds.
      ready.GetComponent<WearNTear>().Destroy();
      growing.GetComponent<WearNTear>().Destroy();
      Assert.Equal(15, OnGround("$item_onion", readyAt));
      Assert.Equal(5, OnGround("$item_carrotseeds", growingAt));
      Assert.Equal(0, OnGround("$item_onionseeds", readyAt));
    }

    [Fact]
    public void ItemsFileIsCreatedReloadedAndABrokenFileKeepsTheList()
    {
      var bed = PlaceBed(new Vector3(0f, 0f, -40f));
      try
      {
        // The list names carrot as a herb and holds a conversion with a zero seed amount and a
        // negative yield, one with an unknown item and a bare number; the log line must report 2
        // conversions and 1 herb.
        WriteItems("{ \"herbs\": [\"$item_carrot\"], \"conversions\": [ { \"from\": \"Carrot\", \"to\": \"Onion\", " +
          "\"seedAmount\": 0, \"producedItems\": -3 }, { \"from\": \"Nope\", \"to\": \"Carrot\" }, 7 ] }", "Loaded 2 seed bed conversion(s) and 1 herb(s)");
        // A seed amount of 0 and a yield of -3 are both raised to 1.
        Assert.Equal(1, SeedBedConversions.Items[0].seedAmount);
        Assert.Equal(1, SeedBedConversions.Items[0].producedItems);
        Assert.True(SeedBedConversions.IsHerb("Carrot", "$item_carrot"));
        // Thistle is no longer a herb, because the new list replaces the default one.
        Assert.False(SeedBedConversions.IsHerb("Thistle", "$item_thistle"));
        Give("Carrot", 1);
        // With a seed amount of 1, a single carrot plants the bed as onions.
        Assert.True(bed.Interact(m_player, false, false));
        Assert.Equal(0, Held("$item_carrot"));
        Assert.Contains("$item_onion, Germinating", bed.GetHoverText());
        Assert.True(GameFixture.Logged("Seed bed conversion 'Nope' -> 'Carrot' skipped, unknown item.") > 0);

        // This text has a trailing comma; the load is expected to fail, and the two earlier
        // entries stay in use.
        WriteItems("{ \"conversions\": [ { \"from\": \"Barley\", \"to\": \"Barley\" }, ] }", "Failed to load SeedBedItems.json");
        Assert.Equal("Onion", SeedBedConversions.Items[0].to);
        Assert.Equal(2, SeedBedConversions.Items.Count);
      }
      finally
      {
        Object.Destroy(bed.gameObject);
        RestoreItemsFile();
      }
      // The file written again holds the default turnip conversion, and thistle counts as a herb
      // again.
      Assert.Contains("\"from\": \"TurnipSeeds\", \"to\": \"Turnip\", \"seedAmount\": 5, \"producedItems\": 15", File.ReadAllText(ItemsFile));
      Assert.True(SeedBedConversions.IsHerb("Thistle", "$item_thistle"));
    }

    [Fact]
    public void ServerListGoesToPeersAndClientsRevertOnLeaving()
    {
      // Kept so that the finally block can put ZNet.instance back after OnDestroy.
      var znet = ZNet.instance;
      var rpc = NetworkManager.Instance.GetRPC("MM_SeedBedItems");
      ZNetPeer peer = null;
      try
      {
        peer = znet.ConnectPeer();
        // Connecting a peer sends the current list to that peer alone, as a JSON string inside a
        // ZPackage.
        var joined = rpc.Sent.Last();
        Assert.Equal(peer.m_uid, joined.Target);
        Assert.Contains("\"from\": \"CarrotSeeds\"", new ZPackage(joined.Data).ReadString());

        // The server edits its file: the next frame sends it to the peers.
        WriteItems("{ \"conversions\": [ { \"from\": \"Barley\", \"to\": \"Barley\" } ] }", "server's seed bed items are in use");
        EngineLoop.Step(0.02f);
        var changed = rpc.Sent.Last();
        Assert.Equal(peer.m_uid, changed.Target);
        Assert.Contains("Barley", new ZPackage(changed.Data).ReadString());
        // The server uses its own edited list as well, so one conversion remains.
        Assert.Single(SeedBedConversions.Items);

        // A peer package that is not JSON is logged as a failure and leaves the list unchanged.
        var broken = new ZPackage();
        broken.Write("not json");
        rpc.SendPackage(peer.m_uid, broken);
        Assert.True(GameFixture.Logged("Failed to load the server's seed bed items") > 0);
        Assert.Single(SeedBedConversions.Items);

        // As a client, its own edits wait until it leaves the server.
        znet.m_isServer = false;
        // The count taken before the client's edit shows later that nothing was sent.
        int sent = rpc.Sent.Count;
        WriteItems("{ \"conversions\": [ { \"from\": \"Flax\", \"to\": \"Flax\" }, { \"from\": \"Onion\", \"to\": \"OnionSeeds\" } ] }", "server's seed bed items are in use");
        EngineLoop.Step(0.02f);
        Assert.Equal(sent, rpc.Sent.Count);
        // The client keeps using the server's Barley list even though its own file changed.
        Assert.Equal("Barley", SeedBedConversions.Items.Single().from);

        // OnDestroy stands for leaving the server, after which the client's own Flax and Onion
        // entries take effect.
        znet.OnDestroy();
        Assert.Equal(new[] { "Flax", "Onion" }, SeedBedConversions.Items.Select(i => i.from));
      }
      finally
      {
        // Restores the server state and the default file for the following tests.
        ZNet.instance = znet;
        znet.m_isServer = true;
        znet.Disconnect(peer);
        RestoreItemsFile();
      }
    }

    [Fact]
    public void PlantGerminateAndHarvestByHand()
    {
      // Registering the skill lets the harvest add to its accumulator.
      Skills.RegisterSkill(new Skills.SkillDef { m_skill = Farming });
      var bed = PlaceBed(new Vector3(0f, 0f, 5f));
      try
      {
        Give("CarrotSeeds", 5);
        // Interact plants from the inventory and takes all 5 seeds.
        Assert.True(bed.Interact(m_player, false, false));
        EngineLoop.Run(1f, 0.5f);
        Assert.Equal(0, Held("$item_carrotseeds"));
        Assert.Contains("Germinating", bed.GetHoverText());
        Assert.Equal(25, Spots(bed, "_sapling/_sapling5x5"));
        Assert.True(bed.transform.Find("_sapling").gameObject.activeSelf);

        // 60 more seconds brings the total to 61, past germination, so the grown model replaces
        // the saplings.
        EngineLoop.Run(60f, 0.5f);
        Assert.Contains("Ready to Harvest", bed.GetHoverText());
        Assert.True(bed.transform.Find("_grown").gameObject.activeSelf);
        Assert.False(bed.transform.Find("_sapling").gameObject.activeSelf);

        Assert.True(bed.Interact(m_player, false, false));
        EngineLoop.Run(2f, 0.5f);
        // Harvesting 5 carrot seeds drops 15 carrots and raises the Farming skill.
        Assert.Equal(15, OnGround("$item_carrot", bed.transform.position));
        Assert.True(m_player.GetSkills().GetSkillAccumulator(Farming) > 0f);
        Assert.Contains("Empty", bed.GetHoverText());

        Give("OnionSeeds", 5);
        var onionSeeds = m_player.GetInventory().GetAllItems().First(i => i.m_shared.m_name == "$item_onionseeds");
        // UseItem plants the given item directly, here 5 onion seeds.
        Assert.True(bed.UseItem(m_player, onionSeeds));
        Assert.Equal(0, Held("$item_onionseeds"));
        Assert.Contains("$item_onion,", bed.GetHoverText());
      }
      finally
      {
        Skills.UnregisterSkill(Farming);
        Object.Destroy(bed.gameObject);
      }
    }

    [Fact]
    public void RefusedPlantingChangesNothing()
    {
      var bed = PlaceBed(new Vector3(0f, 0f, -5f));
      PrivateArea ward = null;
      try
      {
        // 4 seeds are one short of the 5 needed, so both Interact and UseItem refuse and keep
        // them.
        Give("CarrotSeeds", 4);
        Assert.False(bed.Interact(m_player, false, false));
        Assert.Equal("Not enough seeds.", MessageHud.s_lastMessage);
        var seeds = m_player.GetInventory().GetAllItems().First(i => i.m_shared.m_name == "$item_carrotseeds");
        Assert.False(bed.UseItem(m_player, seeds));
        Assert.Equal(4, Held("$item_carrotseeds"));
        // A cloned item is needed because UseItem takes item data; wood is not plantable and is
        // refused.
        var wood = ObjectDB.instance.GetItemPrefab("Wood").GetComponent<ItemDrop>().m_itemData.Clone();
        Assert.False(bed.UseItem(m_player, wood));
        Assert.Contains("Empty", bed.GetHoverText());

        // A ward that does not permit the player.
        ward = new GameObject("ward").AddComponent<PrivateArea>();
        ward.transform.position = bed.transform.position;
        // Now 5 seeds are held, enough to plant, yet the ward still refuses.
        Give("CarrotSeeds", 1);
        Assert.False(bed.Interact(m_player, false, false));
        Assert.Contains("No Access", bed.GetHoverText());
        Object.Destroy(ward.gameObject);

        // Passing true as the second argument is refused; a normal use then plants the 5 seeds.
        Assert.False(bed.Interact(m_player, true, false));
        Assert.True(bed.Interact(m_player, false, false));
        Give("CarrotSeeds", 5);
        // The bed is no longer empty, so another 5 seeds are refused and kept.
        Assert.False(bed.Interact(m_player, false, false));
        Assert.Equal(5, Held("$item_carrotseeds"));

        // The owner refunds seeds sent to a bed that is not empty.
        bed.GetComponent<ZNetView>().InvokeRPC("RPC_MM_SeedBed_Add", "CarrotSeeds", 5);
        Assert.Equal(5, OnGround("$item_carrotseeds", bed.transform.position));
      }
      finally
      {
        Object.Destroy(ward.gameObject);
        Object.Destroy(bed.gameObject);
      }
    }
  }
}
