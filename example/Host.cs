using System;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using CoreWoodExtras;
using UnityEngine;

namespace CoreWoodExtras.Example
{
  /// <summary>
  /// The host's part: what BepInEx and the game do before and around the plug-in. The tests start
  /// the plug-in through this class too.
  /// </summary>
  public static class Host
  {
    public static CoreWoodPlugin Plugin { get; private set; }

    public static Player LocalPlayer { get; private set; }

    public static void Start(string configPath)
    {
      // BepInEx knows its config folder before any plug-in is loaded.
      Directory.CreateDirectory(configPath);
      Paths.ConfigPath = Path.GetFullPath(configPath);

      // The loader runs in the game's start scene, dependencies first.
      EngineLoop.LoadScene("start");
      LoadPlugin(typeof(Jotunn.Main));
      Plugin = (CoreWoodPlugin)LoadPlugin(typeof(CoreWoodPlugin));

      // The game scene: network, audio, world keys, GUI, the object database, then the prefab scene.
      EngineLoop.LoadScene("main");
      var main = new GameObject("_GameMain");
      main.AddComponent<ZNet>();
      main.AddComponent<global::AudioMan>();
      main.AddComponent<ZoneSystem>();
      main.AddComponent<InventoryGui>();
      main.AddComponent<Chat>();
      main.AddComponent<Menu>();
      main.AddComponent<ObjectDB>();
      main.AddComponent<ZNetScene>();

      // The local player, spawned as the game does it.
      var player = UnityEngine.Object.Instantiate(ZNetScene.instance.GetPrefab("Player"), Vector3.zero, Quaternion.identity);
      LocalPlayer = player.GetComponent<Player>();
      Player.m_localPlayer = LocalPlayer;
      LocalPlayer.OnSpawned(false);

      // The first frame: Start runs on everything above.
      EngineLoop.Step(0.02f);
    }

    /// <summary>
    /// Loads a plug-in the way BepInEx's loader does: registers its info, then adds it to a new
    /// GameObject so its Awake runs.
    /// </summary>
    private static BaseUnityPlugin LoadPlugin(Type type)
    {
      var metadata = type.GetCustomAttribute<BepInPlugin>();
      var info = new PluginInfo { Metadata = metadata };
      Chainloader.PluginInfos[metadata.GUID] = info;
      var plugin = (BaseUnityPlugin)new GameObject(metadata.GUID).AddComponent(type);
      info.Instance = plugin;
      return plugin;
    }
  }
}
