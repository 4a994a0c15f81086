// Stand-in for Unity's Object, ScriptableObject and the field attributes (UnityEngine), written from this project's callers; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace UnityEngine
{
  public enum FindObjectsSortMode
  {
    None,
    InstanceID
  }

  public enum FindObjectsInactive
  {
    Exclude,
    Include
  }

  public class Object
  {
    private static int s_nextId;

    internal int m_instanceId;
    internal bool m_destroyed;

    public Object()
    {
      m_instanceId = Interlocked.Increment(ref s_nextId);
    }

    internal string m_objectName;

    public virtual string name
    {
      get => m_objectName;
      set => m_objectName = value;
    }

    internal static bool IsNull(Object o)
    {
      return o is null || o.m_destroyed;
    }

    public static implicit operator bool(Object o)
    {
      return !IsNull(o);
    }

    public static bool operator ==(Object a, Object b)
    {
      bool aNull = IsNull(a);
      bool bNull = IsNull(b);
      if (aNull || bNull)
      {
        return aNull && bNull;
      }
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b)
    {
      return !(a == b);
    }

    public override bool Equals(object other)
    {
      if (other is null)
      {
        return m_destroyed;
      }
      if (other is Object o)
      {
        return this == o;
      }
      return false;
    }

    public override int GetHashCode()
    {
      return m_instanceId;
    }

    public override string ToString()
    {
      return (name ?? "") + " (" + GetType().FullName + ")";
    }

    // ---- Destroy ----

    public static void Destroy(Object obj)
    {
      DestroyNow(obj);
    }

    public static void DontDestroyOnLoad(Object target)
    {
    }

    internal static void DestroyNow(Object obj)
    {
      if (IsNull(obj))
      {
        return;
      }
      switch (obj)
      {
        case GameObject go:
          go.DestroyHierarchy();
          break;
        case Transform t:
          Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead: " + t.name);
          break;
        case Component c:
          c.DestroyComponent();
          break;
        default:
          obj.m_destroyed = true;
          break;
      }
    }

    // ---- Instantiate ----

    public static T Instantiate<T>(T original) where T : Object
    {
      return (T)InstantiateCore(original, null, false, Vector3.zero, Quaternion.identity);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
      return (T)InstantiateCore(original, null, true, position, rotation);
    }

    public static T Instantiate<T>(T original, Transform parent) where T : Object
    {
      return (T)InstantiateCore(original, parent, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original)
    {
      return InstantiateCore(original, null, false, Vector3.zero, Quaternion.identity);
    }

    internal static Object InstantiateCore(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation, bool asAsset = false)
    {
      if (IsNull(original))
      {
        throw new ArgumentException("The Object you want to instantiate is null.");
      }
      GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
      if (sourceGo == null)
      {
        Object copy = CloneFields(original, null);
        copy.name = original.name + "(Clone)";
        return copy;
      }

      var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
      var sources = new List<Object>();
      CollectHierarchy(sourceGo, sources);
      foreach (Object src in sources)
      {
        Object clone = (Object)RuntimeHelpers.GetUninitializedObject(src.GetType());
        map[src] = clone;
      }
      foreach (Object src in sources)
      {
        Object clone = (Object)map[src];
        CopyFieldsInto(src, clone, map);
        clone.m_instanceId = Interlocked.Increment(ref s_nextId);
        clone.m_destroyed = false;
        if (clone is Behaviour b)
        {
          b.ResetLifecycle();
        }
        if (clone is GameObject g)
        {
          g.m_isAsset = false;
          g.m_inSceneList = false;
        }
      }

      GameObject root = (GameObject)map[sourceGo];
      root.name = sourceGo.name + "(Clone)";
      Transform rootT = root.transform;
      rootT.m_parent = null;
      if (parent != null)
      {
        rootT.m_parent = parent;
        parent.m_children.Add(rootT);
      }
      if (placed)
      {
        rootT.position = position;
        rootT.rotation = rotation;
      }

      asAsset |= parent != null && parent.gameObject.m_isAsset;
      foreach (Object src in sources)
      {
        if (map[src] is GameObject g)
        {
          g.m_isAsset = asAsset;
          if (!asAsset)
          {
            EngineLoop.RegisterGameObject(g);
          }
        }
      }
      if (!asAsset)
      {
        root.RefreshLifecycle();
      }
      if (original is Component oc)
      {
        return (Object)map[oc];
      }
      return root;
    }

    private static void CollectHierarchy(GameObject go, List<Object> into)
    {
      into.Add(go);
      foreach (Component c in go.m_components)
      {
        into.Add(c);
      }
      foreach (Transform child in go.transform.m_children)
      {
        CollectHierarchy(child.gameObject, into);
      }
    }

    private static readonly Dictionary<Type, FieldInfo[]> s_fieldCache = new Dictionary<Type, FieldInfo[]>();

    internal static FieldInfo[] AllInstanceFields(Type type)
    {
      lock (s_fieldCache)
      {
        if (s_fieldCache.TryGetValue(type, out FieldInfo[] cached))
        {
          return cached;
        }
        var list = new List<FieldInfo>();
        for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
        {
          list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
        }
        FieldInfo[] result = list.ToArray();
        s_fieldCache[type] = result;
        return result;
      }
    }

    // A shallow copy of a non-GameObject asset (Material, ScriptableObject...): collections are new.
    internal static Object CloneFields(Object src, Dictionary<object, object> map)
    {
      Object clone = (Object)RuntimeHelpers.GetUninitializedObject(src.GetType());
      CopyFieldsInto(src, clone, map ?? new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
      clone.m_instanceId = Interlocked.Increment(ref s_nextId);
      clone.m_destroyed = false;
      return clone;
    }

    private static void CopyFieldsInto(object src, object dst, Dictionary<object, object> map)
    {
      foreach (FieldInfo f in AllInstanceFields(src.GetType()))
      {
        f.SetValue(dst, CopyValue(f.GetValue(src), map));
      }
    }

    private static object Remap(object value, Dictionary<object, object> map)
    {
      if (value != null && map.TryGetValue(value, out object mapped))
      {
        return mapped;
      }
      return value;
    }

    private static object CopyValue(object value, Dictionary<object, object> map)
    {
      if (value == null)
      {
        return null;
      }
      if (value is Object)
      {
        return Remap(value, map);
      }
      Type type = value.GetType();
      if (type.IsArray)
      {
        Array src = (Array)value;
        Array copy = (Array)src.Clone();
        if (!type.GetElementType().IsValueType && src.Rank == 1)
        {
          for (int i = 0; i < src.Length; i++)
          {
            copy.SetValue(Remap(src.GetValue(i), map), i);
          }
        }
        return copy;
      }
      if (type.IsGenericType)
      {
        Type def = type.GetGenericTypeDefinition();
        if (def == typeof(List<>) || def == typeof(HashSet<>))
        {
          object copy = Activator.CreateInstance(type);
          MethodInfo add = type.GetMethod("Add");
          foreach (object item in (IEnumerable)value)
          {
            add.Invoke(copy, new[] { Remap(item, map) });
          }
          return copy;
        }
        if (def == typeof(Dictionary<,>))
        {
          var copy = (IDictionary)Activator.CreateInstance(type);
          foreach (DictionaryEntry e in (IDictionary)value)
          {
            copy[Remap(e.Key, map)] = Remap(e.Value, map);
          }
          return copy;
        }
      }
      return value;
    }

    // ---- Finding ----

    public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
    {
      return FindObjectsByType<T>(FindObjectsInactive.Exclude, sortMode);
    }

    public static T[] FindObjectsByType<T>(FindObjectsInactive findObjectsInactive, FindObjectsSortMode sortMode) where T : Object
    {
      IEnumerable<T> found = EngineLoop.SceneObjects<T>(findObjectsInactive == FindObjectsInactive.Include);
      if (sortMode == FindObjectsSortMode.InstanceID)
      {
        found = found.OrderBy(o => o.m_instanceId);
      }
      return found.ToArray();
    }
  }

  public class ScriptableObject : Object
  {
    public static T CreateInstance<T>() where T : ScriptableObject
    {
      return (T)CreateInstance(typeof(T));
    }

    public static ScriptableObject CreateInstance(Type type)
    {
      var so = (ScriptableObject)Activator.CreateInstance(type, true);
      so.name = "";
      return so;
    }
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class SerializeField : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Field)]
  public sealed class RangeAttribute : Attribute
  {
    public readonly float min;
    public readonly float max;

    public RangeAttribute(float min, float max)
    {
      this.min = min;
      this.max = max;
    }
  }

  // Components named here are added along with the component that carries the attribute.
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public sealed class RequireComponent : Attribute
  {
    public Type m_Type0;
    public Type m_Type1;

    public RequireComponent(Type requiredComponent)
    {
      m_Type0 = requiredComponent;
    }
  }
}
