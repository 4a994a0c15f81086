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
    private static readonly Skills.SkillType Farming = (Skills.SkillType)Mathf.Abs("Farming".GetStableHashCode());
    private readonly GameFixture m_game;
    private readonly Player m_player = Host.LocalPlayer;

    public SeedBedTests(GameFixture game)
    {
      m_game = game;
      MainConfig.SeedBedGerminationDuration.Value = 60;
    }

    public void Dispose()
    {
      MainConfig.SeedBedGerminationDuration.Value = 4000;
      MainConfig.SeedBedAutoHarvest.Value = false;
      MainConfig.SeedBedAutoReplant.Value = false;
      foreach (var drop in ItemDrop.s_instances.ToArray()) Object.Destroy(drop.gameObject);
      foreach (var name in new[] { "$item_carrotseeds", "$item_carrot", "$item_barley", "$item_onionseeds" })
      {
        m_player.GetInventory().RemoveItem(name, 999);
      }
    }

    private static GameObject Place(string prefab, Vector3 at)
    {
      var go = Object.Instantiate(ZNetScene.instance.GetPrefab(prefab), at, Quaternion.identity);
      go.GetComponent<Piece>().SetCreator(Host.LocalPlayer.GetPlayerID());
      return go;
    }

    private static SeedBed PlaceBed(Vector3 at) => Place("mm_corewood_seedbed", at).GetComponent<SeedBed>();

    private static Container PlaceChest(Vector3 at, string prefab = "mm_corewood_chest_public") => Place(prefab, at).GetComponent<Container>();

    private void Give(string item, int amount) => m_player.GetInventory().AddItem(ZNetScene.instance.GetPrefab(item), amount);

    private int Held(string sharedName) => m_player.GetInventory().CountItems(sharedName);

    private static int OnGround(string sharedName, Vector3 near) => ItemDrop.s_instances
      .Where(d => d != null && d.m_itemData.m_shared.m_name == sharedName && Vector3.Distance(d.transform.position, near) < 3f)
      .Sum(d => d.m_itemData.m_stack);

    private static int Spots(SeedBed bed, string path) => bed.transform.Find(path).Cast<Transform>().Count(spot => spot.childCount > 0);

    private static void WaitFor(Func<bool> condition)
    {
      var watch = Stopwatch.StartNew();
      while (!condition() && watch.ElapsedMilliseconds < 5000) Thread.Sleep(20);
      Assert.True(condition());
    }

    private static int Logged(string text) => UnityEngine.Debug.Snapshot().Count(line => line.Contains(text));

    private string ItemsFile => Path.Combine(m_game.ConfigPath, "CoreWoodExtras", "SeedBedItems.json");

    private void RestoreItemsFile()
    {
      File.Delete(ItemsFile);
      WaitFor(() => File.Exists(ItemsFile) && SeedBedConversions.Items.Count == 20);
    }

    [Fact]
    public void PlantGerminateAndHarvestByHand()
    {
      Skills.RegisterSkill(new Skills.SkillDef { m_skill = Farming });
      var bed = PlaceBed(new Vector3(0f, 0f, 5f));
      try
      {
        Give("CarrotSeeds", 5);
        Assert.True(bed.Interact(m_player, false, false));
        EngineLoop.Run(1f, 0.5f);
        Assert.Equal(0, Held("$item_carrotseeds"));
        Assert.Contains("Germinating", bed.GetHoverText());
        Assert.Equal(25, Spots(bed, "_sapling/_sapling5x5"));
        Assert.True(bed.transform.Find("_sapling").gameObject.activeSelf);

        EngineLoop.Run(60f, 0.5f);
        Assert.Contains("Ready to Harvest", bed.GetHoverText());
        Assert.True(bed.transform.Find("_grown").gameObject.activeSelf);
        Assert.False(bed.transform.Find("_sapling").gameObject.activeSelf);

        Assert.True(bed.Interact(m_player, false, false));
        EngineLoop.Run(2f, 0.5f);
        Assert.Equal(15, OnGround("$item_carrot", bed.transform.position));
        Assert.True(m_player.GetSkills().GetSkillAccumulator(Farming) > 0f);
        Assert.Contains("Empty", bed.GetHoverText());

        Give("OnionSeeds", 5);
        var onionSeeds = m_player.GetInventory().GetAllItems().First(i => i.m_shared.m_name == "$item_onionseeds");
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
        Give("CarrotSeeds", 4);
        Assert.False(bed.Interact(m_player, false, false));
        Assert.Equal("Not enough seeds.", MessageHud.s_lastMessage);
        var seeds = m_player.GetInventory().GetAllItems().First(i => i.m_shared.m_name == "$item_carrotseeds");
        Assert.False(bed.UseItem(m_player, seeds));
        Assert.Equal(4, Held("$item_carrotseeds"));
        var wood = ObjectDB.instance.GetItemPrefab("Wood").GetComponent<ItemDrop>().m_itemData.Clone();
        Assert.False(bed.UseItem(m_player, wood));
        Assert.Contains("Empty", bed.GetHoverText());

        // A ward that does not permit the player.
        ward = new GameObject("ward").AddComponent<PrivateArea>();
        ward.transform.position = bed.transform.position;
        Give("CarrotSeeds", 1);
        Assert.False(bed.Interact(m_player, false, false));
        Assert.Contains("No Access", bed.GetHoverText());
        Object.Destroy(ward.gameObject);

        Assert.False(bed.Interact(m_player, true, false));
        Assert.True(bed.Interact(m_player, false, false));
        Give("CarrotSeeds", 5);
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
