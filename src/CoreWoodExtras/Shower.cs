/*
 * Shower piece the local player can use from within m_useDistance of the attach point: Interact
 * attaches the player, restarts the effect object and plays the sound, then locks both hover text
 * and use for 32 seconds. m_lastShowerTime is per instance and is shared by the hover and use
 * checks.
 */
using UnityEngine;

namespace CoreWoodExtras;

internal class Shower : MonoBehaviour, Hoverable, Interactable
{
    private static string m_attachAnimation = "";
    public string m_name = "Shower";
    public float m_hoverOffset;
    public Transform m_attachPoint;
    public Vector3 m_detachOffset = new Vector3(0f, 0f, 0f);
    public GameObject m_fxobject;
    public EffectList m_showerSFX;
    public float m_useDistance = 2f;

    /// <summary>
    /// Starts at -100 so the 32-second check passes on the first use; after a use at time 10, hover
    /// text stays empty and Interact refuses until time 42.
    /// </summary>
    private float m_lastShowerTime = -100f;

    public string GetHoverText()
    {
        if (Time.time - this.m_lastShowerTime < 32f || !Player.m_localPlayer) return "";
        if (!this.InUseDistance(Player.m_localPlayer)) return Localization.instance.Localize("<color=#888888>$piece_toofar</color>");
        return Localization.instance.Localize($"{this.m_name}\n[<color=yellow><b>$KEY_Use</b></color>] $piece_use");
    }

    public string GetHoverName()
    {
        return this.m_name;
    }

    public bool Interact(Humanoid human, bool hold, bool alt)
    {
        if (hold) return false;
        if (human is not Player player || !this.InUseDistance(player)) return false;

        if (Time.time - this.m_lastShowerTime < 32f) return false;

        // Any player other than the user within 0.1 of the attach point blocks the use.
        var currentUser = Player.GetClosestPlayer(this.m_attachPoint.position, 0.1f);
        if (currentUser != null && currentUser != player)
        {
            player.Message(MessageHud.MessageType.Center, "$msg_blocked");
            return false;
        }

        if (player.IsEncumbered()) return false;

        player.AttachStart(this.m_attachPoint, null, true, false, false, m_attachAnimation, this.m_detachOffset);

        this.m_lastShowerTime = Time.time;

        // Turning the object off and on again restarts it even if it is still active from an
        // earlier use.
        if (this.m_fxobject != null)
        {
            this.m_fxobject.SetActive(false);
            this.m_fxobject.SetActive(true);
        }

        this.m_showerSFX?.Create(this.transform.position, this.transform.rotation, null, 1f);

        return false;
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return false;
    }

    private bool InUseDistance(Humanoid human)
    {
        return Vector3.Distance(human.transform.position, this.m_attachPoint.position) < this.m_useDistance;
    }

    public float GetHoverOffset()
    {
        return m_hoverOffset;
    }
}
