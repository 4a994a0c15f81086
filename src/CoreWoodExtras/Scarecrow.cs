/*
 * A placeable piece holds a forcefield whose protective EffectArea the player switches on or off.
 * The on/off state is stored as a networked ZDO bool so every client follows it. Awake records the
 * forcefield's renderers and the area's settings, reads the stored state, and polls it every half
 * second through SyncState. ApplySettings and ApplyState both lead to SetProtection, which
 * destroys the EffectArea component to remove protection and rebuilds it from the saved settings
 * to restore it. A static registry of enabled instances lets ApplySettingsToAll reapply config
 * values to each of them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CoreWoodExtras
{
    internal class Scarecrow : MonoBehaviour, Hoverable, Interactable
    {
        /// <summary>
        /// Filled and emptied by OnEnable and OnDisable, so ApplySettingsToAll reaches only enabled
        /// instances.
        /// </summary>
        private static readonly List<Scarecrow> Instances = new List<Scarecrow>();
        /// <summary>
        /// A missing value is read as true everywhere, so a piece with nothing stored starts
        /// active.
        /// </summary>
        private const string ActiveKey = "mm_scarecrow_active";
        
        public string m_name = "Scarecrow";
        public float m_hoverOffset;
        public float m_useDistance = 2f;
        public Transform m_attachPoint;
        public GameObject m_forcefield;
        public bool m_checkGuardStone = true;
        public EffectList m_activateSFX;
        public EffectList m_deactivateSFX;
        
        public bool m_toggleEnabled = true;
        /// <summary>
        /// Last state applied locally; SyncState compares the ZDO value against it and reapplies
        /// only on a change.
        /// </summary>
        private bool m_active = true;

        private Renderer[] m_renderers = new Renderer[0];
        /// <summary>
        /// Enabled flag of each renderer at Awake, indexed like m_renderers, so ShowForcefield can
        /// hide renderers but never shows one that started disabled.
        /// </summary>
        private bool[] m_rendererDefaults = new bool[0];
        private EffectArea m_area;
        /// <summary>
        /// The host and settings are kept so SetProtection can rebuild the EffectArea after
        /// destroying it.
        /// </summary>
        private GameObject m_areaHost;
        private EffectArea.Type m_areaType;
        private string m_areaStatusEffect = "";
        private bool m_areaPlayerOnly;
        private ZNetView m_nview;
        /// <summary>
        /// True only when a valid ZNetView was found in Awake; otherwise ApplyState always leaves
        /// protection off.
        /// </summary>
        private bool m_live;

        private void Awake()
        {
            if (m_forcefield != null)
            {
                // Passing true includes renderers under inactive children.
                m_renderers = m_forcefield.GetComponentsInChildren<Renderer>(true);
                m_rendererDefaults = new bool[m_renderers.Length];
                for (int i = 0; i < m_renderers.Length; i++)
                {
                    m_rendererDefaults[i] = m_renderers[i].enabled;
                }

                m_area = m_forcefield.GetComponentInChildren<EffectArea>(true);
                if (m_area != null)
                {
                    m_areaHost = m_area.gameObject;
                    m_areaType = m_area.m_type;
                    m_areaStatusEffect = m_area.m_statusEffect;
                    m_areaPlayerOnly = m_area.m_playerOnly;
                }
            }

            m_nview = GetComponentInParent<ZNetView>();
            m_live = m_nview != null && m_nview.IsValid();

            if (m_live)
            {
                m_active = m_nview.GetZDO().GetBool(ActiveKey, true);
                // Polling picks up toggles written by other clients.
                InvokeRepeating(nameof(SyncState), 0.5f, 0.5f);
            }

            ApplySettings();
        }

        private void OnEnable() => Instances.Add(this);
        private void OnDisable() => Instances.Remove(this);

        public static void ApplySettingsToAll()
        {
            foreach (Scarecrow scarecrow in Instances)
            {
                scarecrow.ApplySettings();
            }
        }

        private void ApplySettings()
        {
            m_toggleEnabled = MainConfig.EnableProtectionToggle.Value;
            bool showForcefield = MainConfig.ShowForcefield.Value;

            for (int i = 0; i < m_renderers.Length; i++)
            {
                if (m_renderers[i] != null)
                {
                    // A renderer that started enabled is hidden when ShowForcefield is false; one
                    // that started disabled stays hidden in both cases.
                    m_renderers[i].enabled = showForcefield && m_rendererDefaults[i];
                }
            }

            ApplyState(m_active);
        }

        private void SyncState()
        {
            if (m_nview == null || !m_nview.IsValid())
            {
                return;
            }

            bool active = m_nview.GetZDO().GetBool(ActiveKey, true);
            if (active != m_active)
            {
                ApplyState(active);
            }
        }

        private void ApplyState(bool active)
        {
            m_active = active;
            // All three must hold, so turning the config toggle off removes protection even while
            // the stored state is active.
            SetProtection(m_live && m_toggleEnabled && active);
        }

        private void SetProtection(bool protect)
        {
            if (m_forcefield == null)
            {
                return;
            }

            if (protect)
            {
                m_forcefield.SetActive(true);

                // If m_area is null, the area was destroyed earlier. Restore it
                if (m_area == null && m_areaHost != null)
                {
                    // The host stays inactive while the new component's fields are set, so the
                    // component only wakes up once they are set and holds the saved type, status
                    // effect and player-only flag.
                    m_areaHost.SetActive(false);
                    m_area = m_areaHost.AddComponent<EffectArea>();
                    m_area.m_type = m_areaType;
                    m_area.m_statusEffect = m_areaStatusEffect;
                    m_area.m_statusEffectHash = m_areaStatusEffect.GetStableHashCode();
                    m_area.m_playerOnly = m_areaPlayerOnly;
                    m_areaHost.SetActive(true);
                }
            }
            else
            {
                if (m_area != null)
                {
                    // Only the component is destroyed; m_areaHost keeps its GameObject for a later
                    // rebuild.
                    Destroy(m_area);
                    m_area = null;
                }

                m_forcefield.SetActive(false);
            }
        }

        public string GetHoverText()
        {
            if (!m_toggleEnabled)
            {
                return "";
            }

            Player player = Player.m_localPlayer;
            // With no local player the distance check is skipped and the normal text is shown.
            if (player != null && !InUseDistance(player))
            {
                return Localization.instance.Localize("<color=#888888>$piece_toofar</color>");
            }

            if (m_checkGuardStone && !PrivateArea.CheckAccess(transform.position, 0f, false))
            {
                return Localization.instance.Localize(m_name + "\n<color=#888888>$text_no_access_mm</color>");
            }

            // The text names the current state, as the message after a toggle does.
            string actionText = m_active ? "$text_forcefield_enable_mm" : "$text_forcefield_disable_mm";

            return Localization.instance.Localize(
                m_name + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_use\n" + actionText);
        }

        public string GetHoverName() => m_name;

        public bool Interact(Humanoid human, bool hold, bool alt)
        {
            if (hold || !m_toggleEnabled)
            {
                return false;
            }

            Player player = human as Player;
            if (player == null || !InUseDistance(player))
            {
                return false;
            }

            if (m_nview == null || !m_nview.IsValid())
            {
                return false;
            }

            // Unlike the hover check this passes true. A denied player gets a message, and the
            // interaction still counts as handled.
            if (m_checkGuardStone && !PrivateArea.CheckAccess(transform.position, 0f, true))
            {
                player.Message(MessageHud.MessageType.Center, "$text_no_access_mm");
                return true;
            }

            // Flips the stored value rather than m_active, so the toggle works from the latest
            // networked state even before SyncState has caught up.
            bool active = !m_nview.GetZDO().GetBool(ActiveKey, true);
            // Ownership is claimed before the write so this client may change the ZDO.
            m_nview.ClaimOwnership();
            m_nview.GetZDO().Set(ActiveKey, active);
            ApplyState(active);

            EffectList sfx = active ? m_activateSFX : m_deactivateSFX;
            sfx?.Create(transform.position, transform.rotation);

            player.Message(MessageHud.MessageType.Center,
                active ? "$text_forcefield_enable_mm" : "$text_forcefield_disable_mm");

            return true;
        }

        /// <summary>
        /// Items cannot be used on the piece.
        /// </summary>
        public bool UseItem(Humanoid user, ItemDrop.ItemData item) => false;

        private bool InUseDistance(Humanoid human)
        {
            // Distance is measured from the attach point, or from the piece itself when none is
            // set.
            Transform attachPoint = m_attachPoint != null ? m_attachPoint : transform;

            return Vector3.Distance(human.transform.position, attachPoint.position) < m_useDistance;
        }

        public float GetHoverOffset() => m_hoverOffset;
    }
}
