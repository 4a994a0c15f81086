using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using Jotunn.Managers;
using Jotunn.Utils;
using UnityEngine;

/// <summary>
/// Parents bodies that collide with it so they move with it, and restores their earlier parent when
/// they leave. The piece cannot be removed while any body rides.
/// </summary>
public class ParentPlatform : MonoBehaviour
{
    [System.NonSerialized]
    private readonly Dictionary<Transform, Rider> m_riders = new Dictionary<Transform, Rider>();
    /// <summary>
    /// This list is reused each FixedUpdate, because riders cannot be removed from m_riders while
    /// its keys are being enumerated.
    /// </summary>
    private readonly List<Transform> m_gone = new List<Transform>();

    private class Rider
    {
        /// <summary>
        /// Counts the contacts this body has open with the platform. One body can touch with
        /// several colliders.
        /// </summary>
        public int Touching;
        public Transform OriginalParent;
    }

    private Piece m_piece;

    private void Start()
    {
        m_piece = gameObject.GetComponentInParent<Piece>();
    }

    private void OnEnable()
    {
        s_platforms.Add(this);
    }

    private void OnDisable()
    {
        s_platforms.Remove(this);
    }

    /// <summary>
    /// Holds the enabled platforms only, so the ResetZDO patch scans just these.
    /// </summary>
    private static readonly HashSet<ParentPlatform> s_platforms = new HashSet<ParentPlatform>();

    /// <summary>
    /// Before a view drops its ZDO, release the riders of every platform under it so they
    /// aren't left parented to it.
    /// </summary>
    [HarmonyPatch(typeof(ZNetView), nameof(ZNetView.ResetZDO))]
    private static class ZNetView_ResetZDO_Patch
    {
        private static void Prefix(ZNetView __instance)
        {
            if (s_platforms.Count == 0 || !__instance)
            {
                return;
            }

            Transform root = __instance.transform;
            foreach (ParentPlatform platform in s_platforms)
            {
                // IsChildOf is also true for the root itself, so a platform on the view's own
                // object is covered.
                if (platform && platform.m_riders.Count > 0 && platform.transform.IsChildOf(root))
                {
                    platform.DetachAll();
                }
            }
        }
    }

    private void OnCollisionEnter(Collision other)
    {
        Transform body = other.transform;
        if (!m_riders.TryGetValue(body, out Rider rider))
        {
            // The original parent is captured only on first contact, before this platform becomes
            // the parent.
            rider = new Rider { OriginalParent = body.parent };
            m_riders[body] = rider;

            body.SetParent(transform);

            // Interpolation writes the body's transform from its rigidbody after the
            // parenting has moved it; with the two out of step it visibly jitters.
            if (other.rigidbody != null)
            {
                other.rigidbody.interpolation = RigidbodyInterpolation.None;
            }
        }

        // Every riding collider counts; removal waits until the last one is off.
        rider.Touching++;
        UpdateRemovable();
    }

    private void OnCollisionExit(Collision other)
    {
        Transform body = other.transform;
        if (!m_riders.TryGetValue(body, out Rider rider))
        {
            return;
        }

        rider.Touching--;
        // At zero or below, the last contact is gone and the rider is released.
        if (rider.Touching <= 0)
        {
            m_riders.Remove(body);
            Release(body, rider);
        }

        UpdateRemovable();
    }

    /// <summary>
    /// OnCollisionExit isn't a reliable exit event - it doesn't fire when the rider
    /// is destroyed or disabled. A rider counts as gone once it is destroyed or no
    /// longer active in the hierarchy.
    /// </summary>
    private void FixedUpdate()
    {
        if (m_riders.Count == 0)
        {
            return;
        }

        m_gone.Clear();
        foreach (Transform body in m_riders.Keys)
        {
            if (body == null || !body.gameObject.activeInHierarchy)
            {
                m_gone.Add(body);
            }
        }

        if (m_gone.Count == 0)
        {
            return;
        }

        foreach (Transform body in m_gone)
        {
            if (m_riders.TryGetValue(body, out Rider rider))
            {
                m_riders.Remove(body);
                Release(body, rider);
            }
        }

        UpdateRemovable();
    }

    public void DetachAll()
    {
        foreach (KeyValuePair<Transform, Rider> kv in m_riders)
        {
            Release(kv.Key, kv.Value);
        }

        // The dictionary is cleared after the loop, because changing it during foreach throws.
        m_riders.Clear();
        UpdateRemovable();
    }

    private void Release(Transform rider, Rider state)
    {
        // A rider already moved under another parent is left alone, so that parent is not
        // overridden.
        if (rider == null || rider.parent != transform)
        {
            return;
        }

        // A destroyed original parent compares equal to null in Unity, so the rider goes to the
        // scene root instead.
        rider.SetParent(state.OriginalParent != null ? state.OriginalParent : null);

        Rigidbody rigidbody = rider.GetComponent<Rigidbody>();
        if (rigidbody != null)
        {
            // Loose again, turn interpolation back on.
            rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
        }
    }

    private void UpdateRemovable()
    {
        if (m_piece != null)
        {
            // The piece can be removed only while no rider is recorded.
            m_piece.m_canBeRemoved = m_riders.Count == 0;
        }
    }
}
