/*
 * Water well piece: Interact checks distance to the attach point, a 6.5-second cooldown, whether
 * another player stands at the attach point, and encumbrance. It then restarts the enabled object,
 * hides the disabled object and plays the bucket sound without attaching the player. Hover text is
 * empty during the cooldown.
 */
using UnityEngine;

namespace CoreWoodExtras;

internal class WaterWell : MonoBehaviour, Hoverable, Interactable
{
    public string m_name = "Water Well";
    public float m_hoverOffset;
    public Transform m_attachPoint;
    public GameObject m_disabledObject;
    public GameObject m_enabledObject;
    public EffectList m_bucketSFX;
    public float m_useDistance = 3.5f;

    /// <summary>
    /// Starts at -100 so the first use is allowed; a use at time 20 blocks hover text and Interact
    /// until time 26.5.
    /// </summary>
    private float m_lastUseTime = -100f;

    public string GetHoverText()
    {
        if (Time.time - this.m_lastUseTime < 6.5f || !Player.m_localPlayer) return "";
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

        if (Time.time - this.m_lastUseTime < 6.5f) return false;

        // A different player within 0.1 of the attach point blocks use, and the user sees the
        // blocked message.
        var currentUser = Player.GetClosestPlayer(this.m_attachPoint.position, 0.1f);
        if (currentUser != null && currentUser != player)
        {
            player.Message(MessageHud.MessageType.Center, "$msg_blocked");
            return false;
        }

        if (player.IsEncumbered()) return false;
        
        this.m_lastUseTime = Time.time;
        
        // Toggling off then on restarts the object even while it is still active.
        if (this.m_enabledObject != null)
        {
            this.m_enabledObject.SetActive(false);
            this.m_enabledObject.SetActive(true);
        }

        if (this.m_disabledObject != null)
            this.m_disabledObject.SetActive(false);
        
        this.m_bucketSFX?.Create(this.transform.position, this.transform.rotation, null, 1f);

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
