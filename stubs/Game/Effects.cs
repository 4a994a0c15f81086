// Stand-in for the game's effect and status classes (EffectList, StatusEffect, SE_Stats, EffectArea), written from this project's callers; not the real game.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

// A list of prefabs (sounds, particles) made at a place; the engine plays nothing, so Create only instantiates.
public class EffectList
{
  public class EffectData
  {
    public GameObject m_prefab;
    public bool m_enabled = true;
  }

  public EffectData[] m_effectPrefabs = new EffectData[0];

  // Names of every prefab made by any EffectList, in order (for tests).
  public static readonly List<string> s_created = new List<string>();

  public GameObject[] Create(Vector3 basePos, Quaternion baseRot, Transform baseParent = null, float scale = 1f, int variant = -1)
  {
    var made = new List<GameObject>();
    if (m_effectPrefabs == null) return made.ToArray();
    foreach (var data in m_effectPrefabs)
    {
      if (data == null || !data.m_enabled || data.m_prefab == null) continue;
      GameObject go = UnityEngine.Object.Instantiate(data.m_prefab, basePos, baseRot);
      lock (s_created) s_created.Add(data.m_prefab.name);
      made.Add(go);
    }
    return made.ToArray();
  }
}

public class StatusEffect : ScriptableObject
{
  public float m_ttl;
  public float m_time;

  // The hash of the asset's name, as the game keys status effects.
  public int NameHash() => (name ?? "").GetStableHashCode();

  public virtual void UpdateStatusEffect(float dt)
  {
    m_time += dt;
  }

  public virtual bool IsDone() => m_ttl > 0f && m_time > m_ttl;

  public void ResetTime() => m_time = 0f;

  // A copy for one character (keeps the name, so the hash stays the same).
  public StatusEffect Clone()
  {
    var clone = (StatusEffect)UnityEngine.Object.Instantiate((UnityEngine.Object)this);
    clone.name = name;
    return clone;
  }
}

public class SE_Stats : StatusEffect
{
}

public class EffectArea : MonoBehaviour
{
  [Flags]
  public enum Type
  {
    None = 0,
    Heat = 1,
    Fire = 2,
    PlayerBase = 4,
    Burning = 8,
    Teleport = 16,
    NoMonsters = 32,
    WarmCozyArea = 64,
    PrivateProperty = 128
  }

  public static readonly List<EffectArea> s_allAreas = new List<EffectArea>();

  public Type m_type = Type.None;
  public string m_statusEffect = "";
  public int m_statusEffectHash;
  public bool m_playerOnly;
  // The area's reach around its position (the game's trigger collider).
  public float m_radius = 5f;
  public List<Character> m_collidedWithCharacter = new List<Character>();
  private SphereCollider m_sphere;

  public void Awake()
  {
    if (!string.IsNullOrEmpty(m_statusEffect)) m_statusEffectHash = m_statusEffect.GetStableHashCode();
    m_sphere = GetComponent<SphereCollider>();
  }

  public void OnEnable()
  {
    if (!s_allAreas.Contains(this)) s_allAreas.Add(this);
  }

  public void OnDisable()
  {
    s_allAreas.Remove(this);
  }

  public void OnDestroy()
  {
    s_allAreas.Remove(this);
  }

  // The reach: a SphereCollider's radius when the area has one, else m_radius.
  public float GetRadius() => m_sphere != null ? m_sphere.radius : m_radius;

  public bool Contains(Vector3 point, float radius = 0f)
  {
    return Vector3.Distance(transform.position, point) <= GetRadius() + radius;
  }

  // The first active area of one of the given types that reaches the point.
  public static EffectArea IsPointInsideArea(Vector3 p, Type type, float radius = 0f)
  {
    foreach (var area in s_allAreas)
    {
      if (area == null || !area.isActiveAndEnabled) continue;
      if ((area.m_type & type) == 0) continue;
      if (area.Contains(p, radius)) return area;
    }
    return null;
  }

  public void FixedUpdate()
  {
    CustomFixedUpdate(Time.fixedDeltaTime);
  }

  // Characters within reach join the list (those who left it are dropped) and get the area's
  // status effect. Destroyed characters are skipped but stay listed, as in the game.
  [MethodImpl(MethodImplOptions.NoInlining)]
  public void CustomFixedUpdate(float deltaTime)
  {
    m_collidedWithCharacter.RemoveAll(c => !ReferenceEquals(c, null) && c != null && !Contains(c.transform.position));
    foreach (var character in Character.s_characters)
    {
      if (character == null || m_collidedWithCharacter.Contains(character)) continue;
      if (Contains(character.transform.position)) m_collidedWithCharacter.Add(character);
    }
    if (m_statusEffectHash == 0) return;
    foreach (var character in m_collidedWithCharacter)
    {
      if (character == null) continue;
      if (m_playerOnly && !character.IsPlayer()) continue;
      if (!character.IsOwner()) continue;
      character.GetSEMan()?.AddStatusEffect(m_statusEffectHash, true);
    }
  }
}
