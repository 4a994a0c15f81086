// Stand-in for the game's item classes (ItemDrop, Inventory, ObjectDB), written from this project's callers; not the real game.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{
  public class ItemData
  {
    public enum ItemType
    {
      None = 0,
      Material = 1,
      Consumable = 2,
      OneHandedWeapon = 3,
      Bow = 4,
      Shield = 5,
      Helmet = 6,
      Chest = 7,
      Ammo = 9,
      Customization = 10,
      Legs = 11,
      Hands = 12,
      Trophy = 13,
      TwoHandedWeapon = 14,
      Torso = 15,
      Misc = 16,
      Shoulder = 17,
      Utility = 18,
      Tool = 19,
      Attach_Atgeir = 20,
      Fish = 21,
      TwoHandedWeaponLeft = 22,
      AmmoNonEquipable = 23,
      Trinket = 24
    }

    public class SharedData
    {
      public string m_name = "";
      public ItemType m_itemType = ItemType.Material;
      public int m_maxStackSize = 1;
      public float m_weight = 1f;
    }

    public SharedData m_shared = new SharedData();
    public int m_stack = 1;
    public int m_worldLevel;
    public int m_gridX;
    public int m_gridY;
    public GameObject m_dropPrefab;

    // A copy of this item; the shared data stays shared.
    public ItemData Clone()
    {
      return (ItemData)MemberwiseClone();
    }
  }

  public ItemData m_itemData = new ItemData();
  public ZNetView m_nview;
  public float m_spawnTime;
  public const float c_autoPickupDelay = 0.5f;

  internal static readonly List<ItemDrop> s_instances = new List<ItemDrop>();

  public void Awake()
  {
    // Each instance gets its own item data (the shared data stays shared with the prefab).
    m_itemData = m_itemData != null ? m_itemData.Clone() : new ItemData();
    m_nview = GetComponent<ZNetView>();
    m_spawnTime = Time.time;
    if (m_itemData.m_dropPrefab == null || m_itemData.m_dropPrefab == gameObject) m_itemData.m_dropPrefab = GameContent.ResolvePrefab(Utils.GetPrefabName(gameObject));
    if (m_nview != null)
    {
      m_nview.EnsureZDO();
      Load();
    }
    s_instances.Add(this);
  }

  public void OnDestroy()
  {
    s_instances.Remove(this);
  }

  // Reads stack and world level from the ZDO when they were saved.
  public void Load()
  {
    if (m_nview == null || !m_nview.IsValid()) return;
    ZDO zdo = m_nview.GetZDO();
    m_itemData.m_stack = Mathf.Min(zdo.GetInt(ZDOVars.s_stack, m_itemData.m_stack), Math.Max(1, m_itemData.m_shared.m_maxStackSize));
    m_itemData.m_worldLevel = zdo.GetInt(ZDOVars.s_worldLevel, m_itemData.m_worldLevel);
  }

  public void Save()
  {
    if (m_nview == null || !m_nview.IsValid()) return;
    ZDO zdo = m_nview.GetZDO();
    zdo.Set(ZDOVars.s_stack, m_itemData.m_stack);
    zdo.Set(ZDOVars.s_worldLevel, m_itemData.m_worldLevel);
  }

  public void SetStack(int stack)
  {
    if (m_nview != null && m_nview.IsValid() && !m_nview.IsOwner()) return;
    m_itemData.m_stack = Mathf.Clamp(stack, 1, Math.Max(1, m_itemData.m_shared.m_maxStackSize));
    Save();
  }

  public void RequestOwn()
  {
    if (m_nview != null && m_nview.IsValid() && !m_nview.IsOwner()) m_nview.ClaimOwnership();
  }

  public bool CanPickup(bool autoPickupDelay = true)
  {
    if (m_nview == null || !m_nview.IsValid()) return true;
    if (autoPickupDelay && Time.time - m_spawnTime < c_autoPickupDelay) return false;
    return true;
  }

  public static void OnCreateNew(GameObject go, bool cheated = false)
  {
    ItemDrop drop = go != null ? go.GetComponent<ItemDrop>() : null;
    if (drop != null) OnCreateNew(drop);
  }

  // A freshly spawned item: world level of the world it was made in, saved to its ZDO.
  public static void OnCreateNew(ItemDrop item)
  {
    if (item == null) return;
    item.m_itemData.m_worldLevel = 0;
    item.Save();
  }

  public static ItemDrop DropItem(ItemData item, int amount, Vector3 position, Quaternion rotation)
  {
    if (item == null || item.m_dropPrefab == null) return null;
    GameObject go = UnityEngine.Object.Instantiate(item.m_dropPrefab, position, rotation);
    ItemDrop drop = go.GetComponent<ItemDrop>();
    if (drop == null) return null;
    drop.m_itemData = item.Clone();
    if (amount > 0) drop.m_itemData.m_stack = amount;
    drop.Save();
    return drop;
  }
}

// A grid of slots: stacks fill up first, then free slots (row by row).
public class Inventory
{
  public string m_name = "";
  public int m_width = 4;
  public int m_height = 4;
  public List<ItemDrop.ItemData> m_inventory = new List<ItemDrop.ItemData>();
  public Action m_onChanged;

  public Inventory(string name, int w, int h)
  {
    m_name = name;
    m_width = w;
    m_height = h;
  }

  public void Changed()
  {
    m_onChanged?.Invoke();
  }

  public ItemDrop.ItemData GetItemAt(int x, int y)
  {
    foreach (var item in m_inventory)
    {
      if (item.m_gridX == x && item.m_gridY == y) return item;
    }
    return null;
  }

  public List<ItemDrop.ItemData> GetAllItems() => m_inventory;

  public int NrOfItems() => m_inventory.Count;

  public int GetEmptySlots() => Math.Max(0, m_width * m_height - m_inventory.Count);

  public bool HaveEmptySlot() => GetEmptySlots() > 0;

  // Used slots in percent (0..100).
  public float SlotsUsedPercentage()
  {
    int total = m_width * m_height;
    return total <= 0 ? 0f : (float)m_inventory.Count / total * 100f;
  }

  private bool FindEmptySlot(out int x, out int y)
  {
    for (y = 0; y < m_height; y++)
    {
      for (x = 0; x < m_width; x++)
      {
        if (GetItemAt(x, y) == null) return true;
      }
    }
    x = y = -1;
    return false;
  }

  public int FindFreeStackSpace(string name, float worldLevel)
  {
    int free = 0;
    foreach (var item in m_inventory)
    {
      if (item.m_shared.m_name == name && item.m_stack < item.m_shared.m_maxStackSize) free += item.m_shared.m_maxStackSize - item.m_stack;
    }
    return free;
  }

  public bool CanAddItem(ItemDrop.ItemData item, int stack = -1)
  {
    if (item == null) return false;
    if (stack <= 0) stack = item.m_stack;
    int space = GetEmptySlots() * Math.Max(1, item.m_shared.m_maxStackSize) + FindFreeStackSpace(item.m_shared.m_name, item.m_worldLevel);
    return space >= stack;
  }

  // Adds the whole stack if it fits (existing stacks first, then free slots); if only part fits, that
  // part is added and false returned.
  public bool AddItem(ItemDrop.ItemData item)
  {
    if (item == null || item.m_stack <= 0) return false;
    int max = Math.Max(1, item.m_shared.m_maxStackSize);
    int left = item.m_stack;
    bool changed = false;
    if (max > 1)
    {
      foreach (var other in m_inventory)
      {
        if (left <= 0) break;
        if (other == item || other.m_shared.m_name != item.m_shared.m_name || other.m_stack >= max) continue;
        int move = Math.Min(left, max - other.m_stack);
        other.m_stack += move;
        left -= move;
        changed = true;
      }
    }
    bool first = true;
    while (left > 0 && FindEmptySlot(out int x, out int y))
    {
      // The item itself takes the first free slot (as the game does); further slots get copies.
      var placed = first && !m_inventory.Contains(item) ? item : item.Clone();
      first = false;
      placed.m_stack = Math.Min(left, max);
      placed.m_gridX = x;
      placed.m_gridY = y;
      m_inventory.Add(placed);
      left -= placed.m_stack;
      changed = true;
    }
    if (changed) Changed();
    return left <= 0;
  }

  // Puts an item at a given slot (used by loading and tests).
  public bool AddItem(ItemDrop.ItemData item, int x, int y)
  {
    if (item == null || x < 0 || y < 0 || x >= m_width || y >= m_height || GetItemAt(x, y) != null) return false;
    item.m_gridX = x;
    item.m_gridY = y;
    m_inventory.Add(item);
    Changed();
    return true;
  }

  // The inventory screen's drag and drop: an amount of an item from another inventory (or this one) into
  // slot (x, y), onto an empty slot or a stack of the same item with room; otherwise nothing moves.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool MoveItemToThis(Inventory fromInventory, ItemDrop.ItemData item, int amount, int x, int y)
  {
    if (item == null || fromInventory == null || !fromInventory.m_inventory.Contains(item) || x < 0 || y < 0 || x >= m_width || y >= m_height) return false;
    amount = Math.Min(amount, item.m_stack);
    var target = GetItemAt(x, y);
    if (target == item || amount <= 0) return false;
    if (target == null)
    {
      var moved = item.Clone();
      moved.m_stack = amount;
      AddItem(moved, x, y);
    }
    else if (target.m_shared.m_name == item.m_shared.m_name && target.m_stack + amount <= target.m_shared.m_maxStackSize)
    {
      target.m_stack += amount;
      Changed();
    }
    else return false;
    fromInventory.RemoveItem(item, amount);
    return true;
  }

  // The inventory screen's quick move: the whole stack of an item from another inventory, onto stacks of
  // the same item with room, then into free slots; what moved leaves fromInventory.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void MoveItemToThis(Inventory fromInventory, ItemDrop.ItemData item)
  {
    if (item == null || fromInventory == null || fromInventory == this || !fromInventory.m_inventory.Contains(item)) return;
    int before = CountItems(item.m_shared.m_name);
    AddItem(item.Clone());
    fromInventory.RemoveItem(item, CountItems(item.m_shared.m_name) - before);
  }

  // Adds an amount of a prefab's item (the prefab needs an ItemDrop).
  public bool AddItem(GameObject prefab, int amount)
  {
    var data = amount > 0 ? NewItem(prefab, amount) : null;
    return data != null && AddItem(data);
  }

  // A new stack of a prefab's item (null if the prefab has no ItemDrop).
  private static ItemDrop.ItemData NewItem(GameObject prefab, int stack)
  {
    ItemDrop drop = prefab != null ? prefab.GetComponent<ItemDrop>() : null;
    if (drop == null) return null;
    var data = drop.m_itemData.Clone();
    data.m_dropPrefab = prefab;
    data.m_stack = stack;
    return data;
  }

  public int CountItems(string name, int quality = -1, bool matchWorldLevel = true)
  {
    int count = 0;
    foreach (var item in m_inventory)
    {
      if (name == null || item.m_shared.m_name == name) count += item.m_stack;
    }
    return count;
  }

  public void RemoveItem(string name, int amount, int itemQuality = -1, bool worldLevelBased = true)
  {
    bool changed = false;
    for (int i = m_inventory.Count - 1; i >= 0 && amount > 0; i--)
    {
      var item = m_inventory[i];
      if (item.m_shared.m_name != name) continue;
      int take = Math.Min(item.m_stack, amount);
      item.m_stack -= take;
      amount -= take;
      if (item.m_stack <= 0) m_inventory.RemoveAt(i);
      changed = true;
    }
    if (changed) Changed();
  }

  public bool RemoveItem(ItemDrop.ItemData item)
  {
    if (!m_inventory.Remove(item)) return false;
    Changed();
    return true;
  }

  public bool RemoveItem(ItemDrop.ItemData item, int amount)
  {
    if (item == null || !m_inventory.Contains(item)) return false;
    item.m_stack -= Math.Min(amount, item.m_stack);
    if (item.m_stack <= 0) m_inventory.Remove(item);
    Changed();
    return true;
  }

  public void RemoveAll()
  {
    m_inventory.Clear();
    Changed();
  }

  // Stored as: count, then per item: prefab name, stack, world level, x, y.
  public void Save(ZPackage pkg)
  {
    pkg.Write(m_inventory.Count);
    foreach (var item in m_inventory)
    {
      pkg.Write(item.m_dropPrefab != null ? item.m_dropPrefab.name : "");
      pkg.Write(item.m_stack);
      pkg.Write(item.m_worldLevel);
      pkg.Write(item.m_gridX);
      pkg.Write(item.m_gridY);
    }
  }

  public void Load(ZPackage pkg)
  {
    m_inventory.Clear();
    int count = pkg.ReadInt();
    for (int i = 0; i < count; i++)
    {
      string prefabName = pkg.ReadString();
      int stack = pkg.ReadInt();
      int worldLevel = pkg.ReadInt();
      int x = pkg.ReadInt();
      int y = pkg.ReadInt();
      var data = NewItem(GameContent.ResolvePrefab(prefabName), stack);
      if (data == null) continue;
      data.m_worldLevel = worldLevel;
      data.m_gridX = x;
      data.m_gridY = y;
      m_inventory.Add(data);
    }
    Changed();
  }
}

public class ObjectDB : MonoBehaviour
{
  public static ObjectDB instance;

  public List<GameObject> m_items = new List<GameObject>();
  public List<Recipe> m_recipes = new List<Recipe>();
  public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();

  private Dictionary<int, GameObject> m_itemByHash = new Dictionary<int, GameObject>();

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Awake()
  {
    instance = this;
    var known = new HashSet<GameObject>(m_items);
    foreach (var prefab in GameContent.Prefabs)
    {
      if (prefab.GetComponent<ItemDrop>() != null && known.Add(prefab)) m_items.Add(prefab);
    }
    foreach (var se in GameContent.StatusEffects)
    {
      if (!m_StatusEffects.Contains(se)) m_StatusEffects.Add(se);
    }
    UpdateRegisters();
  }

  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }

  // Rebuilds the name-hash lookup; item prefabs get themselves as drop prefab.
  public void UpdateRegisters()
  {
    m_itemByHash = new Dictionary<int, GameObject>();
    foreach (var item in m_items)
    {
      if (item == null) continue;
      m_itemByHash[item.name.GetStableHashCode()] = item;
      var drop = item.GetComponent<ItemDrop>();
      if (drop != null && drop.m_itemData != null && drop.m_itemData.m_dropPrefab == null) drop.m_itemData.m_dropPrefab = item;
    }
  }

  public GameObject GetItemPrefab(string name) => ZNetScene.FindPrefab(name, m_itemByHash, m_items);

  public StatusEffect GetStatusEffect(int nameHash)
  {
    foreach (var se in m_StatusEffects)
    {
      if (se != null && se.NameHash() == nameHash) return se;
    }
    return null;
  }
}
