// Stand-in for Unity's physics queries and components (UnityEngine): overlap by real distance; nothing is simulated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
  public enum QueryTriggerInteraction
  {
    UseGlobal,
    Ignore,
    Collide
  }

  public enum RigidbodyInterpolation
  {
    None,
    Interpolate,
    Extrapolate
  }

  public struct LayerMask
  {
    // The game's layer table (fixed here).
    private static readonly string[] s_names = BuildNames();

    private static string[] BuildNames()
    {
      var names = new string[32];
      names[0] = "Default";
      names[1] = "TransparentFX";
      names[2] = "Ignore Raycast";
      names[4] = "Water";
      names[5] = "UI";
      names[8] = "effect";
      names[9] = "character";
      names[10] = "piece";
      names[11] = "terrain";
      names[12] = "item";
      names[13] = "ghost";
      names[14] = "character_trigger";
      names[15] = "static_solid";
      names[16] = "piece_nonsolid";
      names[17] = "character_ghost";
      names[18] = "hitbox";
      names[19] = "character_noenv";
      names[20] = "vehicle";
      names[22] = "viewblock";
      names[23] = "Default_small";
      names[24] = "WaterVolume";
      names[25] = "weapon";
      names[26] = "blocker";
      names[27] = "pathblocker";
      names[28] = "smoke";
      names[29] = "character_net";
      names[30] = "skybox";
      names[31] = "LavaVolume";
      return names;
    }

    public static int NameToLayer(string layerName)
    {
      return Array.IndexOf(s_names, layerName);
    }

    public static int GetMask(params string[] layerNames)
    {
      int mask = 0;
      foreach (string n in layerNames)
      {
        int layer = NameToLayer(n);
        if (layer >= 0)
        {
          mask |= 1 << layer;
        }
      }
      return mask;
    }
  }

  public static class Physics
  {
    // Triggers count unless the query says Ignore (UseGlobal: Unity's default, queries hit triggers).
    private static List<Collider> Overlap(Vector3 position, float radius, int layerMask, QueryTriggerInteraction q)
    {
      bool triggers = q != QueryTriggerInteraction.Ignore;
      var hits = new List<Collider>();
      foreach (Collider c in EngineLoop.SceneObjects<Collider>())
      {
        if ((c.isTrigger && !triggers) || (layerMask & (1 << c.gameObject.layer)) == 0)
        {
          continue;
        }
        // Only the collider's transform position is tested, so its shape, size and SphereCollider
        // radius are ignored; Unity tests the collider's volume against the sphere.
        if (Vector3.Distance(c.transform.position, position) <= radius)
        {
          hits.Add(c);
        }
      }
      return hits;
    }

    public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
    {
      return Overlap(position, radius, layerMask, QueryTriggerInteraction.UseGlobal).ToArray();
    }

    public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
    {
      List<Collider> hits = Overlap(position, radius, layerMask, queryTriggerInteraction);
      int n = Math.Min(hits.Count, results.Length);
      for (int i = 0; i < n; i++)
      {
        results[i] = hits[i];
      }
      return n;
    }
  }

  public class Collider : Component
  {
    public bool isTrigger { get; set; }
  }

  public class BoxCollider : Collider
  {
  }

  public class SphereCollider : Collider
  {
    public float radius { get; set; } = 0.5f;
  }

  public class CapsuleCollider : Collider
  {
  }

  public class MeshCollider : Collider
  {
  }

  public class Rigidbody : Component
  {
    public RigidbodyInterpolation interpolation { get; set; }
  }

  // What OnCollisionEnter/Exit receive; the tests build one with the collider that touched.
  public class Collision
  {
    private readonly Collider m_collider;

    internal Collision(Collider other)
    {
      m_collider = other;
    }

    public Transform transform => m_collider ? m_collider.transform : null;

    // The collider's attached rigidbody: the nearest one on it or above it.
    public Rigidbody rigidbody => m_collider ? m_collider.GetComponentInParent<Rigidbody>(true) : null;
  }
}
