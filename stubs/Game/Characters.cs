// Stand-in for the game's character classes (Character, Humanoid, Player, Skills, SEMan, BaseAI, MonsterAI, ZSyncAnimation, Tameable), written from this project's callers; not the real game.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Character : MonoBehaviour
{
  public static readonly List<Character> s_characters = new List<Character>();

  public ZNetView m_nview;
  public SEMan m_seman;
  public bool m_dead;
  public Action m_onDeath;
  public string m_lastMessage;

  public virtual void Awake()
  {
    m_nview = GetComponent<ZNetView>();
    if (m_nview != null) m_nview.EnsureZDO();
    m_seman = new SEMan(m_nview);
    if (!s_characters.Contains(this)) s_characters.Add(this);
  }

  public virtual void FixedUpdate()
  {
    m_seman?.Update(Time.fixedDeltaTime);
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public virtual void OnDestroy()
  {
    s_characters.Remove(this);
  }

  public SEMan GetSEMan() => m_seman;

  public virtual bool IsPlayer() => false;

  public bool IsOwner() => m_nview != null && m_nview.IsValid() && m_nview.IsOwner();

  // Messages reach the HUD only for the local player, as in the game.
  public virtual void Message(MessageHud.MessageType type, string msg, int amount = 0)
  {
    m_lastMessage = msg;
    if (this == Player.m_localPlayer) MessageHud.Record(type, msg, amount);
  }

  public virtual Skills GetSkills() => null;

  public virtual void RaiseSkill(Skills.SkillType skill, float value = 1f)
  {
  }

  // Dies: the death callbacks run, then the object is removed.
  public void OnDeath()
  {
    if (m_dead) return;
    m_dead = true;
    m_onDeath?.Invoke();
    ZNetScene.instance.Destroy(gameObject);
  }
}

public class Humanoid : Character
{
  public Inventory m_inventory;
  public EffectList m_consumeItemEffects = new EffectList();
  public int m_inventoryWidth = 8;
  public int m_inventoryHeight = 4;

  public override void Awake()
  {
    base.Awake();
    m_inventory = new Inventory("Inventory", m_inventoryWidth, m_inventoryHeight);
  }

  public Inventory GetInventory() => m_inventory;
}

public class Player : Humanoid
{
  public static Player m_localPlayer;
  public static readonly List<Player> s_players = new List<Player>();
  private static long s_nextPlayerID = 12345678;

  public string m_playerName = "Player";
  public long m_playerID;
  public Skills m_skills;
  public float m_maxCarryWeight = 300f;

  // Building.
  public GameObject m_placementGhost;
  public Piece m_buildPiece;
  public bool m_noPlacementCost;

  // Teleporting.
  public bool m_teleporting;
  public float m_teleportTimer;
  public Vector3 m_teleportTargetPos;
  public float m_teleportTime = 2f;

  // Attaching (chairs, beds, showers...).
  public bool m_attached;
  public Transform m_attachPoint;
  public string m_attachAnimation = "";
  public Vector3 m_detachOffset;

  // What the player looks at; tests set it directly.
  public GameObject m_hovering;

  public override void Awake()
  {
    base.Awake();
    if (m_playerID == 0) m_playerID = s_nextPlayerID++;
    m_skills = GetComponent<Skills>();
    if (m_skills == null) m_skills = gameObject.AddComponent<Skills>();
    if (!s_players.Contains(this)) s_players.Add(this);
  }

  public override void OnDestroy()
  {
    s_players.Remove(this);
    if (m_localPlayer == this) m_localPlayer = null;
    base.OnDestroy();
  }

  public override void FixedUpdate()
  {
    base.FixedUpdate();
    if (this != m_localPlayer) return;
    float dt = Time.fixedDeltaTime;
    UpdateTeleport(dt);
    UpdateEnvStatusEffects(dt);
  }

  public override bool IsPlayer() => true;

  public string GetPlayerName() => m_playerName;

  public long GetPlayerID() => m_playerID;

  public override Skills GetSkills() => m_skills;

  public override void RaiseSkill(Skills.SkillType skill, float value = 1f)
  {
    if (m_skills != null) m_skills.RaiseSkill(skill, value);
  }

  public static Player GetClosestPlayer(Vector3 point, float maxRange)
  {
    Player best = null;
    float bestDistance = float.MaxValue;
    foreach (var player in s_players)
    {
      if (player == null) continue;
      float d = Vector3.Distance(player.transform.position, point);
      if (d < bestDistance && d < maxRange)
      {
        best = player;
        bestDistance = d;
      }
    }
    return best;
  }

  public float GetTotalWeight()
  {
    float weight = 0f;
    if (m_inventory == null) return 0f;
    foreach (var item in m_inventory.GetAllItems()) weight += item.m_shared.m_weight * item.m_stack;
    return weight;
  }

  /// <summary>
  /// The game lets status effects raise the carry limit; here the limit is always the fixed
  /// m_maxCarryWeight.
  /// </summary>
  public bool IsEncumbered() => GetTotalWeight() > m_maxCarryWeight;

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnSpawned(bool spawnValkyrie)
  {
    if (m_localPlayer == null) m_localPlayer = this;
  }

  public void AttachStart(Transform attachPoint, GameObject colliderRoot, bool hideWeapons, bool isBed, bool onShip, string attachAnimation, Vector3 detachOffset, Transform cameraPos = null)
  {
    // colliderRoot, hideWeapons, isBed, onShip and cameraPos are ignored here, though the game
    // uses them, for example to hide weapons, to mark riding a ship and to place the camera.
    m_attached = true;
    m_attachPoint = attachPoint;
    m_attachAnimation = attachAnimation;
    m_detachOffset = detachOffset;
    if (attachPoint != null) transform.position = attachPoint.position;
  }

  public void AttachStop()
  {
    if (!m_attached) return;
    if (m_attachPoint != null) transform.position = m_attachPoint.position + m_detachOffset;
    m_attached = false;
    m_attachPoint = null;
    m_attachAnimation = "";
  }

  public bool IsAttached() => m_attached;

  public GameObject GetHoverObject() => m_hovering;

  public void SetHoverObject(GameObject hover) => m_hovering = hover;

  public void ShowPickupMessage(ItemDrop.ItemData item, int amount)
  {
    Message(MessageHud.MessageType.TopLeft, "$msg_added " + item.m_shared.m_name, amount);
  }

  // Number keys 1-8 use the item in that slot of the inventory's first row: a consumable is eaten (one of
  // the stack); other items are left as they are.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UseHotbarItem(int index)
  {
    var item = m_inventory?.GetItemAt(index - 1, 0);
    // In the game a hotbar key also equips weapons, tools and armour, and eating goes through its
    // food checks; this stub does neither.
    if (item == null || item.m_shared.m_itemType != ItemDrop.ItemData.ItemType.Consumable) return;
    m_inventory.RemoveItem(item, 1);
    m_consumeItemEffects.Create(transform.position, Quaternion.identity);
  }

  // Building -----------------------------------------------------------------------------------

  public void SetSelectedPiece(Piece piece)
  {
    m_buildPiece = piece;
    SetupPlacementGhost();
  }

  // (Re)creates the placement ghost for the selected piece: an inert copy (no ZDO).
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void SetupPlacementGhost()
  {
    if (m_placementGhost != null)
    {
      Destroy(m_placementGhost);
      m_placementGhost = null;
    }
    if (m_buildPiece == null) return;
    ZNetView.m_forceDisableInit = true;
    try
    {
      // The game also removes physics components such as rigidbodies and joints from the ghost;
      // this copy keeps every component of the piece.
      m_placementGhost = Instantiate(m_buildPiece.gameObject);
    }
    finally
    {
      ZNetView.m_forceDisableInit = false;
    }
    m_placementGhost.name = m_buildPiece.gameObject.name;
  }

  public bool HaveRequirements(Piece piece)
  {
    if (piece == null) return false;
    if (m_noPlacementCost) return true;
    if (piece.m_craftingStation != null && CraftingStation.HaveBuildStationInRange(piece.m_craftingStation.m_name, transform.position) == null) return false;
    foreach (var req in piece.m_resources)
    {
      if (req?.m_resItem == null) continue;
      if (m_inventory.CountItems(req.m_resItem.m_itemData.m_shared.m_name) < req.m_amount) return false;
    }
    return true;
  }

  // Places a piece like the build tool does: requirements paid, creator set, place effect made.
  public GameObject PlacePiece(Piece piece, Vector3 position, Quaternion rotation)
  {
    if (piece == null || !HaveRequirements(piece)) return null;
    if (!m_noPlacementCost)
    {
      foreach (var req in piece.m_resources)
      {
        if (req?.m_resItem == null) continue;
        m_inventory.RemoveItem(req.m_resItem.m_itemData.m_shared.m_name, req.m_amount);
      }
    }
    GameObject go = Instantiate(piece.gameObject, position, rotation);
    var placed = go.GetComponent<Piece>();
    if (placed != null)
    {
      placed.SetCreator(GetPlayerID());
      placed.m_placeEffect?.Create(position, rotation, go.transform);
    }
    return go;
  }

  // Teleporting -------------------------------------------------------------------------------

  public void TeleportTo(Vector3 pos, Quaternion rot, bool distantTeleport)
  {
    // rot and distantTeleport are ignored and a teleport in progress is simply restarted; the game
    // also turns the player to rot and returns whether the teleport started.
    m_teleporting = true;
    m_teleportTimer = 0f;
    m_teleportTargetPos = pos;
  }

  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateTeleport(float dt)
  {
    if (!m_teleporting) return;
    m_teleportTimer += dt;
    if (m_teleportTimer >= m_teleportTime)
    {
      transform.position = m_teleportTargetPos;
      m_teleporting = false;
      m_teleportTimer = 0f;
    }
  }

  // Effects from the surroundings, each physics frame; the stand-in has none of its own.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void UpdateEnvStatusEffects(float dt)
  {
  }
}

public class Skills : MonoBehaviour
{
  /// <summary>
  /// The game also has skills numbered 9, 10 and 14 (two magic schools and crossbows), which this
  /// enum leaves out.
  /// </summary>
  public enum SkillType
  {
    None = 0,
    Swords = 1,
    Knives = 2,
    Clubs = 3,
    Polearms = 4,
    Spears = 5,
    Blocking = 6,
    Axes = 7,
    Bows = 8,
    Unarmed = 11,
    Pickaxes = 12,
    WoodCutting = 13,
    Jump = 100,
    Sneak = 101,
    Run = 102,
    Swim = 103,
    Fishing = 104,
    Cooking = 105,
    Farming = 106,
    Crafting = 107,
    Ride = 110,
    All = 999
  }

  public class SkillDef
  {
    public SkillType m_skill = SkillType.Swords;
  }

  // The skills known to every player: what a test or mod registers.
  private static readonly Dictionary<SkillType, SkillDef> s_registered = new Dictionary<SkillType, SkillDef>();

  public static void RegisterSkill(SkillDef def)
  {
    if (def != null) s_registered[def.m_skill] = def;
  }

  public static void UnregisterSkill(SkillType type) => s_registered.Remove(type);

  // Experience per skill this player has gained.
  public Dictionary<SkillType, float> m_skillData = new Dictionary<SkillType, float>();

  public SkillDef GetSkillDef(SkillType type) => s_registered.TryGetValue(type, out var registered) ? registered : null;

  // Experience accumulates, for a known skill (or one already gained).
  public void RaiseSkill(SkillType type, float factor = 1f)
  {
    if (!m_skillData.TryGetValue(type, out float accumulator) && GetSkillDef(type) == null) return;
    // The game multiplies the factor by the skill's increase step and turns the accumulator into
    // levels; here the factor is only added to a running total, with no levels.
    m_skillData[type] = accumulator + factor;
  }

  public float GetSkillAccumulator(SkillType type) => m_skillData.TryGetValue(type, out var accumulator) ? accumulator : 0f;
}

public class SEMan
{
  public ZNetView m_nview;
  public List<StatusEffect> m_statusEffects = new List<StatusEffect>();

  public SEMan(ZNetView nview)
  {
    m_nview = nview;
  }

  // The effect this character already has, else the object database's (the overload below handles both).
  public StatusEffect AddStatusEffect(int nameHash, bool resetTime = false)
  {
    if (nameHash == 0) return null;
    var se = GetStatusEffect(nameHash);
    if (se == null && ObjectDB.instance != null) se = ObjectDB.instance.GetStatusEffect(nameHash);
    return AddStatusEffect(se, resetTime);
  }

  // An effect the character has already gets its time reset (when asked); otherwise a copy starts at time 0.
  public StatusEffect AddStatusEffect(StatusEffect statusEffect, bool resetTime = false)
  {
    if (statusEffect == null) return null;
    var existing = GetStatusEffect(statusEffect.NameHash());
    if (existing != null)
    {
      if (resetTime) existing.ResetTime();
      return existing;
    }
    var clone = statusEffect.Clone();
    clone.ResetTime();
    m_statusEffects.Add(clone);
    return clone;
  }

  public bool HaveStatusEffect(int nameHash) => GetStatusEffect(nameHash) != null;

  public StatusEffect GetStatusEffect(int nameHash)
  {
    foreach (var se in m_statusEffects)
    {
      if (se != null && se.NameHash() == nameHash) return se;
    }
    return null;
  }

  public bool RemoveStatusEffect(int nameHash, bool quiet = false)
  {
    var se = GetStatusEffect(nameHash);
    return se != null && m_statusEffects.Remove(se);
  }

  // Time passes for every effect; finished ones are removed.
  public void Update(float dt)
  {
    for (int i = m_statusEffects.Count - 1; i >= 0; i--)
    {
      var se = m_statusEffects[i];
      se.UpdateStatusEffect(dt);
      if (se.IsDone()) m_statusEffects.RemoveAt(i);
    }
  }
}

public class ZSyncAnimation : MonoBehaviour
{
  public readonly List<string> m_triggers = new List<string>();

  public void SetTrigger(string name)
  {
    m_triggers.Add(name);
  }
}

public class BaseAI : MonoBehaviour
{
  public ZSyncAnimation m_animator;
  public ZNetView m_nview;
  public Tameable m_tamable;

  public virtual void Awake()
  {
    m_animator = GetComponent<ZSyncAnimation>();
    if (m_animator == null) m_animator = gameObject.AddComponent<ZSyncAnimation>();
    m_nview = GetComponent<ZNetView>();
    m_tamable = GetComponent<Tameable>();
  }
}

public class MonsterAI : BaseAI
{
  public List<ItemDrop> m_consumeItems = new List<ItemDrop>();
  public float m_consumeSearchRange = 5f;
  public float m_consumeSearchInterval = 10f;
  public Action<ItemDrop> m_onConsumedItem;
  private float m_consumeSearchTimer;

  // A hungry tamed animal eats matching food lying on the ground nearby.
  public void Update()
  {
    m_consumeSearchTimer += Time.deltaTime;
    if (m_consumeSearchTimer < m_consumeSearchInterval) return;
    m_consumeSearchTimer = 0f;
    if (m_tamable == null || m_nview == null || !m_nview.IsValid() || !m_nview.IsOwner()) return;
    if (!m_tamable.IsHungry()) return;
    foreach (var drop in ItemDrop.s_instances.ToArray())
    {
      if (drop == null || !m_consumeItems.Exists(c => c != null && c.m_itemData.m_shared.m_name == drop.m_itemData.m_shared.m_name)) continue;
      // The game's animal picks the closest matching drop and walks to it before eating; here the
      // first matching drop within range, in list order, is eaten where it lies.
      if (Vector3.Distance(drop.transform.position, transform.position) > m_consumeSearchRange) continue;
      if (drop.m_itemData.m_stack > 1)
      {
        drop.m_itemData.m_stack--;
        drop.Save();
      }
      else ZNetScene.instance.Destroy(drop.gameObject);
      m_animator?.SetTrigger("consume");
      m_onConsumedItem?.Invoke(drop);
      return;
    }
  }
}

public class Tameable : MonoBehaviour
{
  public ZNetView m_nview;
  public MonsterAI m_monsterAI;
  public Character m_character;
  public float m_fedDuration = 30f;
  public EffectList m_sootheEffect = new EffectList();

  public void Awake()
  {
    m_nview = GetComponent<ZNetView>();
    if (m_nview != null) m_nview.EnsureZDO();
    m_character = GetComponent<Character>();
    m_monsterAI = GetComponent<MonsterAI>();
    if (m_character != null) m_character.m_onDeath += OnDeath;
    if (m_monsterAI != null) m_monsterAI.m_onConsumedItem += OnConsumedItem;
  }

  // Hungry when the last feeding (ticks in the ZDO) is longer ago than m_fedDuration seconds.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public bool IsHungry()
  {
    if (m_nview == null || !m_nview.IsValid() || ZNet.instance == null) return false;
    var fed = new DateTime(m_nview.GetZDO().GetLong(ZDOVars.s_tamedTime, 0L));
    return (ZNet.instance.GetTime() - fed).TotalSeconds > m_fedDuration;
  }

  public void ResetFeedingTimer()
  {
    if (m_nview == null || !m_nview.IsValid() || ZNet.instance == null) return;
    m_nview.GetZDO().Set(ZDOVars.s_tamedTime, ZNet.instance.GetTime().Ticks);
  }

  public void OnConsumedItem(ItemDrop item)
  {
    if (IsHungry()) m_sootheEffect.Create(transform.position, transform.rotation);
    ResetFeedingTimer();
  }

  // The tamed creature died; the stand-in does nothing more.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void OnDeath()
  {
  }
}
