/*
 * When autoTriggers is on, calls Activate(2f, false) on the linked Elevator for the local player,
 * or for a non-player collider where the platform reports IsOwner.
 */
using UnityEngine;

public class TriggerPlatform : MonoBehaviour
{
	public Elevator m_platform;

	private void OnTriggerEnter(Collider other)
	{
		if (CoreWoodExtras.MainConfig.autoTriggers.Value && m_platform != null)
		{
			Player player = other.GetComponentInParent<Player>();
			if (player != null)
			{
				// Other players' colliders are ignored here.
				if (player != Player.m_localPlayer)
				{
					return;
				}
			}
			else if (!m_platform.IsOwner())
			{
				return;
			}
			m_platform.Activate(2f, false);
		}
	}
}
