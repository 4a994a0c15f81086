// Stand-in for Unity's Component, Behaviour, MonoBehaviour and coroutine yield types (UnityEngine), written from this project's callers; not the real engine.
using System.Collections;

namespace UnityEngine
{
  public class Component : Object
  {
    internal GameObject m_gameObject;

    public GameObject gameObject => m_gameObject;

    public Transform transform => m_gameObject?.m_transform;

    public override string name
    {
      get => m_gameObject?.name;
      set
      {
        if (m_gameObject is not null)
        {
          m_gameObject.name = value;
        }
      }
    }

    public T GetComponent<T>()
    {
      return m_gameObject.GetComponent<T>();
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
      return m_gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public T GetComponentInParent<T>(bool includeInactive = false)
    {
      return m_gameObject.GetComponentInParent<T>(includeInactive);
    }

    internal void DestroyComponent()
    {
      if (this is Behaviour b)
      {
        b.DestroyBehaviour();
      }
      m_destroyed = true;
      m_gameObject?.m_components.Remove(this);
    }
  }

  public class Behaviour : Component
  {
    internal bool m_awoken;
    internal bool m_live;
    internal bool m_started;
    internal bool m_inLoopList;

    public bool isActiveAndEnabled => m_live && !m_destroyed;

    internal void ResetLifecycle()
    {
      m_awoken = false;
      m_live = false;
      m_started = false;
      m_inLoopList = false;
    }

    // goActive: the object is in the scene and active in hierarchy.
    internal void Refresh(bool goActive)
    {
      if (m_destroyed)
      {
        return;
      }
      if (goActive && !m_awoken)
      {
        m_awoken = true;
        EngineLoop.Call(this, "Awake");
        if (m_destroyed || m_gameObject.m_destroyed)
        {
          return;
        }
        goActive = !m_gameObject.m_isAsset && m_gameObject.activeInHierarchy;
      }
      bool shouldLive = goActive && m_awoken;
      if (shouldLive && !m_live)
      {
        m_live = true;
        EngineLoop.Call(this, "OnEnable");
      }
      else if (!shouldLive && m_live)
      {
        m_live = false;
        EngineLoop.Call(this, "OnDisable");
      }
    }

    internal void DestroyBehaviour()
    {
      if (m_destroyed)
      {
        return;
      }
      if (m_live)
      {
        m_live = false;
        EngineLoop.Call(this, "OnDisable");
      }
      if (m_awoken)
      {
        EngineLoop.Call(this, "OnDestroy");
      }
      EngineLoop.StopCoroutines(this);
      EngineLoop.CancelInvokes(this);
      m_destroyed = true;
    }
  }

  public class MonoBehaviour : Behaviour
  {
    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
      // A repeatRate of zero or less is accepted here and makes the method run about once per
      // step, where Unity refuses such a rate.
      EngineLoop.AddInvoke(this, methodName, time, repeatRate);
    }

    public Coroutine StartCoroutine(IEnumerator routine)
    {
      return EngineLoop.StartCoroutine(this, routine);
    }

    public void StopCoroutine(Coroutine routine)
    {
      if (routine != null)
      {
        routine.m_done = true;
      }
    }
  }

  public class YieldInstruction
  {
  }

  public sealed class WaitForSeconds : YieldInstruction
  {
    internal readonly float m_Seconds;

    public WaitForSeconds(float seconds)
    {
      m_Seconds = seconds;
    }
  }

  // A running coroutine (EngineLoop advances it).
  public sealed class Coroutine : YieldInstruction
  {
    internal MonoBehaviour m_owner;
    internal IEnumerator m_routine;
    internal double m_waitUntil;
    internal int m_frame;
    internal bool m_done;
  }
}
