// Stand-in for Unity's GameObject (UnityEngine), written from this project's callers; not the real engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
  public sealed class GameObject : Object
  {
    internal List<Component> m_components = new List<Component>();
    internal Transform m_transform;
    internal bool m_activeSelf = true;
    internal bool m_isAsset;
    internal bool m_inSceneList;

    /// <summary>
    /// Any int is stored here, where Unity accepts only layers 0 to 31.
    /// </summary>
    public int layer { get; set; }

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name) : this(name, Type.EmptyTypes)
    {
    }

    public GameObject(string name, params Type[] components) : this(name, false, components)
    {
    }

    internal GameObject(string name, bool asset, params Type[] components)
    {
      this.name = name;
      m_isAsset = asset;
      bool rect = components != null && components.Contains(typeof(RectTransform));
      m_transform = rect ? new RectTransform() : new Transform();
      m_transform.m_gameObject = this;
      m_components.Add(m_transform);
      if (!asset)
      {
        EngineLoop.RegisterGameObject(this);
      }
      if (components != null)
      {
        foreach (Type t in components)
        {
          if (t != typeof(Transform) && t != typeof(RectTransform))
          {
            AddComponent(t);
          }
        }
      }
    }

    public Transform transform => m_transform;

    public bool activeSelf => m_activeSelf;

    public bool activeInHierarchy
    {
      get
      {
        if (!m_activeSelf || m_destroyed)
        {
          return false;
        }
        Transform p = m_transform.m_parent;
        return p is null || p.gameObject.activeInHierarchy;
      }
    }

    public void SetActive(bool value)
    {
      if (m_activeSelf == value || m_destroyed)
      {
        return;
      }
      m_activeSelf = value;
      RefreshLifecycle();
    }

    // ---- components ----

    public T AddComponent<T>() where T : Component
    {
      return (T)AddComponent(typeof(T));
    }

    public Component AddComponent(Type componentType)
    {
      // Adding a component to a destroyed object throws InvalidOperationException here, where
      // Unity throws MissingReferenceException.
      if (m_destroyed)
      {
        throw new InvalidOperationException("AddComponent on a destroyed GameObject");
      }
      if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
      {
        Debug.LogError("AddComponent: '" + componentType + "' is not a concrete Component type");
        return null;
      }
      if (typeof(Transform).IsAssignableFrom(componentType))
      {
        if (componentType == typeof(RectTransform) && !(m_transform is RectTransform))
        {
          ReplaceTransformWithRect();
          return m_transform;
        }
        return componentType.IsInstanceOfType(m_transform) ? m_transform : null;
      }
      foreach (RequireComponent req in componentType.GetCustomAttributes<RequireComponent>(true))
      {
        if (GetComponent(req.m_Type0) == null)
        {
          AddComponent(req.m_Type0);
        }
      }
      Component c;
      try
      {
        c = (Component)Activator.CreateInstance(componentType, true);
      }
      catch (TargetInvocationException e) when (e.InnerException != null)
      {
        ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        throw;
      }
      c.m_gameObject = this;
      m_components.Add(c);
      if (!m_isAsset && c is Behaviour b)
      {
        EngineLoop.RegisterBehaviour(b);
        b.Refresh(activeInHierarchy);
      }
      return c;
    }

    internal void ReplaceTransformWithRect()
    {
      Transform old = m_transform;
      var rt = new RectTransform();
      rt.m_gameObject = this;
      rt.m_localPosition = old.m_localPosition;
      rt.m_localRotation = old.m_localRotation;
      rt.m_localScale = old.m_localScale;
      rt.m_parent = old.m_parent;
      rt.m_children = old.m_children;
      foreach (Transform child in rt.m_children)
      {
        child.m_parent = rt;
      }
      if (old.m_parent is not null)
      {
        int i = old.m_parent.m_children.IndexOf(old);
        old.m_parent.m_children[i] = rt;
      }
      m_components[m_components.IndexOf(old)] = rt;
      m_transform = rt;
      old.m_destroyed = true;
    }

    public T GetComponent<T>()
    {
      foreach (Component c in m_components)
      {
        if (!c.m_destroyed && c is T t)
        {
          return t;
        }
      }
      return default;
    }

    public Component GetComponent(Type type)
    {
      foreach (Component c in m_components)
      {
        if (!c.m_destroyed && type.IsInstanceOfType(c))
        {
          return c;
        }
      }
      return null;
    }

    public T[] GetComponents<T>()
    {
      return m_components.Where(c => !c.m_destroyed).OfType<T>().ToArray();
    }

    public T GetComponentInChildren<T>(bool includeInactive = false)
    {
      foreach (GameObject go in Walk(includeInactive))
      {
        T t = go.GetComponent<T>();
        if (t != null)
        {
          return t;
        }
      }
      return default;
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
      var list = new List<T>();
      foreach (GameObject go in Walk(includeInactive))
      {
        list.AddRange(go.GetComponents<T>());
      }
      return list.ToArray();
    }

    public T GetComponentInParent<T>(bool includeInactive = false)
    {
      for (Transform t = m_transform; t is not null; t = t.m_parent)
      {
        GameObject go = t.gameObject;
        if (!includeInactive && !go.activeInHierarchy)
        {
          continue;
        }
        T found = go.GetComponent<T>();
        if (found != null)
        {
          return found;
        }
      }
      return default;
    }

    // Depth-first: this object, then its children in order.
    internal IEnumerable<GameObject> Walk(bool includeInactive)
    {
      if (m_destroyed || (!includeInactive && !activeInHierarchy))
      {
        yield break;
      }
      yield return this;
      foreach (Transform child in m_transform.m_children.ToArray())
      {
        foreach (GameObject go in child.gameObject.Walk(includeInactive))
        {
          yield return go;
        }
      }
    }

    // ---- lifecycle ----

    // Brings Awake/OnEnable/OnDisable of this object and its children in line with their active state.
    internal void RefreshLifecycle()
    {
      if (m_destroyed)
      {
        return;
      }
      bool active = !m_isAsset && activeInHierarchy;
      foreach (Component c in m_components.ToArray())
      {
        if (c is Behaviour b && !b.m_destroyed)
        {
          b.Refresh(active);
        }
      }
      foreach (Transform child in m_transform.m_children.ToArray())
      {
        child.gameObject.RefreshLifecycle();
      }
    }

    // Marks this object and its children as asset (not in the scene) or as scene objects.
    internal void SetAssetFlag(bool asset)
    {
      m_isAsset = asset;
      if (!asset)
      {
        EngineLoop.RegisterGameObject(this);
      }
      foreach (Transform child in m_transform.m_children)
      {
        child.gameObject.SetAssetFlag(asset);
      }
    }

    internal void DestroyHierarchy()
    {
      if (m_destroyed)
      {
        return;
      }
      foreach (Transform child in m_transform.m_children.ToArray())
      {
        child.gameObject.DestroyHierarchy();
      }
      foreach (Component c in m_components.ToArray())
      {
        if (c is Behaviour b)
        {
          b.DestroyBehaviour();
        }
        c.m_destroyed = true;
      }
      m_destroyed = true;
      m_transform.m_parent?.m_children.Remove(m_transform);
    }
  }
}
