// Stand-in for the game's Container and InventoryGui, written from this project's callers; not the real game.
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Container : MonoBehaviour
{
  public enum PrivacySetting
  {
    Private,
    Group,
    Public
  }

  public string m_name = "Container";
  public int m_width = 3;
  public int m_height = 2;
  public PrivacySetting m_privacy = PrivacySetting.Public;
  public EffectList m_openEffects = new EffectList();
  public EffectList m_closeEffects = new EffectList();
  public ZNetView m_nview;
  public Piece m_piece;
  public Inventory m_inventory;
  public bool m_inUse;
  private bool m_loading;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Awake()
  {
    m_nview = GetComponent<ZNetView>();
    if (m_nview == null) m_nview = GetComponentInParent<ZNetView>();
    m_piece = GetComponent<Piece>();
    m_inventory = new Inventory(m_name, m_width, m_height);
    m_inventory.m_onChanged += OnContainerChanged;
    if (m_nview != null && m_nview.IsValid()) Load();
    var wnt = GetComponent<WearNTear>();
    if (wnt != null) wnt.m_onDestroyed += OnDestroyed;
  }

  // Destroyed in play (not unloaded): the contents fall out.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnDestroyed()
  {
    if (m_inventory == null || (m_nview != null && m_nview.IsValid() && !m_nview.IsOwner())) return;
    foreach (var item in m_inventory.GetAllItems().ToArray())
    {
      ItemDrop.DropItem(item, item.m_stack, transform.position + Vector3.up * 0.5f, Quaternion.identity);
    }
    m_inventory.RemoveAll();
  }

  private void OnContainerChanged()
  {
    if (!m_loading && m_nview != null && m_nview.IsValid() && m_nview.IsOwner()) Save();
  }

  public Inventory GetInventory() => m_inventory;

  public bool IsOwner() => m_nview != null && m_nview.IsValid() && m_nview.IsOwner();

  // Open by this client.
  public bool IsInUse() => m_inUse;

  public void SetInUse(bool inUse)
  {
    if (m_inUse == inUse) return;
    m_inUse = inUse;
    if (m_nview != null && m_nview.IsValid() && m_nview.IsOwner()) m_nview.GetZDO().Set(ZDOVars.s_inUse, inUse ? 1 : 0);
    if (inUse) m_openEffects?.Create(transform.position, transform.rotation);
    else m_closeEffects?.Create(transform.position, transform.rotation);
  }

  // The inventory, written into the ZDO (base64 of a ZPackage).
  public void Save()
  {
    if (m_nview == null || !m_nview.IsValid() || m_inventory == null) return;
    var pkg = new ZPackage();
    m_inventory.Save(pkg);
    m_nview.GetZDO().Set(ZDOVars.s_items, Convert.ToBase64String(pkg.GetArray()));
  }

  public void Load()
  {
    string data = m_nview.GetZDO().GetString(ZDOVars.s_items, "");
    if (string.IsNullOrEmpty(data)) return;
    m_loading = true;
    try
    {
      m_inventory.Load(new ZPackage(Convert.FromBase64String(data)));
    }
    finally
    {
      m_loading = false;
    }
  }

  // Public containers open for everyone; the others (private, group) only for their creator.
  public bool CheckAccess(long playerID)
  {
    return m_privacy == PrivacySetting.Public || m_piece == null || m_piece.GetCreator() == playerID;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public string GetHoverText()
  {
    // This stub always gives the same hover text apart from the name, while the game's text also
    // changes with access and marks an empty container.
    return Localization.instance.Localize(m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_container_open");
  }

  // Opens the container in the inventory screen, unless someone else has it open or access is denied.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool Interact(Humanoid character, bool hold, bool alt)
  {
    if (hold) return false;
    if (m_nview == null || !m_nview.IsValid()) return false;
    long playerID = character is Player player ? player.GetPlayerID() : 0L;
    if (!CheckAccess(playerID))
    {
      character?.Message(MessageHud.MessageType.Center, "$msg_cantopen");
      return true;
    }
    if (!m_inUse && m_nview.GetZDO().GetInt(ZDOVars.s_inUse, 0) == 1)
    {
      character?.Message(MessageHud.MessageType.Center, "$msg_inuse");
      return true;
    }
    // This stub claims ownership and opens the inventory screen locally, where the game instead
    // sends an open request through the network view and opens the container when the owner
    // answers.
    m_nview.ClaimOwnership();
    var gui = InventoryGui.GetOrCreate();
    if (gui.m_currentContainer == this) gui.Hide();
    else gui.Show(this);
    return true;
  }
}

public class InventoryGui : MonoBehaviour
{
  public static InventoryGui instance;

  public Animator m_animator;
  public Container m_currentContainer;

  public void Awake()
  {
    instance = this;
    if (m_animator == null) m_animator = GetComponent<Animator>();
    if (m_animator == null) m_animator = gameObject.AddComponent<Animator>();
  }

  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }

  internal static InventoryGui GetOrCreate()
  {
    if (instance == null) new GameObject("InventoryGui").AddComponent<InventoryGui>();
    return instance;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Show(Container container, int activeGroup = 1)
  {
    if (m_currentContainer != null && m_currentContainer != container) m_currentContainer.SetInUse(false);
    m_currentContainer = container;
    if (container != null) container.SetInUse(true);
    m_animator.SetBool("visible", true);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void Hide()
  {
    if (m_currentContainer != null)
    {
      m_currentContainer.SetInUse(false);
      m_currentContainer.Save();
    }
    m_currentContainer = null;
    m_animator.SetBool("visible", false);
  }
}
