// Stand-in for Jotunn's managers (Jotunn.Managers: Prefab, Item, Piece, Localization, Network, Synchronization, GUI), written from this project's callers; not the real Jotunn.
using System;
using System.Collections.Generic;
using System.Linq;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Utils;
using UnityEngine;

namespace Jotunn.Managers
{
  public class PrefabManager
  {
    public static PrefabManager Instance { get; } = new PrefabManager();

    /// <summary>Raised once, when the game's ObjectDB first wakes (its vanilla prefabs are there).</summary>
    public static event Action OnVanillaPrefabsAvailable;

    /// <summary>True once OnVanillaPrefabsAvailable was raised and its handlers ran.</summary>
    internal static bool VanillaPrefabsAvailable { get; private set; }
    private static bool s_raised;

    /// <summary>Custom prefabs by name, in order of adding.</summary>
    internal readonly List<CustomPrefab> Prefabs = new List<CustomPrefab>();
    private readonly Dictionary<string, CustomPrefab> m_byName = new Dictionary<string, CustomPrefab>();

    /// <summary>Adds a prefab that goes into ZNetScene (at its Awake, or at once if it is up). False when invalid or a duplicate.</summary>
    public bool AddPrefab(CustomPrefab customPrefab)
    {
      if (customPrefab == null || !customPrefab.IsValid())
      {
        Logger.LogWarning($"Custom prefab {customPrefab} is not valid and was not added");
        return false;
      }
      string name = customPrefab.Prefab.name;
      if (m_byName.ContainsKey(name))
      {
        Logger.LogWarning($"Custom prefab {name} already exists and was not added again");
        return false;
      }
      m_byName[name] = customPrefab;
      Prefabs.Add(customPrefab);
      if (ZNetScene.instance != null)
      {
        RegisterInZNetScene(ZNetScene.instance, customPrefab.Prefab);
      }
      return true;
    }

    internal bool AddPrefab(GameObject prefab)
    {
      if (prefab == null || m_byName.ContainsKey(prefab.name)) return false;
      return AddPrefab(new CustomPrefab(prefab, false));
    }

    /// <summary>A custom prefab by name, else the game's (ZNetScene, ObjectDB, then its content).</summary>
    public GameObject GetPrefab(string name)
    {
      if (string.IsNullOrEmpty(name)) return null;
      CustomPrefab custom;
      if (m_byName.TryGetValue(name, out custom) && custom.Prefab != null) return custom.Prefab;
      return GameContent.ResolvePrefab(name) ?? Cache.GetPrefab<GameObject>(name);
    }

    internal static void RegisterInZNetScene(ZNetScene scene, GameObject prefab)
    {
      if (prefab == null || scene.m_prefabs.Contains(prefab)) return;
      scene.m_prefabs.Add(prefab);
      int hash = prefab.name.GetStableHashCode();
      if (!scene.m_namedPrefabs.ContainsKey(hash)) scene.m_namedPrefabs[hash] = prefab;
    }

    /// <summary>Raises OnVanillaPrefabsAvailable the first time only; each handler is guarded.</summary>
    internal static void InvokeOnVanillaPrefabsAvailable()
    {
      if (s_raised) return;
      s_raised = true;
      Action handlers = OnVanillaPrefabsAvailable;
      // What the handlers add is placed after all of them ran (stations added later are found).
      if (handlers != null) RunHandlers(handlers);
      VanillaPrefabsAvailable = true;
    }

    private static void RunHandlers(Action handlers)
    {
      foreach (Action handler in handlers.GetInvocationList().Cast<Action>())
      {
        try
        {
          handler();
        }
        catch (Exception e)
        {
          Logger.LogError($"Error in OnVanillaPrefabsAvailable handler {handler.Method.DeclaringType?.Name}.{handler.Method.Name}: {e}");
        }
      }
    }

    /// <summary>Lookup over every asset the engine and the game's content know, plus custom prefabs.</summary>
    public static class Cache
    {
      public static T GetPrefab<T>(string name) where T : UnityEngine.Object
      {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UnityEngine.Object asset in AllAssets())
        {
          if (asset == null || asset.name != name) continue;
          if (asset is T direct) return direct;
          if (asset is GameObject go && typeof(Component).IsAssignableFrom(typeof(T)))
          {
            Component component = go.GetComponent(typeof(T));
            if (component != null) return (T)(UnityEngine.Object)component;
          }
        }
        return null;
      }

      private static IEnumerable<UnityEngine.Object> AllAssets()
      {
        return Instance.Prefabs.Select(custom => (UnityEngine.Object)custom.Prefab).Concat(EngineLoop.Assets);
      }
    }
  }

  public class ItemManager
  {
    public static ItemManager Instance { get; } = new ItemManager();

    internal readonly List<CustomItem> Items = new List<CustomItem>();
    internal readonly List<CustomStatusEffect> StatusEffects = new List<CustomStatusEffect>();

    /// <summary>Adds an item (and its recipe); registered in ObjectDB when it wakes, or at once if it is up.</summary>
    public bool AddItem(CustomItem customItem)
    {
      if (customItem == null || !customItem.IsValid())
      {
        Logger.LogWarning($"Custom item {customItem} is not valid (no prefab or no ItemDrop) and was not added");
        return false;
      }
      if (Items.Any(i => i.ItemPrefab.name == customItem.ItemPrefab.name))
      {
        Logger.LogWarning($"Custom item {customItem} already exists and was not added again");
        return false;
      }
      Items.Add(customItem);
      PrefabManager.Instance.AddPrefab(customItem.ItemPrefab);
      if (ObjectDB.instance != null && PrefabManager.VanillaPrefabsAvailable)
      {
        RegisterItem(ObjectDB.instance, customItem);
        ObjectDB.instance.UpdateRegisters();
      }
      return true;
    }

    public bool AddStatusEffect(CustomStatusEffect customStatusEffect)
    {
      if (customStatusEffect == null || !customStatusEffect.IsValid())
      {
        Logger.LogWarning($"Custom status effect {customStatusEffect} is not valid and was not added");
        return false;
      }
      if (StatusEffects.Any(s => s.StatusEffect.name == customStatusEffect.StatusEffect.name))
      {
        Logger.LogWarning($"Custom status effect {customStatusEffect} already exists and was not added again");
        return false;
      }
      StatusEffects.Add(customStatusEffect);
      if (ObjectDB.instance != null && PrefabManager.VanillaPrefabsAvailable)
      {
        RegisterStatusEffect(ObjectDB.instance, customStatusEffect);
      }
      return true;
    }

    /// <summary>Puts every custom item, recipe and status effect into the ObjectDB.</summary>
    internal void RegisterAll(ObjectDB db)
    {
      foreach (CustomItem item in Items.ToList()) RegisterItem(db, item);
      foreach (CustomStatusEffect se in StatusEffects.ToList()) RegisterStatusEffect(db, se);
      db.UpdateRegisters();
    }

    private static void RegisterStatusEffect(ObjectDB db, CustomStatusEffect se)
    {
      if (!db.m_StatusEffects.Contains(se.StatusEffect)) db.m_StatusEffects.Add(se.StatusEffect);
    }

    private static void RegisterItem(ObjectDB db, CustomItem item)
    {
      if (!db.m_items.Contains(item.ItemPrefab))
      {
        db.m_items.Add(item.ItemPrefab);
      }
      if (item.Config == null) return;
      if (item.Recipe == null)
      {
        item.Recipe = BuildRecipe(item);
      }
      if (item.Recipe != null && !db.m_recipes.Contains(item.Recipe))
      {
        db.m_recipes.Add(item.Recipe);
      }
    }

    private static Recipe BuildRecipe(CustomItem item)
    {
      ItemConfig config = item.Config;
      var recipe = ScriptableObject.CreateInstance<Recipe>();
      recipe.name = "Recipe_" + item.ItemPrefab.name;
      recipe.m_item = item.ItemDrop;
      if (!string.IsNullOrEmpty(config.CraftingStation))
      {
        recipe.m_craftingStation = PieceManager.FindCraftingStation(config.CraftingStation, item.ToString());
      }
      recipe.m_resources = PieceManager.BuildRequirements(config.Requirements, item.ToString());
      return recipe;
    }
  }

  public class PieceManager
  {
    public static PieceManager Instance { get; } = new PieceManager();

    internal readonly List<CustomPiece> Pieces = new List<CustomPiece>();
    private readonly List<CustomPiece> m_pending = new List<CustomPiece>();

    /// <summary>
    /// Adds a piece. It is put into its piece table (under its category, with its station and
    /// requirements resolved) once the vanilla prefabs are available, or at once after that.
    /// </summary>
    public bool AddPiece(CustomPiece customPiece)
    {
      if (customPiece == null || !customPiece.IsValid())
      {
        Logger.LogWarning($"Custom piece {customPiece} is not valid (no prefab, no Piece or no piece table) and was not added");
        return false;
      }
      if (Pieces.Any(p => p.PiecePrefab.name == customPiece.PiecePrefab.name))
      {
        Logger.LogWarning($"Custom piece {customPiece} already exists and was not added again");
        return false;
      }
      Pieces.Add(customPiece);
      PrefabManager.Instance.AddPrefab(customPiece.PiecePrefab);
      m_pending.Add(customPiece);
      if (PrefabManager.VanillaPrefabsAvailable)
      {
        RegisterPending();
      }
      return true;
    }

    /// <summary>Resolves and places every piece not yet placed.</summary>
    internal void RegisterPending()
    {
      List<CustomPiece> todo = m_pending.ToList();
      m_pending.Clear();
      foreach (CustomPiece piece in todo)
      {
        try
        {
          Register(piece);
        }
        catch (Exception e)
        {
          Logger.LogError($"Error adding piece {piece}: {e}");
        }
      }
    }

    private static void Register(CustomPiece customPiece)
    {
      PieceConfig config = customPiece.Config;
      PieceTable table = FindPieceTable(config.PieceTable);
      if (table == null)
      {
        Logger.LogWarning($"Piece table {config.PieceTable} of piece {customPiece} not found; the piece was not added to it");
      }
      Piece piece = customPiece.Piece;

      if (!string.IsNullOrEmpty(config.CraftingStation))
      {
        piece.m_craftingStation = FindCraftingStation(config.CraftingStation, customPiece.ToString());
      }
      if (config.Requirements != null && config.Requirements.Length > 0)
      {
        piece.m_resources = BuildRequirements(config.Requirements, customPiece.ToString());
      }
      if (table != null)
      {
        PieceCategories.Assign(table, piece, config.Category);
        if (!table.m_pieces.Contains(customPiece.PiecePrefab))
        {
          table.m_pieces.Add(customPiece.PiecePrefab);
        }
      }
    }

    /// <summary>The PieceTable on the named prefab (such as "_HammerPieceTable").</summary>
    internal static PieceTable FindPieceTable(string name)
    {
      GameObject prefab = PrefabManager.Instance.GetPrefab(name);
      return prefab != null ? prefab.GetComponent<PieceTable>() : null;
    }

    /// <summary>The CraftingStation on the named prefab (game or custom); null with a warning if none.</summary>
    internal static CraftingStation FindCraftingStation(string name, string owner)
    {
      GameObject prefab = PrefabManager.Instance.GetPrefab(name);
      CraftingStation station = prefab != null ? prefab.GetComponent<CraftingStation>() : null;
      if (station == null)
      {
        Logger.LogWarning($"Crafting station {name} of {owner} not found");
      }
      return station;
    }

    /// <summary>Requirements resolved against the item prefabs; unknown items are left out with a warning.</summary>
    internal static Piece.Requirement[] BuildRequirements(RequirementConfig[] configs, string owner)
    {
      var result = new List<Piece.Requirement>();
      if (configs == null) return result.ToArray();
      foreach (RequirementConfig config in configs)
      {
        if (config == null || string.IsNullOrEmpty(config.Item)) continue;
        GameObject prefab = ObjectDB.instance != null ? ObjectDB.instance.GetItemPrefab(config.Item) : null;
        if (prefab == null) prefab = PrefabManager.Instance.GetPrefab(config.Item);
        ItemDrop drop = prefab != null ? prefab.GetComponent<ItemDrop>() : null;
        if (drop == null)
        {
          Logger.LogWarning($"Requirement item {config.Item} of {owner} not found");
          continue;
        }
        result.Add(new Piece.Requirement
        {
          m_resItem = drop,
          m_amount = config.Amount,
          m_recover = config.Recover
        });
      }
      return result.ToArray();
    }
  }

  public class LocalizationManager
  {
    public static LocalizationManager Instance { get; } = new LocalizationManager();

    private readonly CustomLocalization m_shared = new CustomLocalization();

    /// <summary>The localization that mods add their words to (one shared instance here).</summary>
    public CustomLocalization GetLocalization()
    {
      return m_shared;
    }
  }

  public class NetworkManager
  {
    public static NetworkManager Instance { get; } = new NetworkManager();

    private readonly Dictionary<string, CustomRPC> m_rpcs = new Dictionary<string, CustomRPC>();

    /// <summary>Registers a named RPC; the same name gives the same RPC.</summary>
    public CustomRPC AddRPC(string name, CoroutineHandler serverReceive, CoroutineHandler clientReceive)
    {
      if (string.IsNullOrEmpty(name)) throw new ArgumentException("An RPC needs a name", nameof(name));
      CustomRPC rpc;
      if (m_rpcs.TryGetValue(name, out rpc))
      {
        Logger.LogWarning($"RPC {name} already exists");
        return rpc;
      }
      rpc = new CustomRPC(name, serverReceive, clientReceive);
      m_rpcs[name] = rpc;
      return rpc;
    }

    public CustomRPC GetRPC(string name)
    {
      CustomRPC rpc;
      return m_rpcs.TryGetValue(name, out rpc) ? rpc : null;
    }
  }

  public class SynchronizationManager
  {
    /// <summary>Raised when a settings window closes.</summary>
    public static event Action OnConfigurationWindowClosed;

    /// <summary>Raised after admin-only settings were received from the server.</summary>
    public static event EventHandler<ConfigurationSynchronizationEventArgs> OnConfigurationSynchronized;
  }

  public class GUIManager
  {
    public static GUIManager Instance { get; } = new GUIManager();

    private static GameObject s_front;

    /// <summary>The game's bold font, for custom GUI text.</summary>
    public Font AveriaSerifBold { get; } = new Font();

    /// <summary>False: the stand-in always has a (never drawn) screen.</summary>
    public static bool IsHeadless()
    {
      return false;
    }

    /// <summary>A scene canvas that custom GUI is built under, created on first use.</summary>
    public static GameObject CustomGUIFront
    {
      get
      {
        if (s_front == null)
        {
          s_front = new GameObject("CustomGUIFront");
          s_front.AddComponent<RectTransform>();
          s_front.AddComponent<Canvas>();
        }
        return s_front;
      }
    }
  }
}

namespace Jotunn.Managers
{
  /// <summary>
  /// The pieces' categories by name: each new name gets a new enum value above the game's,
  /// labelled with that name in the piece tables.
  /// </summary>
  internal static class PieceCategories
  {
    private static readonly Dictionary<string, Piece.PieceCategory> s_custom = new Dictionary<string, Piece.PieceCategory>(StringComparer.Ordinal);
    private const int FirstCustom = 101;

    /// <summary>Sets the piece's category and makes sure the table has that category (with its label).</summary>
    internal static void Assign(PieceTable table, Piece piece, string categoryName)
    {
      Piece.PieceCategory category;
      if (!s_custom.TryGetValue(categoryName, out category))
      {
        category = (Piece.PieceCategory)(FirstCustom + s_custom.Count);
        s_custom[categoryName] = category;
      }
      piece.m_category = category;
      if (!table.m_categories.Contains(category))
      {
        table.m_categories.Add(category);
        table.m_categoryLabels.Add(categoryName);
      }
    }
  }
}
