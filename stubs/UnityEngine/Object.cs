// Stand-in for Unity's Object, ScriptableObject, FindObjectsSortMode and the attributes SerializeField, Range and RequireComponent (UnityEngine), written from this project's callers; not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
  public enum FindObjectsSortMode
  {
    None,
    InstanceID
  }

  public class Object
  {
    internal bool m_destroyed;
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
      return RuntimeHelpers.GetHashCode(this);
    }

    public override string ToString()
    {
      return (name ?? "") + " (" + GetType().FullName + ")";
    }

    // ---- Destroy ----

    public static void Destroy(Object obj)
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
          // Marks the object destroyed at once, whereas Unity delays Destroy until the end of the
          // current frame.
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

    private static Object InstantiateCore(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
    {
      if (IsNull(original))
      {
        throw new ArgumentException("The Object you want to instantiate is null.");
      }
      GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
      if (sourceGo == null)
      {
        // A non-GameObject asset (Material, ScriptableObject...): a shallow copy whose collections are new.
        Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
        CopyFieldsInto(original, copy, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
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
        clone.m_destroyed = false;
        if (clone is Behaviour b)
        {
          b.ResetLifecycle();
        }
        if (clone is GameObject g)
        {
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

      bool asAsset = parent != null && parent.gameObject.m_isAsset;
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

    private static FieldInfo[] AllInstanceFields(Type type)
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

    /// <summary>
    /// Copies every instance field, public or private, serialized or not; Unity's Instantiate
    /// copies only serialized fields. Objects that are not arrays, List, HashSet or Dictionary are
    /// shared with the original rather than copied, and each collection is copied one level deep.
    /// </summary>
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

    // Active scene objects in the order they came into the scene (the project only asks for None).
    public static T[] FindObjectsByType<T>(FindObjectsSortMode sortMode) where T : Object
    {
      // sortMode is ignored, so InstanceID gives the same order as None; Unity sorts by instance
      // ID for InstanceID.
      return EngineLoop.SceneObjects<T>().ToArray();
    }
  }

  public class ScriptableObject : Object
  {
    public static T CreateInstance<T>() where T : ScriptableObject
    {
      // Awake and OnEnable are not called here, unlike Unity's CreateInstance.
      var so = (T)Activator.CreateInstance(typeof(T), true);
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
    /// <summary>
    /// min and max are dropped; Unity's RangeAttribute keeps them in its min and max fields.
    /// </summary>
    public RangeAttribute(float min, float max)
    {
    }
  }

  // Components named here are added along with the component that carries the attribute.
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
  public sealed class RequireComponent : Attribute
  {
    public Type m_Type0;

    /// <summary>
    /// Only the one-type form exists; Unity also has two- and three-type constructors, filling
    /// m_Type1 and m_Type2.
    /// </summary>
    public RequireComponent(Type requiredComponent)
    {
      m_Type0 = requiredComponent;
    }
  }
}
