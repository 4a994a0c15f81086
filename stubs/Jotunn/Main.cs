// Stand-in for Jotunn's plug-in class Jotunn.Main, written from this project's callers; not the real Jotunn. Patches the game stand-in as the real one patches the game.
using System.Reflection;
using BepInEx;
using HarmonyLib;
using Jotunn.Managers;

namespace Jotunn
{
  [BepInPlugin(ModGuid, ModName, Version)]
  public class Main : BaseUnityPlugin
  {
    public const string ModGuid = "com.jotunn.jotunn";
    public const string ModName = "Jotunn";
    public const string Version = "2.0.0";

    private static Harmony s_harmony;

    public void Awake()
    {
      if (s_harmony != null) return;
      s_harmony = new Harmony(ModGuid);
      s_harmony.Patch(AccessTools.Method(typeof(ObjectDB), "Awake"),
        postfix: new HarmonyMethod(typeof(Main), nameof(ObjectDBAwakePostfix)) { priority = Priority.First });
      s_harmony.Patch(AccessTools.Method(typeof(ZNetScene), "Awake"),
        postfix: new HarmonyMethod(typeof(Main), nameof(ZNetSceneAwakePostfix)) { priority = Priority.First });
      Logger.LogInfo($"{ModName} {Version} loaded");
    }

    // Items, recipes and status effects added so far go into the object database.
    private static void ObjectDBAwakePostfix(ObjectDB __instance)
    {
      ItemManager.Instance.RegisterAll(__instance);
    }

    // The game's prefabs are there: tell the mods (first time only), place what they added, and
    // put every custom prefab (items and pieces included) into the scene before the mods' own
    // postfixes on this method run.
    private static void ZNetSceneAwakePostfix(ZNetScene __instance)
    {
      PrefabManager.InvokeOnVanillaPrefabsAvailable();
      if (ObjectDB.instance != null)
      {
        ItemManager.Instance.RegisterAll(ObjectDB.instance);
      }
      PieceManager.Instance.RegisterPending();
      foreach (Entities.CustomPrefab custom in PrefabManager.Instance.Prefabs)
      {
        PrefabManager.RegisterInZNetScene(__instance, custom.Prefab);
      }
    }
  }
}
