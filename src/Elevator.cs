using System;
using BepInEx;
using BepInEx.Configuration;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Extensions;
using UnityEngine;
using Jotunn.Managers;
using Jotunn.Utils;

/// <summary>
/// Moves between m_points one stop at a time. Every machine derives the position from the ride
/// start time and speed on the ZDO, so all players see the same motion without streaming positions.
/// </summary>
public class Elevator : MonoBehaviour
{
    private ZNetView m_nview;
    public bool m_canMove = true;
    public int m_startPoint;
    public float m_speed = 2f;
    public Transform[] m_points;

    // Shared ride state, kept on the lift's ZDO.
    public static readonly int m_elevatorPosition = "elevatorPosition".GetStableHashCode();
    private static readonly int s_target = "elevatorTarget".GetStableHashCode();
    private static readonly int s_startTime = "elevatorStart".GetStableHashCode();
    private static readonly int s_speed = "elevatorSpeed".GetStableHashCode();
    private static readonly int s_reverse = "elevatorReverse".GetStableHashCode();
    private static readonly int s_sound = "elevatorSound".GetStableHashCode();

    // A remote machine picks up the start as a ZDO change; only play the sound when the ride
    // began recently.
    private const float RemoteSoundWindow = 1.5f;

    // Switch whose start sound other machines play when a ride begins.
    private ElevatorSwitch m_soundSwitch;

    // Last start time we reacted to, so a ride's start sound is played once per ZDO.
    private long m_lastSeenStart;

    private bool IsNetworked => m_nview != null && m_nview.IsValid();

    public bool IsOwner()
    {
        return IsNetworked && m_nview.IsOwner();
    }

    /// <summary>
    /// Only the first switch registered is kept, and later ones are ignored. That one switch plays
    /// the start sound on remote machines.
    /// </summary>
    public void RegisterSwitch(ElevatorSwitch elevatorSwitch)
    {
        if (!m_soundSwitch)
        {
            m_soundSwitch = elevatorSwitch;
        }
    }

    public void Start()
    {
        m_nview = gameObject.GetComponentInParent<ZNetView>();
        if (m_points == null || m_points.Length == 0)
        {
            return;
        }

        int rest;
        if (IsNetworked)
        {
            ZDO zdo = m_nview.GetZDO();
            // An unset value reads as 0. The clamp keeps a stored index inside the point array.
            rest = Mathf.Clamp(zdo.GetInt(m_elevatorPosition, 0), 0, m_points.Length - 1);
            // Note the current start time so only rides starting from here on play a sound.
            m_lastSeenStart = zdo.GetLong(s_startTime, 0L);
        }
        else
        {
            rest = Mathf.Clamp(m_startPoint, 0, m_points.Length - 1);
        }

        transform.position = m_points[rest].position;
    }

    public void Update()
    {
        if (m_points == null || m_points.Length == 0 || !IsNetworked || ZNet.instance == null)
        {
            return;
        }

        // Derives the lift's position from shared state.
        ZDO zdo = m_nview.GetZDO();
        ReadState(zdo, out int rest, out int target, out float traveled, out float distance);

        PlayRemoteSound(zdo);

        // A target of -1 means no ride is in flight, so the lift stays at its rest point.
        if (target < 0)
        {
            transform.position = m_points[rest].position;
            m_canMove = false;
            return;
        }

        if (traveled >= distance)
        {
            // Arrived: snap to the target and become the new rest point. Only the owner of
            // the ZDO writes this.
            transform.position = m_points[target].position;
            m_canMove = false;
            // Every machine snaps locally, but only the owner writes arrival, so the ZDO gets one
            // writer.
            if (m_nview.IsOwner())
            {
                zdo.Set(m_elevatorPosition, target);
                zdo.Set(s_target, -1);
            }

            return;
        }

        // traveled is used as the max step and is below distance here, so no overshoot. Speed 2
        // and 1.5 s elapsed place the lift 3 units along the path.
        transform.position = Vector3.MoveTowards(m_points[rest].position, m_points[target].position, traveled);
        m_canMove = true;
    }

    /// <summary>
    /// Called by the lift's switch when the rider presses it. Starts the next ride on the shared
    /// ZDO; no machine holds a "local" version of the state, so no machine can overwrite a ride
    /// another machine has already started.
    /// </summary>
    public bool Activate(float speed = 2f, bool playSound = false)
    {
        // Fewer than two points leaves no next stop to ride to.
        if (!CoreWoodExtras.MainConfig.enableElevators.Value || m_points == null || m_points.Length < 2
            || !IsNetworked || ZNet.instance == null)
        {
            return false;
        }

        ZDO zdo = m_nview.GetZDO();
        ReadState(zdo, out int rest, out int target, out float traveled, out float distance);

        // A ride already in flight is still travelling; only a settled lift takes the next one.
        if (target >= 0)
        {
            if (traveled < distance)
            {
                return false;
            }

            // The ride has arrived but the owner may not have written it yet, so the target counts
            // as the rest point.
            rest = target;
        }

        // Decided from the lift's true position, never a per-player copy.
        bool reverse = zdo.GetBool(s_reverse, false);
        // The ends flip direction, so with three points the stops run 0, 1, 2, 1, 0.
        if (rest >= m_points.Length - 1)
        {
            reverse = true;
        }
        else if (rest <= 0)
        {
            reverse = false;
        }

        int next = reverse ? rest - 1 : rest + 1;

        // Ownership is claimed before writing, and the rest point is stored with the ride so
        // every machine computes the same path.
        long time = ZNet.instance.GetTime().Ticks;
        // This machine becomes owner, so its Update writes the arrival of this ride.
        m_nview.ClaimOwnership();
        zdo.Set(m_elevatorPosition, rest);
        zdo.Set(s_reverse, reverse);
        zdo.Set(s_speed, speed);
        zdo.Set(s_sound, playSound);
        zdo.Set(s_target, next);
        zdo.Set(s_startTime, time);
        // Marking the start as seen keeps PlayRemoteSound from replaying what Interact already
        // played.
        m_lastSeenStart = time;
        m_canMove = true;
        return true;
    }

    private void ReadState(ZDO zdo, out int rest, out int target, out float traveled, out float distance)
    {
        rest = Mathf.Clamp(zdo.GetInt(m_elevatorPosition, 0), 0, m_points.Length - 1);
        target = zdo.GetInt(s_target, -1);
        traveled = 0f;
        distance = 0f;

        // A target outside the point array is treated as no ride.
        if (target < 0 || target >= m_points.Length)
        {
            target = -1;
            return;
        }

        // Ticks to seconds: 15,000,000 ticks is 1.5 s. A start ahead of the local clock gives
        // negative elapsed, which is floored to zero.
        double elapsed = (ZNet.instance.GetTime().Ticks - zdo.GetLong(s_startTime, 0L)) / (double)TimeSpan.TicksPerSecond;
        traveled = (float)Math.Max(0d, elapsed) * zdo.GetFloat(s_speed, 2f);
        distance = Vector3.Distance(m_points[rest].position, m_points[target].position);
    }

    // Plays the start sound on a machine that isn't the one doing the riding, reacting
    // to the ZDO rather than the local button press.
    private void PlayRemoteSound(ZDO zdo)
    {
        long start = zdo.GetLong(s_startTime, 0L);
        if (start == m_lastSeenStart)
        {
            return;
        }

        // This is recorded before the checks, so a silent or stale start is not looked at again.
        m_lastSeenStart = start;
        if (!zdo.GetBool(s_sound, false) || !m_soundSwitch)
        {
            return;
        }

        // A start seen more than 1.5 s late plays no sound, for example when the ZDO first arrives
        // after joining.
        if ((ZNet.instance.GetTime().Ticks - start) / (double)TimeSpan.TicksPerSecond < RemoteSoundWindow)
        {
            m_soundSwitch.PlayStartSound();
        }
    }
}
