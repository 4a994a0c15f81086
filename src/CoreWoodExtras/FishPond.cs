/*
 * Toggles an effect object on and off when a player uses it, and stores that choice in the
 * networked object's data so every client shows the same state. Interact claims ownership, writes
 * the new boolean to the ZDO and applies it locally at once. On every client, SyncState runs in
 * Awake and then every half second, copying the stored boolean back onto the effect object. The
 * hover text offers enable or disable based on the effect object's current active state. Both
 * hover and use require the player to stand within m_useDistance of the attach point.
 */
using UnityEngine;

namespace CoreWoodExtras;

internal class FishPond : MonoBehaviour, Hoverable, Interactable
{
    public float m_hoverOffset;

    public Transform m_attachPoint;

    public GameObject m_fxobject;
    public string m_name = "Fish Pond";

    public float m_useDistance = 4f;

    /// <summary>
    /// Key for the shared boolean; a ZDO that never stored it reads false, so a new pond starts
    /// with the effect off.
    /// </summary>
    private static readonly int IsFishEnabledHash = "IsFishEnabled".GetStableHashCode();
    private ZNetView m_nview;

    private void Awake()
    {
        m_nview = gameObject.GetComponentInParent<ZNetView>();
        // Without a valid network view there is no shared state to read, so polling is never
        // started.
        if (m_nview == null || !m_nview.IsValid()) return;

        SyncState();
        InvokeRepeating(nameof(SyncState), 0.5f, 0.5f);
    }

    private void SyncState()
    {
        if (m_nview == null || !m_nview.IsValid()) return;

        var serverState = m_nview.GetZDO().GetBool(IsFishEnabledHash);

        if (m_fxobject.activeSelf != serverState)
            m_fxobject.SetActive(serverState);
    }


    public string GetHoverText()
    {
        if (Player.m_localPlayer == null) return "";
        if (!InUseDistance(Player.m_localPlayer))
            return Localization.instance.Localize("<color=#888888>$piece_toofar</color>");
        return Localization.instance.Localize(m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $text_" +
                                              (!m_fxobject.activeSelf
                                                  ? "enable"
                                                  : "disable") + "_fish");
    }

    public string GetHoverName()
    {
        return m_name;
    }

    public bool Interact(Humanoid human, bool hold, bool alt)
    {
        // Holding the use key does nothing; only a single press toggles.
        if (hold) return false;

        if (human is not Player player || !InUseDistance(player)) return false;

        if (m_nview == null || !m_nview.IsValid())
            return false;

        // Ownership is taken before the ZDO writes below, so the change is written by the owning
        // client.
        m_nview.ClaimOwnership();

        if (!m_fxobject.activeSelf)
        {
            m_nview.GetZDO().Set(IsFishEnabledHash, true);
            m_fxobject.SetActive(true);
        }
        else
        {
            m_nview.GetZDO().Set(IsFishEnabledHash, false);
            m_fxobject.SetActive(false);
        }

        // Returns false even after a toggle.
        return false;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return false;
    }

    private bool InUseDistance(Humanoid human)
    {
        return Vector3.Distance(human.transform.position, m_attachPoint.position) < m_useDistance;
    }

    public float GetHoverOffset()
    {
        return m_hoverOffset;
    }
}
