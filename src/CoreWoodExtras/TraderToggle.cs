using UnityEngine;

namespace CoreWoodExtras
{
  // Shows or hides the trader according to the config. Setting it inactive hides it
  // without having to respawn it.
  internal class TraderToggle : MonoBehaviour
  {
    /// <summary>
    /// The trader is rechecked every 2 seconds, so a config change shows up within about that long
    /// without restarting.
    /// </summary>
    private const float CheckInterval = 2f;

    public GameObject m_trader;
    /// <summary>
    /// Set only when this component hid the trader, so a trader deactivated by something else is
    /// never reactivated here.
    /// </summary>
    private bool m_hidden;

    private void Start()
    {
      this.Apply();
      this.InvokeRepeating("Apply", CheckInterval, CheckInterval);
    }

    private void Apply()
    {
      if (m_trader == null)
        return;

      bool enabled = MainConfig.traderEnabled.Value;

      // Hiding is skipped when the trader is already inactive, which leaves m_hidden false so the
      // trader is not later shown.
      if (!enabled && m_trader.activeSelf)
      {
        m_trader.SetActive(false);
        m_hidden = true;
      }
      else if (enabled && m_hidden)
      {
        m_trader.SetActive(true);
        m_hidden = false;
      }
    }
  }
}
