/*
 * Lets a player within reach lie on the object by attaching them to m_attachPoint with the bed
 * animation, first removing any Wet status effect. A two-second lockout after each attach, tracked
 * in m_lastAttachTime, hides the hover text and ignores further use.
 */
using UnityEngine;

namespace CoreWoodExtras;

internal class Inflatable : MonoBehaviour, Hoverable, Interactable
{
    public float m_hoverOffset;

    public Transform m_attachPoint;
    public string m_name = "Inflatable";
    public float m_useDistance = 1.5f;

    public Vector3 m_detachOffset = new(0f, 0f, 0f);

    private static string m_attachAnimation = "attach_bed";
    private static readonly int WetHash = "Wet".GetStableHashCode();

    /// <summary>
    /// Starts at -100 so the two-second lockout is not active when the object is first used.
    /// </summary>
    private float m_lastAttachTime = -100f;

    public string GetHoverText()
    {
        if (Time.time - m_lastAttachTime < 2f || Player.m_localPlayer == null)
            return "";
        if (!InUseDistance(Player.m_localPlayer))
            return Localization.instance.Localize("<color=#888888>$piece_toofar</color>");
        return Localization.instance.Localize(m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_use");
    }

    public string GetHoverName()
    {
        return m_name;
    }

    public bool Interact(Humanoid human, bool hold, bool alt)
    {
        if (hold) return false;

        if (Time.time - m_lastAttachTime < 2f) return false;
        // Only players within m_useDistance of the attach point (1.5 by default) can attach.
        if (human is not Player player || !InUseDistance(player)) return false;

        //If wet, remove the wet effect
        if (player.GetSEMan().HaveStatusEffect(WetHash))
            player.GetSEMan().RemoveStatusEffect(WetHash, true);

        player.AttachStart(m_attachPoint, gameObject, true, false, false,
            m_attachAnimation, m_detachOffset);
        m_lastAttachTime = Time.time;
        // Returns false even after attaching.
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
