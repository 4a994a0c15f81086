/*
 * Runs a spit roast that turns a fixed batch of raw meat into cooked meat over a configured time,
 * provided a fire burns at its check point. Interact and UseItem run on the using client: they
 * check access, take the meat and send RPCs. The network view's owner validates these, writes
 * status, progress and last-tick time into the ZDO, and sends items back through a give RPC. Once
 * a second the owner adds elapsed network time while fire is present, then marks the roast ready,
 * plays the done effect and puts out the nearby fireplace. Every client polls the ZDO to show the
 * pig and spin it smoothly.
 */
using System;
using UnityEngine;

namespace CoreWoodExtras;

internal class HogRoast : MonoBehaviour, Hoverable, Interactable
{
    private enum Status
    {
        /// <summary>
        /// Stored in the ZDO as its integer value; Empty is 0, which is what GetInt returns for a
        /// roast that never stored a status.
        /// </summary>
        Empty,
        Cooking,
        Ready
    }

    // ---- RPC names and effect indices ----

    private const string RpcAdd = "RPC_MM_HogRoast_Add";
    private const string RpcCollect = "RPC_MM_HogRoast_Collect";
    private const string RpcGive = "RPC_MM_HogRoast_Give";
    private const string RpcEffect = "RPC_MM_HogRoast_Effect";

    /// <summary>
    /// Index sent through RpcEffect; RPC_Effect plays the done effects for EffectDone and the add
    /// effects for any other value.
    /// </summary>
    private const int EffectAdd = 0;
    private const int EffectDone = 1;

    // ---- Item and config values ----

    private const string FallbackName = "$piece_mm_corewood_hog_roast";
    private const string RawItem = "RawMeat";
    private const string CookedItem = "CookedMeat";

    /// <summary>
    /// Batch size for both raw and cooked meat; RPC_Add and RPC_Give ignore any other amount.
    /// </summary>
    private const int Amount = 5;

    // ---- ZDO value keys ----

    private static readonly int s_status = "mm_hogroast_status".GetStableHashCode();
    private static readonly int s_progress = "mm_hogroast_progress".GetStableHashCode();
    private static readonly int s_lastTime = "mm_hogroast_time".GetStableHashCode();
    /// <summary>
    /// Set when this roast turned a fireplace off itself, so OnDestroyed knows to relight it.
    /// </summary>
    private static readonly int s_putOut = "mm_hogroast_putout".GetStableHashCode();

    // ---- Effects ----

    public EffectList m_addEffects = new();
    public EffectList m_doneEffects = new();

    // ---- Visual ----

    public float m_hoverOffset;

    public float m_spinSpeed = 30f;

    /// <summary>
    /// Buffer shared by every roast for fire searches; at most 32 colliders are examined per
    /// search.
    /// </summary>
    private static readonly Collider[] s_fireColliders = new Collider[32];

    private ZNetView m_nview = null!;

    private Piece m_piece = null!;

    private Transform m_pig = null!;

    private Transform m_handle = null!;

    private bool m_spinning;

    private Quaternion m_pigStartRotation;

    private Quaternion m_handleStartRotation;

    /// <summary>
    /// Locally advanced seconds used only for the spin angle; Update keeps it within 1.5 seconds of
    /// the synced progress.
    /// </summary>
    private float m_shownProgress;


    private Transform? m_fireCheckPoint;
    private const float FireSearchRadius = 0.5f;
    /// <summary>
    /// Values of the fireplace's state key; FireOn is also the default when the key is absent.
    /// </summary>
    private const int FireOn = 1;
    private const int FireOff = 2;


    private bool IsValid => m_nview != null && m_nview.IsValid();

    private string DisplayName => m_piece ? m_piece.m_name : FallbackName;

    private void Awake()
    {
        m_nview = GetComponent<ZNetView>();
        m_piece = GetComponent<Piece>();

        m_pig = Utils.FindChild(transform, "Enabled", Utils.IterativeSearchType.DepthFirst);
        m_handle = Utils.FindChild(transform, "Rotate", Utils.IterativeSearchType.DepthFirst);

        // remember the default rotation, so it stays relative to it
        m_pigStartRotation = m_pig != null ? m_pig.localRotation : Quaternion.identity;
        m_handleStartRotation = m_handle != null ? m_handle.localRotation : Quaternion.identity;

        m_fireCheckPoint = Utils.FindChild(transform, "FireCheckPoint", Utils.IterativeSearchType.DepthFirst);

        if (m_pig == null)
            Jotunn.Logger.LogWarning(
                $"[CoreWoodExtras] HogRoast on '{gameObject.name}' is missing its 'Enabled' child, the bore will not be shown.");

        // Without a valid view no RPCs are registered and neither polling loop starts.
        if (!IsValid) return;

        m_nview.Register<int>(RpcAdd, RPC_Add);
        m_nview.Register(RpcCollect, RPC_Collect);
        m_nview.Register<string, int>(RpcGive, RPC_Give);
        m_nview.Register<int>(RpcEffect, RPC_Effect);

        var wnt = GetComponent<WearNTear>();
        if (wnt != null) wnt.m_onDestroyed += OnDestroyed;

        SyncVisuals();
        InvokeRepeating(nameof(SyncVisuals), 0.5f, 0.5f);
        // Visuals are polled every half second; cooking advances once a second, only on the owner.
        InvokeRepeating(nameof(UpdateCooking), 1f, 1f);
    }


    private Status GetStatus()
    {
        return (Status)m_nview.GetZDO().GetInt(s_status);
    }

    private void SetStatus(Status status)
    {
        m_nview.GetZDO().Set(s_status, (int)status);
    }

    private float GetProgress()
    {
        return m_nview.GetZDO().GetFloat(s_progress);
    }

    private bool HasFire()
    {
        var point = m_fireCheckPoint != null ? m_fireCheckPoint.position : transform.position;
        // Tests for a burning effect area, which is separate from FindFire's search for a
        // Fireplace component.
        return EffectArea.IsPointInsideArea(point, EffectArea.Type.Burning, 0.25f) != null;
    }

    private Fireplace? FindFire()
    {
        var point = m_fireCheckPoint != null ? m_fireCheckPoint.position : transform.position;

        // Searches every layer, including triggers, within 0.5 units; the Fireplace nearest the
        // point with a valid network view wins.
        var count = Physics.OverlapSphereNonAlloc(point, FireSearchRadius, s_fireColliders, -1,
            QueryTriggerInteraction.Collide);

        Fireplace? best = null;
        var bestDistance = float.MaxValue;

        for (var i = 0; i < count; i++)
        {
            var fire = s_fireColliders[i].GetComponentInParent<Fireplace>();
            if (fire == null || fire.m_nview == null || !fire.m_nview.IsValid()) continue;

            var distance = Vector3.Distance(point, fire.transform.position);
            if (distance < bestDistance)
            {
                best = fire;
                bestDistance = distance;
            }
        }

        return best;
    }


    private static int GetFireState(Fireplace fire)
    {
        return fire.m_nview.GetZDO().GetInt(ZDOVars.s_state, FireOn);
    }

    private static bool HasFuel(Fireplace fire)
    {
        return fire.m_infiniteFuel || fire.m_nview.GetZDO().GetFloat(ZDOVars.s_fuel) > 0f;
    }

    private bool CanRelight(out Fireplace? fire)
    {
        fire = FindFire();
        // The nearest fireplace is relightable only when it is off and has fuel or infinite fuel.
        return fire != null && GetFireState(fire) == FireOff && HasFuel(fire);
    }

    private bool HasOrCanLightFire()
    {
        return HasFire() || CanRelight(out _);
    }

    private static void SetFireLit(Fireplace? fire, bool lit)
    {
        // Toggles only when the fire is currently in the opposite state, so asking for the state
        // it already has does nothing.
        if (fire != null && GetFireState(fire) == (lit ? FireOff : FireOn))
            fire.m_nview.InvokeRPC("RPC_ToggleOn");
    }

    private void PutOutFire()
    {
        var fire = FindFire();
        if (fire != null && GetFireState(fire) == FireOn)
        {
            SetFireLit(fire, false);
            m_nview.GetZDO().Set(s_putOut, true);
        }
    }


    private void RPC_Effect(long sender, int effect)
    {
        var effects = effect == EffectDone ? m_doneEffects : m_addEffects;
        // Sent to everybody, so each client creates the effects locally.
        effects?.Create(transform.position, transform.rotation);
    }

    private void PlayEffect(int effect)
    {
        m_nview.InvokeRPC(ZNetView.Everybody, RpcEffect, effect);
    }


    private static ItemDrop? GetItemDrop(string prefabName)
    {
        var prefab = ObjectDB.instance != null ? ObjectDB.instance.GetItemPrefab(prefabName) : null;
        return prefab != null ? prefab.GetComponent<ItemDrop>() : null;
    }


    private void SyncVisuals()
    {
        if (!IsValid || m_pig == null) return;

        var hasItem = GetStatus() != Status.Empty;
        if (m_pig.gameObject.activeSelf != hasItem)
            m_pig.gameObject.SetActive(hasItem);

        // The pig spins only while cooking with fire present, the same condition under which the
        // owner advances progress.
        m_spinning = GetStatus() == Status.Cooking && HasFire();
    }

    private void Update()
    {
        if (!IsValid || m_pig == null) return;

        var duration = MainConfig.HogRoastCookDuration.Value;

        var syncedProgress = GetStatus() == Status.Cooking ? GetProgress() : 0f;
        // Example: duration 600 s and spin speed 30 give turns = round(600 × 30 / 360) = 50, so at
        // 300 s shown the angle is 0.5 × 50 × 360 = 9000 degrees. Rounding to whole turns makes
        // the pig finish back at its start rotation.
        if (m_spinning) m_shownProgress += Time.deltaTime;

        if (Mathf.Abs(m_shownProgress - syncedProgress) > 1.5f) m_shownProgress = syncedProgress;
        m_shownProgress = Mathf.Clamp(m_shownProgress, 0f, duration);

        var turns = Mathf.Max(1, Mathf.RoundToInt(duration * m_spinSpeed / 360f));
        var angle = m_shownProgress / duration * turns * 360f;

        var spin = Quaternion.Euler(0f, 0f, angle);
        m_pig.localRotation = m_pigStartRotation * spin;

        if (m_handle != null) m_handle.localRotation = m_handleStartRotation * spin;
    }

    private void UpdateCooking()
    {
        if (!IsValid || !m_nview.IsOwner() || GetStatus() != Status.Cooking) return;

        var zdo = m_nview.GetZDO();

        var now = ZNet.instance.GetTime();
        // A missing timestamp defaults to now, giving zero elapsed time. Max guards against a
        // clock that moved backwards.
        var lastTicks = zdo.GetLong(s_lastTime, now.Ticks);
        var elapsed = Mathf.Max(0f, (float)(now - new DateTime(lastTicks)).TotalSeconds);
        // The timestamp is updated even without fire, so time spent without fire is never counted
        // later.
        zdo.Set(s_lastTime, now.Ticks);

        if (!HasFire()) return;

        var progress = GetProgress() + elapsed;
        zdo.Set(s_progress, progress);

        if (progress >= MainConfig.HogRoastCookDuration.Value)
        {
            SetStatus(Status.Ready);
            PlayEffect(EffectDone);
            PutOutFire();
        }
    }

    private void StartCooking()
    {
        var zdo = m_nview.GetZDO();
        SetStatus(Status.Cooking);
        zdo.Set(s_progress, 0f);
        // Seeds the timestamp, so the first tick measures from this moment.
        zdo.Set(s_lastTime, ZNet.instance.GetTime().Ticks);
    }

    private void ClearState()
    {
        SetStatus(Status.Empty);
        m_nview.GetZDO().Set(s_progress, 0f);
    }


    private void SpawnItem(string prefabName, int amount)
    {
        var item = GetItemDrop(prefabName);
        if (item == null || amount <= 0) return;

        // Dropped 0.3 units above the pig, or above the roast if the pig child is missing.
        var spawned = Instantiate(item.gameObject, GetSpawnPosition(), Quaternion.identity);
        ItemDrop.OnCreateNew(spawned);
        spawned.GetComponent<ItemDrop>().SetStack(amount);
    }

    private Vector3 GetSpawnPosition()
    {
        return (m_pig != null ? m_pig.position : transform.position) + Vector3.up * 0.3f;
    }


    public string GetHoverName()
    {
        return DisplayName;
    }

    public string GetHoverText()
    {
        if (!IsValid) return "";

        if (!PrivateArea.CheckAccess(transform.position))
            return Localization.instance.Localize(DisplayName + "\n$text_no_access_mm");

        return GetStatus() switch
        {
            Status.Cooking => HasFire()
                ? Localization.instance.Localize(
                    DisplayName + " <color=orange><b>" + GetTimeLeft() + "</b></color>\n( $text_hogroast_cooking_mm )")
                : Localization.instance.Localize(
                    DisplayName + " <color=#888888><b>" + GetTimeLeft() +
                    "</b></color>\n( $text_hogroast_paused_mm, $text_hogroast_no_fire_mm )"),

            Status.Ready => Localization.instance.Localize(
                DisplayName + " ( $text_hogroast_ready_mm )\n[<color=yellow><b>$KEY_Use</b></color>] $text_hogroast_collect_mm"),

            _ => HasOrCanLightFire()
                ? Localization.instance.Localize(DisplayName +
                                                 " ( $text_hogroast_empty_mm )\n[<color=yellow><b>$KEY_Use</b></color>] $text_hogroast_add_mm")
                : Localization.instance.Localize(DisplayName +
                                                 " ( $text_hogroast_empty_mm )\n$text_hogroast_no_fire_mm")
        };
    }

    private string GetTimeLeft()
    {
        // Example: duration 600 and progress 125.4 give ceil(474.6) = 475 seconds, shown as
        // "(07:55)".
        var left = Mathf.Max(0, Mathf.CeilToInt(MainConfig.HogRoastCookDuration.Value - GetProgress()));
        return $"({left / 60:00}:{left % 60:00})";
    }


    public bool Interact(Humanoid user, bool hold, bool alt)
    {
        if (hold || !IsValid || !PrivateArea.CheckAccess(transform.position, 0f, true)) return false;

        var status = GetStatus();

        if (status == Status.Empty) return AddMeat(user);

        if (status == Status.Ready)
        {
            // The owner checks the status again, clears it and sends the cooked meat back to this
            // client.
            m_nview.InvokeRPC(RpcCollect);
            return true;
        }

        return false;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData? item)
    {
        // Only items whose drop prefab is the raw meat prefab are accepted.
        if (!IsValid || item == null || item.m_dropPrefab == null || item.m_dropPrefab.name != RawItem ||
            !PrivateArea.CheckAccess(transform.position, 0f, true))
            return false;

        return AddMeat(user);
    }

    public float GetHoverOffset()
    {
        return m_hoverOffset;
    }

    private bool AddMeat(Humanoid user)
    {
        if (GetStatus() != Status.Empty) return false;

        if (!HasOrCanLightFire())
        {
            user.Message(MessageHud.MessageType.Center, "$text_hogroast_no_fire_mm");
            return false;
        }

        var item = GetItemDrop(RawItem);
        if (item == null) return false;

        var inventory = user.GetInventory();
        var itemName = item.m_itemData.m_shared.m_name;

        // Counts items by their shared name; fewer than the batch size is refused with a message.
        if (inventory.CountItems(itemName) < Amount)
        {
            user.Message(MessageHud.MessageType.Center, "$text_hogroast_no_meat_mm");
            return false;
        }

        // The meat is removed here before the RPC. If the owner finds the roast no longer empty,
        // RPC_Add sends it back through RpcGive.
        inventory.RemoveItem(itemName, Amount);
        m_nview.InvokeRPC(RpcAdd, Amount);
        return true;
    }

    private void RPC_Add(long sender, int amount)
    {
        if (!m_nview.IsOwner() || amount != Amount) return;

        if (GetStatus() != Status.Empty)
        {
            // Another batch was already added, so the raw meat goes back to the sender.
            m_nview.InvokeRPC(sender, RpcGive, RawItem, amount);
            return;
        }

        StartCooking();
        SyncVisuals();

        // Lights the nearest fireplace if it is off. The put-out flag is cleared because the fire
        // is now lit at this roast's request.
        SetFireLit(FindFire(), true);
        m_nview.GetZDO().Set(s_putOut, false);
        PlayEffect(EffectAdd);
    }

    private void RPC_Collect(long sender)
    {
        if (!m_nview.IsOwner() || GetStatus() != Status.Ready) return;

        ClearState();
        SyncVisuals();
        m_nview.InvokeRPC(sender, RpcGive, CookedItem, Amount);
    }

    private void RPC_Give(long sender, string prefabName, int amount)
    {
        // Accepts only the two meat prefabs and exactly the batch size.
        if ((prefabName != RawItem && prefabName != CookedItem) || amount != Amount)
            return;

        var item = GetItemDrop(prefabName);
        var player = Player.m_localPlayer;

        if (item == null || amount <= 0)
            return;

        if (player != null)
        {
            var itemData = item.m_itemData.Clone();
            itemData.m_dropPrefab = item.gameObject;
            itemData.m_stack = amount;

            var inventory = player.GetInventory();
            // Goes to the local player's inventory when there is room; otherwise the stack is
            // dropped at the roast.
            if (inventory.CanAddItem(itemData) && inventory.AddItem(itemData))
            {
                player.ShowPickupMessage(itemData, amount);
                return;
            }
        }

        SpawnItem(prefabName, amount);
    }


    private void OnDestroyed()
    {
        // Only the owner spawns items, so a destroyed roast drops its meat once.
        if (!IsValid || !m_nview.IsOwner()) return;

        switch (GetStatus())
        {
            case Status.Cooking:
                SpawnItem(RawItem, Amount);
                break;
            case Status.Ready:
                SpawnItem(CookedItem, Amount);
                break;
        }

        var fire = FindFire();
        // Relights the fire when the fireplace cannot be turned off or when this roast put it out.
        if (fire != null && (!fire.m_canTurnOff || m_nview.GetZDO().GetBool(s_putOut))) SetFireLit(fire, true);
    }
}
