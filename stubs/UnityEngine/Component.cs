// Stand-in for Unity's Component, Behaviour, MonoBehaviour and coroutine yield types (UnityEngine), written from this project's callers; not the real engine.
using System;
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

    public string tag
    {
      get => m_gameObject?.tag;
      set => m_gameObject.tag = value;
    }

    public bool CompareTag(string tag)
    {
      return m_gameObject.CompareTag(tag);
    }

    public T GetComponent<T>()
    {
      return m_gameObject.GetComponent<T>();
    }

    public Component GetComponent(Type type)
    {
      return m_gameObject.GetComponent(type);
    }

    public bool TryGetComponent<T>(out T component)
    {
      return m_gameObject.TryGetComponent(out component);
    }

    public T[] GetComponents<T>()
    {
      return m_gameObject.GetComponents<T>();
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
      return m_gameObject.GetComponentInChildren<T>(includeInactive);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
      return m_gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public T GetComponentInParent<T>(bool includeInactive = false)
    {
      return m_gameObject.GetComponentInParent<T>(includeInactive);
    }

    public T[] GetComponentsInParent<T>(bool includeInactive = false)
    {
      return m_gameObject.GetComponentsInParent<T>(includeInactive);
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
    internal bool m_enabled = true;
    internal bool m_awoken;
    internal bool m_live;
    internal bool m_started;
    internal bool m_inLoopList;

    public bool enabled
    {
      get => m_enabled;
      set
      {
        if (m_enabled == value)
        {
          return;
        }
        m_enabled = value;
        if (m_gameObject is not null && !m_destroyed)
        {
          Refresh(!m_gameObject.m_isAsset && m_gameObject.activeInHierarchy);
        }
      }
    }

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
      bool shouldLive = goActive && m_enabled && m_awoken;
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
      EngineLoop.StopCoroutines(this, null);
      EngineLoop.CancelInvokes(this, null);
      m_destroyed = true;
    }
  }

  public class MonoBehaviour : Behaviour
  {
    public static void print(object message)
    {
      Debug.Log(message);
    }

    public void Invoke(string methodName, float time)
    {
      EngineLoop.AddInvoke(this, methodName, time, -1f);
    }

    public void InvokeRepeating(string methodName, float time, float repeatRate)
    {
      EngineLoop.AddInvoke(this, methodName, time, repeatRate);
    }

    public void CancelInvoke()
    {
      EngineLoop.CancelInvokes(this, null);
    }

    public void CancelInvoke(string methodName)
    {
      EngineLoop.CancelInvokes(this, methodName);
    }

    public bool IsInvoking()
    {
      return EngineLoop.IsInvoking(this, null);
    }

    public bool IsInvoking(string methodName)
    {
      return EngineLoop.IsInvoking(this, methodName);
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

    public void StopCoroutine(IEnumerator routine)
    {
      EngineLoop.StopCoroutines(this, routine);
    }

    public void StopAllCoroutines()
    {
      EngineLoop.StopCoroutines(this, null);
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

  public sealed class WaitForEndOfFrame : YieldInstruction
  {
  }

  public sealed class WaitForFixedUpdate : YieldInstruction
  {
  }

  public abstract class CustomYieldInstruction : IEnumerator
  {
    public abstract bool keepWaiting { get; }

    public object Current => null;

    public bool MoveNext()
    {
      return keepWaiting;
    }

    public void Reset()
    {
    }
  }

  public sealed class WaitUntil : CustomYieldInstruction
  {
    private readonly Func<bool> m_predicate;

    public WaitUntil(Func<bool> predicate)
    {
      m_predicate = predicate;
    }

    public override bool keepWaiting => !m_predicate();
  }

  public sealed class WaitWhile : CustomYieldInstruction
  {
    private readonly Func<bool> m_predicate;

    public WaitWhile(Func<bool> predicate)
    {
      m_predicate = predicate;
    }

    public override bool keepWaiting => m_predicate();
  }

  // A running coroutine: a stack of enumerators (nested IEnumerators run inside it).
  public sealed class Coroutine : YieldInstruction
  {
    internal MonoBehaviour m_owner;
    internal IEnumerator m_root;
    internal readonly System.Collections.Generic.Stack<IEnumerator> m_stack = new System.Collections.Generic.Stack<IEnumerator>();
    internal double m_waitUntil;
    internal Coroutine m_waitFor;
    internal int m_frame;
    internal bool m_done;
  }
}
