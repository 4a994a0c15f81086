using BepInEx.Configuration;
using UnityEngine;
using UnityEngine.UI;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Managers;
using Jotunn.Utils;
using GUIFramework;

public class ElevatorSwitch : MonoBehaviour, Hoverable, Interactable
{
    public Elevator m_elevator;
    public EffectList m_elevatorSFX;
    public float m_hoverOffset;

    private string m_name;
    private Piece m_piece;

    private void Start()
    {
        m_piece = gameObject.GetComponentInParent<Piece>();
        // The hover name comes from the Piece found on this object or a parent.
        m_name = m_piece.m_name;

        if (m_elevator != null)
        {
            m_elevator.RegisterSwitch(this);
        }
    }

    public string GetHoverText()
    {
        // $KEY_Use and $text_use_elevator are resolved by Localize.
        return Localization.instance.Localize(m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $text_use_elevator");
    }

    public string GetHoverName()
    {
        return m_name;
    }

    /// <summary>
    /// This returns true even when the lift refuses the ride. Only a held press or a missing
    /// elevator gives false.
    /// </summary>
    public bool Interact(Humanoid human, bool hold, bool alt)
    {
        // Only ask for the next ride; the elevator waits until the one in flight has finished.
        if (hold || m_elevator == null)
        {
            return false;
        }

        // The position check stays inside: only an acknowledged start plays the sound.
        if (m_elevator.Activate(2f, true))
        {
            PlayStartSound();
        }

        return true;
    }

    // Used both for the rider's own machine (from Interact) and for every other machine, which
    // hears the lift start as a ZDO change.
    public void PlayStartSound()
    {
        // With no effect list set, the switch stays silent.
        if (m_elevatorSFX != null)
        {
            m_elevatorSFX.Create(transform.position, transform.rotation, null, 1f);
        }
    }

    public bool UseItem(Humanoid user, ItemDrop.ItemData item)
    {
        return false;
    }

    public float GetHoverOffset()
    {
        return m_hoverOffset;
    }
}
