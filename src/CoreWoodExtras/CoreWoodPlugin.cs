/*
 * Bootstraps the mod as a BepInEx plugin. Awake binds the config and, if the mod is enabled,
 * creates its folders, loads localisations, loads two embedded asset bundles, registers sounds, an
 * item and a status effect, queues one-shot handlers that add the item and piece groups once
 * Jotunn reports vanilla prefabs, and applies Harmony patches. Update runs every frame to debounce
 * translation reloads raised by a file watcher and to let SeedBedConversions broadcast changes.
 * The static bundle fields are shared state that the sound, item and status-effect loaders read,
 * so LoadAssetBundles must run before them. Config writes are manual and go through UpdatePlugin.
 */
using System;
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;
using UnityEngine.SceneManagement;
using CoreWoodExtras.Containers;
using CoreWoodExtras.Updates;

namespace CoreWoodExtras
{
/// <summary>
/// Jotunn's network check with EveryoneMustHaveMod and Major strictness requires every peer to run
/// this mod with the same major version.
/// </summary>
[BepInPlugin(PluginGUID, PluginName, PluginVersion)]
[BepInDependency(Jotunn.Main.ModGuid, BepInDependency.DependencyFlags.HardDependency)]
[NetworkCompatibility(Jotunn.Utils.CompatibilityLevel.EveryoneMustHaveMod, VersionStrictness.Major)]

  public class CoreWoodPlugin : BaseUnityPlugin
  {
    public const string PluginName = "CoreWoodExtras";
    public const string PluginVersion = "2.3.9";
    public const string PluginAuthor = "CyvaNix";
    internal const string PluginGUID = "CyvaNix.CoreWoodExtras";
    internal const string PluginCopy = "Copyright © CyvaNix 2026";
    public const string PluginLink = "https://community.example/invite";
    public static CoreWoodPlugin plugininstance;
    private static readonly char pds = Path.DirectorySeparatorChar;
    /// <summary>
    /// The translations folder sits inside this one, and each JSON file below it takes its language
    /// from its parent folder's name.
    /// </summary>
    public static readonly string _basePath = BepInEx.Paths.ConfigPath + pds + "CoreWoodExtras";
    public static readonly string TranslationFilePath = $"{_basePath}{pds}Translations";
    public static AssetBundle cwextras_new;
    public static AssetBundle cwextras_fixed;
    public static string newBundle = "corewood_new";
    public static string fixedBundle = "corewood_fixed";
    /// <summary>
    /// A field initializer, so this runs when the component is constructed, before Awake. The
    /// translation loaders add every JSON file to this one localization object.
    /// </summary>
    private Jotunn.Entities.CustomLocalization Localization = LocalizationManager.Instance.GetLocalization();
    private Harmony harmony;
    internal static ConfigFile ConfigFile;
    internal static ConfigFileWatcher ConfigFileWatcher;
    public static CustomStatusEffect noMonstersStatus;

    // Translation file changes are batched and reloaded once the burst has settled.
    private const float translationReloadDelay = 0.5f;
    /// <summary>
    /// Volatile because the file watcher callback sets it and Update reads and clears it.
    /// </summary>
    private volatile bool translationsChanged;
    /// <summary>
    /// A value of -1 means no reload is pending. Otherwise it holds the Time.time at which the
    /// reload is due.
    /// </summary>
    private float translationReloadAt = -1f;

    // The companion mod's GUID, used to check whether it is installed.
    internal const string FortifiedGUID = "CyvaNix.CorewoodFortified";

    /// <summary>
    /// Evaluated on every access by looking the GUID up in the Chainloader's loaded plugins.
    /// </summary>
    internal static bool FortifiedInstalled =>
      BepInEx.Bootstrap.Chainloader.PluginInfos.ContainsKey(FortifiedGUID);

    public void Awake()
    {
      plugininstance = this;
      ConfigFile = Config;
      ConfigFileWatcher = new ConfigFileWatcher(Config, 1000);
      // With this off, setting a config value no longer writes the file, so UpdatePlugin has to
      // call Save explicitly.
      Config.SaveOnConfigSet = false;
      MainConfig.InitConfigs(Config);
      CyvaNix.ModSettings.ModSettings.Init(this);

      // Writes the file once, after InitConfigs and ModSettings have bound their entries.
      this.UpdatePlugin();

      // When the mod is disabled, none of the steps below run: no content, patches or config-save
      // hooks are registered.
      if (MainConfig.modEnabled.Value)
      {
        // Must run before LoadLocalisationData and the watcher, because
        // Directory.GetFileSystemEntries throws on a missing directory.
        CheckForFolders();

        LocalisedText.AddLocalisations();

        try
        {
          // A failure here is only logged, so the localisations added by AddLocalisations stay in
          // place.
          LoadLocalisationData(TranslationFilePath);
        }
        catch (Exception ex)
        {
          Jotunn.Logger.LogWarning("[CoreWoodExtras] Could not load the translation files: " + ex.Message);
        }

        // Watch the translations folder for edited files. The callback only debounces - see ReloadTranslationsIfChanged.
        FileWatcher.WatchTranslationChanges(TranslationFilePath, () => { translationsChanged = true; });

        // Must come first, because the next three calls load assets from cwextras_new.
        LoadAssetBundles();
        AddFXAssets();
        AddTraderItems();
        CustomTraderItems.Load();
        SeedBedConversions.Load();
        LoadStatusEffects();

        // Items and pieces are added once the game's prefabs are ready.
        PrefabManager.OnVanillaPrefabsAvailable += LoadCoreWoodItems;
        // Each handler unsubscribes itself in its finally block, so these run once per session
        // rather than on every load.
        PrefabManager.OnVanillaPrefabsAvailable += LoadCoreWoodBuilding;
        PrefabManager.OnVanillaPrefabsAvailable += LoadCoreWoodDecor;
        PrefabManager.OnVanillaPrefabsAvailable += LoadCoreWoodGreenhouse;
        PrefabManager.OnVanillaPrefabsAvailable += LoadCoreWoodMarket;
        PrefabManager.OnVanillaPrefabsAvailable += LoadCoreWoodStructures;

        // Patching happens after all registrations are queued.
        harmony = new Harmony(PluginGUID);
        harmony.PatchAll(Assembly.GetExecutingAssembly());

        // Passes false because the file was just read from disk, so writing it back would be
        // pointless.
        ConfigFileWatcher.OnConfigFileReloaded += () => { UpdatePlugin(false); };

        SynchronizationManager.OnConfigurationWindowClosed += () => { UpdatePlugin(); };
        // Config values received from the server are also saved to the local file.
        SynchronizationManager.OnConfigurationSynchronized += (sender, args) => { UpdatePlugin(); };

        Game.isModded = true;
      }
    }

    public void Update()
    {
      ReloadTranslationsIfChanged();
      SeedBedConversions.BroadcastIfChanged();
    }

    /// <summary>
    /// Debounces bursts of file changes. For example, a change at t=10.0 schedules a reload at
    /// 10.5, and another change at 10.3 pushes it to 10.8. One reload then runs on the first frame
    /// where Time.time &gt;= 10.8. The schedule is cleared before loading, so a load that throws is
    /// not retried every frame.
    /// </summary>
    private void ReloadTranslationsIfChanged()
    {
      if (this.translationsChanged)
      {
        this.translationsChanged = false;
        this.translationReloadAt = Time.time + translationReloadDelay;
      }

      if (this.translationReloadAt >= 0f && Time.time >= this.translationReloadAt)
      {
        this.translationReloadAt = -1f;
        try
        {
          LoadLocalisationData(TranslationFilePath);
        }
        catch (Exception ex)
        {
          Jotunn.Logger.LogWarning("[CoreWoodExtras] Could not reload the translation files: " + ex.Message);
        }
      }
    }

    /// <summary>
    /// Directory.CreateDirectory would create the parent as well, but each folder is checked
    /// separately so both creations are logged.
    /// </summary>
    public static void CheckForFolders()
    {
      if (Directory.Exists(_basePath) == false)
      {
        Jotunn.Logger.LogInfo($"Creating CoreWoodExtras Directory");
        Directory.CreateDirectory(_basePath);
      }

      if (Directory.Exists(TranslationFilePath) == false)
      {
        Jotunn.Logger.LogInfo($"Creating Translations folder");
        Directory.CreateDirectory(TranslationFilePath);
      }
    }

    /// <summary>
    /// Called at startup and on every debounced reload. Each pass adds every file again to the same
    /// localization object.
    /// </summary>
    public void LoadLocalisationData(string directory)
    {
      foreach (string file in Directory.GetFileSystemEntries(directory, "*.json", SearchOption.AllDirectories))
      {
        // The language is the file's immediate parent folder. Translations/German/items.json gives
        // "German", while a file placed directly in Translations gives "Translations".
        var langFolder = new DirectoryInfo(Path.GetDirectoryName(file)).Name;

        Localization.AddJsonFile(langFolder, File.ReadAllText(file));
      }
    }

    /// <summary>
    /// A missing bundle is only logged and its field stays null. LoadStatusEffects and
    /// AddTraderItems check for null, while AddFXAssets falls into its catch.
    /// </summary>
    public static void LoadAssetBundles() {
      cwextras_new = AssetUtils.LoadAssetBundleFromResources(newBundle, Assembly.GetExecutingAssembly());
      if (cwextras_new == null) {
        Jotunn.Logger.LogError($"Failed to load asset bundle with name: {newBundle}");
      }

      cwextras_fixed = AssetUtils.LoadAssetBundleFromResources(fixedBundle, Assembly.GetExecutingAssembly());
      if (cwextras_fixed == null) {
        Jotunn.Logger.LogError($"Failed to load asset bundle with name: {fixedBundle}");
      }
    }
    
    // Replace Vanilla Sound FX with alternative Sound FX:
    public static void AddFXAssets() {
      // Everything sits in a single try, so the first missing asset or null bundle stops every
      // registration after it. The bool passed to CustomPrefab is Jotunn's fixReference flag: the
      // first seven sounds pass false and the rest pass true.
      try {
        var MM_OpenGateSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_open_gate_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_OpenGateSFX);

        var MM_CloseGateSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_close_gate_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_CloseGateSFX);

        var MM_OpenBridgeSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_open_bridge_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_OpenBridgeSFX);

        var MM_BreakGlassSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_break_glass_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_BreakGlassSFX);

        var MM_TowerBridgeSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_tower_bridge_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_TowerBridgeSFX);

        var MM_ElevatorSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_elevator_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_ElevatorSFX);

        var MM_ElevatorLongSFX = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_elevator_long_mm"), false);
        PrefabManager.Instance.AddPrefab(MM_ElevatorLongSFX);
        
        var MM_Fountain = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_water_fountain"), true);
        PrefabManager.Instance.AddPrefab(MM_Fountain);
    
        var MM_Frog = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_frog_croaking"), true);
        PrefabManager.Instance.AddPrefab(MM_Frog);

        var MM_WaterBucket = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_water_bucket"), true);
        PrefabManager.Instance.AddPrefab(MM_WaterBucket);

        var MM_Bartender_Bye = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_bartender_bye"), true);
        PrefabManager.Instance.AddPrefab(MM_Bartender_Bye);

        var MM_Bartender_Greet = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_bartender_greet"), true);
        PrefabManager.Instance.AddPrefab(MM_Bartender_Greet);

        var MM_Bartender_Random = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_bartender_random"), true);
        PrefabManager.Instance.AddPrefab(MM_Bartender_Random);

        var MM_Bartender_Trade = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_bartender_trade"), true);
        PrefabManager.Instance.AddPrefab(MM_Bartender_Trade);

        var MM_Shower = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_shower_cwe"), true);
        PrefabManager.Instance.AddPrefab(MM_Shower);

        var MM_ElevatorSFX01 = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_elevator_cwe_01"), true);
        PrefabManager.Instance.AddPrefab(MM_ElevatorSFX01);

        var MM_ElevatorSFX02 = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_elevator_cwe_02"), true);
        PrefabManager.Instance.AddPrefab(MM_ElevatorSFX02);

        var MM_ElevatorSFX03 = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_elevator_cwe_03"), true);
        PrefabManager.Instance.AddPrefab(MM_ElevatorSFX03);

        var MM_ElevatorSFX04 = new CustomPrefab(cwextras_new.LoadAsset<GameObject>("sfx_elevator_cwe_04"), true);
        PrefabManager.Instance.AddPrefab(MM_ElevatorSFX04);
      }
      catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Custom Sounds: {ex.Message}");
      }
    }

    // Loads the mystical seed item from the asset bundle.
    private void AddTraderItems()
    {
      // Guards against both a missing bundle and a missing asset before the item is created.
      var prefab = cwextras_new != null ? cwextras_new.LoadAsset<GameObject>("mm_mystical_seed") : null;
      if (prefab == null)
      {
        Jotunn.Logger.LogError($"Could not load 'mm_mystical_seed' from the '{newBundle}' asset bundle, skipping the mystical seed.");
        return;
      }

      var item = new CustomItem(prefab, true);
      ItemManager.Instance.AddItem(item);
    }

    // Status effects the mod ships as assets, e.g. the scarecrow keeping monsters away.
    public static void LoadStatusEffects()
    {
      // Loaded as SE_Stats rather than GameObject because the asset is a status effect object.
      var prefab = cwextras_new != null ? cwextras_new.LoadAsset<SE_Stats>("NoMonstersStatusEffect") : null;
      if (prefab == null)
      {
        Jotunn.Logger.LogError($"Could not load 'NoMonstersStatusEffect' from the '{newBundle}' asset bundle, the scarecrow will not keep monsters away.");
        return;
      }

      prefab.name = "NoMonstersStatusEffect";
      // The result is kept in a static field so other code can reach the registered effect.
      noMonstersStatus = new CustomStatusEffect(prefab, false);
      ItemManager.Instance.AddStatusEffect(noMonstersStatus);
    }

    /// <summary>
    /// The catch matters because handlers share one multicast event. An exception escaping here
    /// would stop the handlers subscribed after this one, and the other groups would never load.
    /// The unsubscription in finally runs whether or not loading throws.
    /// </summary>
    private void LoadCoreWoodItems() {
      try {
        // Vanilla prefabs are loaded and ready. Add items 
        AddItems.LoadItems();
      } catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Core Wood Items: {ex.Message}");
      } finally {
        // We don't need this callback anymore, but it would trigger for every game start
        PrefabManager.OnVanillaPrefabsAvailable -= LoadCoreWoodItems;
      }
    }

    private void LoadCoreWoodBuilding() {
      try {
        // Vanilla prefabs are loaded and ready. Add building pieces 
        AddBuilding.LoadPieces();
      } catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Core Wood Building Prefabs: {ex.Message}");
      } finally {
        // We don't need this callback anymore, but it would trigger for every game start
        PrefabManager.OnVanillaPrefabsAvailable -= LoadCoreWoodBuilding;
      }
    }

    private void LoadCoreWoodDecor() {
      try {
        // Vanilla prefabs are loaded and ready. Add decor pieces 
        AddDecor.LoadPieces();
      } catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Core Wood Decor Prefabs: {ex.Message}");
      } finally {
        // We don't need this callback anymore, but it would trigger for every game start
        PrefabManager.OnVanillaPrefabsAvailable -= LoadCoreWoodDecor;
      }
    }

    private void LoadCoreWoodGreenhouse() {
      try {
        // Vanilla prefabs are loaded and ready. Add greenhouse pieces 
        AddGreenhouse.LoadPieces();
      } catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Core Wood Greenhouse Prefabs: {ex.Message}");
      } finally {
        // We don't need this callback anymore, but it would trigger for every game start
        PrefabManager.OnVanillaPrefabsAvailable -= LoadCoreWoodGreenhouse;
      }
    }

    private void LoadCoreWoodMarket() {
      try {
        // Vanilla prefabs are loaded and ready. Add market pieces 
        AddMarket.LoadPieces();
      } catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Core Wood Market Prefabs: {ex.Message}");
      } finally {
        // We don't need this callback anymore, but it would trigger for every game start
        PrefabManager.OnVanillaPrefabsAvailable -= LoadCoreWoodMarket;
      }
    }

    private void LoadCoreWoodStructures() {
      try {
        // Vanilla prefabs are loaded and ready. Add Structures pieces 
        AddStructures.LoadPieces();
      } catch (Exception ex) {
        Jotunn.Logger.LogError($"Exception caught while loading Core Wood Structure Prefabs: {ex.Message}");
      } finally {
        // We don't need this callback anymore, but it would trigger for every game start
        PrefabManager.OnVanillaPrefabsAvailable -= LoadCoreWoodStructures;
      }
    }

    // Runs a single piece addition and logs any exception, so one failing piece
    // only skips itself instead of aborting the rest of the Add* group.
    internal static void TryAddPiece(Action addPiece)
    {
      try
      {
        addPiece();
      }
      catch (Exception ex)
      {
        Jotunn.Logger.LogError($"Exception caught while adding {addPiece.Method.Name}: {ex}");
      }
    }

    // Adds a VisualStack that stacks every child mesh carrying a mesh collider.
    public static GameObject PrepareContainer(GameObject prefab)
    {
      // Only renderers whose own GameObject also has a MeshCollider are added. They are added in
      // GetComponentsInChildren order, which includes the root object. The same prefab is returned
      // so calls can be chained.
      var stack = prefab.AddComponent<CoreWoodExtras.Containers.VisualStack>();
      foreach (MeshRenderer mesh in prefab.GetComponentsInChildren<MeshRenderer>())
      {
        if (mesh.gameObject.GetComponent<MeshCollider>())
          stack.stackMeshes.Add(mesh.transform);
      }
      return prefab;
    }

    #region Settings update methods

    /// <summary>
    /// This handler and the three below only apply changes while the active scene is "main". In any
    /// other scene the change is ignored here.
    /// </summary>
    public static void OnMainConfigChanged(object sender, System.EventArgs args)
    {
      if (SceneManager.GetActiveScene().name.Equals("main"))
      {
        UpdateMainSettings.MainSettingsChanged();
      }
    }

    public static void OnChestConfigChanged(object sender, System.EventArgs args)
    {
      if (SceneManager.GetActiveScene().name.Equals("main"))
      {
        UpdateChestSettings.ChestSettingsChanged();
      }
    }

    public static void OnLightConfigChanged(object sender, System.EventArgs args)
    {
      if (SceneManager.GetActiveScene().name.Equals("main"))
      {
        UpdateLightSettings.LightSettingsChanged();
      }
    }

    public static void OnScarecrowConfigChanged(object sender, System.EventArgs args)
    {
      if (SceneManager.GetActiveScene().name.Equals("main"))
      {
        UpdateScarecrowSettings.ScarecrowSettingsChanged();
      }
    }

    #endregion

    /// <summary>
    /// Its only effect is saving the config file, which is needed because SaveOnConfigSet is off.
    /// The file-watcher reload is the one caller that skips the save.
    /// </summary>
    private void UpdatePlugin(bool saveConfig = true)
    {
      if (saveConfig)
      {
        Config.Save();
      }
    }
  }
}
