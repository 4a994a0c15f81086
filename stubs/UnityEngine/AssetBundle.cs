// Stand-in for Unity's AssetBundle (UnityEngine): a bundle is a JSON text (format in README.md) read into prefab assets.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
  public class AssetBundle : Object
  {
    private static readonly List<AssetBundle> s_loaded = new List<AssetBundle>();
    private static readonly List<PendingReference> s_pending = new List<PendingReference>();
    private static readonly Dictionary<(string, Type), Type> s_typeCache = new Dictionary<(string, Type), Type>();

    // Looks up a game prefab for "@prefab:name" references; set by the game stand-in.
    // When it is unset or finds nothing, the assets made by EngineLoop.CreatePrefab are searched by name,
    // and a reference still not found is retried on the next Read, each EngineLoop step and ResolvePending().
    internal static Func<string, GameObject> PrefabResolver;

    internal readonly List<Object> m_assets = new List<Object>();
    private readonly Dictionary<string, Object> m_byName = new Dictionary<string, Object>();

    static AssetBundle()
    {
      EngineLoop.LateStep += () =>
      {
        if (s_pending.Count > 0)
        {
          ResolvePending();
        }
      };
    }

    private AssetBundle()
    {
    }

    // ---- Unity's entry points ----

    public static AssetBundle LoadFromStream(Stream stream)
    {
      return Read(null, stream);
    }

    public T LoadAsset<T>(string name) where T : Object
    {
      return LoadAsset(name, typeof(T)) as T;
    }

    // The asset of that name (also matched without case or as the file name of a path); for a component
    // type, the component on the root of the GameObject asset of that name.
    public Object LoadAsset(string name, Type type)
    {
      if (string.IsNullOrEmpty(name))
      {
        return null;
      }
      string shortName = Path.GetFileNameWithoutExtension(name);
      foreach (Func<Object, bool> match in new Func<Object, bool>[]
               {
                 a => a.name == name,
                 a => string.Equals(a.name, name, StringComparison.OrdinalIgnoreCase),
                 a => string.Equals(a.name, shortName, StringComparison.OrdinalIgnoreCase)
               })
      {
        foreach (Object asset in m_assets)
        {
          if (!asset || !match(asset))
          {
            continue;
          }
          if (type.IsInstanceOfType(asset))
          {
            return asset;
          }
          if (asset is GameObject go && (typeof(Component).IsAssignableFrom(type) || type.IsInterface))
          {
            Component c = go.GetComponent(type);
            if (c)
            {
              return c;
            }
          }
        }
      }
      return null;
    }

    public T[] LoadAllAssets<T>() where T : Object
    {
      return m_assets.Where(a => a).OfType<T>().ToArray();
    }

    // ---- the reader ----

    internal static AssetBundle Read(string name, Stream json)
    {
      JsonDocument doc;
      try
      {
        doc = JsonDocument.Parse(json, new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
      }
      catch (JsonException e)
      {
        Debug.LogError("AssetBundle '" + name + "' is not readable: " + e.Message);
        return null;
      }
      ResolvePending();
      var bundle = new AssetBundle { name = name ?? "" };
      using (doc)
      {
        if (doc.RootElement.ValueKind != JsonValueKind.Object)
        {
          Debug.LogError("AssetBundle '" + name + "': the top level must be a JSON object");
          return null;
        }
        new Reader(bundle).Build(doc.RootElement);
      }
      s_loaded.Add(bundle);
      return bundle;
    }

    // Retries "@prefab:" references that were not found when their bundle was read.
    internal static void ResolvePending()
    {
      foreach (PendingReference p in s_pending.ToArray())
      {
        try
        {
          object value = p.reader.Convert(p.json, MemberType(p.member), p.root);
          SetMember(p.target, p.member, value);
          s_pending.Remove(p);
        }
        catch (UnresolvedReference)
        {
        }
        catch (Exception e)
        {
          s_pending.Remove(p);
          Debug.LogWarning("AssetBundle: " + p.member.DeclaringType?.Name + "." + p.member.Name + ": " + e.Message);
        }
      }
    }

    private sealed class UnresolvedReference : Exception
    {
      public UnresolvedReference(string reference) : base("not found: " + reference)
      {
      }
    }

    private sealed class PendingReference
    {
      public object target;
      public MemberInfo member;
      public JsonElement json;
      public GameObject root;
      public Reader reader;
    }

    private sealed class Reader
    {
      private readonly AssetBundle m_bundle;
      private readonly List<(object target, JsonElement members, GameObject root)> m_members = new List<(object, JsonElement, GameObject)>();

      public Reader(AssetBundle bundle)
      {
        m_bundle = bundle;
      }

      public void Build(JsonElement top)
      {
        foreach (JsonProperty entry in top.EnumerateObject())
        {
          JsonElement e = entry.Value;
          if (e.ValueKind != JsonValueKind.Object)
          {
            Debug.LogWarning("AssetBundle '" + m_bundle.name + "': asset '" + entry.Name + "' is not a JSON object");
            continue;
          }
          Type type = null;
          if (e.TryGetProperty("type", out JsonElement typeName))
          {
            type = ResolveType(typeName.GetString(), typeof(Object));
            if (type == null || !typeof(Object).IsAssignableFrom(type))
            {
              Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown asset type '" + typeName.GetString() + "' for '" + entry.Name + "'");
              continue;
            }
          }
          Object asset;
          if (type == null || type == typeof(GameObject))
          {
            GameObject go = EngineLoop.CreatePrefab(entry.Name);
            BuildGameObject(go, e, go);
            asset = go;
          }
          else
          {
            asset = (Object)Activator.CreateInstance(type, true);
            asset.name = entry.Name;
            EngineLoop.Assets.Add(asset);
            if (e.TryGetProperty("fields", out JsonElement fields))
            {
              m_members.Add((asset, fields, null));
            }
          }
          m_bundle.m_assets.Add(asset);
          m_bundle.m_byName[entry.Name] = asset;
        }
        foreach (var (target, members, root) in m_members)
        {
          SetMembers(target, members, root);
        }
      }

      private void BuildGameObject(GameObject go, JsonElement e, GameObject root)
      {
        bool active = true;
        foreach (JsonProperty p in e.EnumerateObject())
        {
          switch (p.Name)
          {
            case "type":
              break;
            case "position":
              go.transform.localPosition = (Vector3)Convert(p.Value, typeof(Vector3), root);
              break;
            case "rotation":
              go.transform.localRotation = (Quaternion)Convert(p.Value, typeof(Quaternion), root);
              break;
            case "scale":
              go.transform.localScale = (Vector3)Convert(p.Value, typeof(Vector3), root);
              break;
            case "active":
              active = p.Value.GetBoolean();
              break;
            case "layer":
              go.layer = p.Value.ValueKind == JsonValueKind.Number ? p.Value.GetInt32() : LayerMask.NameToLayer(p.Value.GetString());
              if (go.layer < 0)
              {
                Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown layer " + p.Value.GetRawText());
                go.layer = 0;
              }
              break;
            case "tag":
              go.tag = p.Value.GetString();
              break;
            case "components":
              foreach (JsonProperty c in p.Value.EnumerateObject())
              {
                string typeName = c.Name.Split('#')[0];
                Type t = ResolveType(typeName, typeof(Component));
                if (t == null || !typeof(Component).IsAssignableFrom(t))
                {
                  Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown component type '" + typeName + "' on '" + go.name + "'");
                  continue;
                }
                Component comp = go.AddComponent(t);
                if (comp != null && c.Value.ValueKind == JsonValueKind.Object)
                {
                  m_members.Add((comp, c.Value, root));
                }
              }
              break;
            case "children":
              foreach (JsonProperty c in p.Value.EnumerateObject())
              {
                var child = new GameObject(c.Name, true);
                child.transform.SetParent(go.transform, false);
                BuildGameObject(child, c.Value, root);
              }
              break;
            default:
              Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown key '" + p.Name + "' on '" + go.name + "'");
              break;
          }
        }
        if (!active)
        {
          go.SetActive(false);
        }
      }

      private void SetMembers(object target, JsonElement members, GameObject root)
      {
        foreach (JsonProperty p in members.EnumerateObject())
        {
          if (p.Name == "$type")
          {
            continue;
          }
          MemberInfo member = FindMember(target.GetType(), p.Name);
          if (member == null)
          {
            Debug.LogWarning("AssetBundle '" + m_bundle.name + "': " + target.GetType().Name + " has no field or settable property '" + p.Name + "'");
            continue;
          }
          try
          {
            SetMember(target, member, Convert(p.Value, MemberType(member), root));
          }
          catch (UnresolvedReference)
          {
            Debug.Log("AssetBundle '" + m_bundle.name + "': " + target.GetType().Name + "." + p.Name + " waits for " + p.Value.GetRawText());
            s_pending.Add(new PendingReference { target = target, member = member, json = p.Value.Clone(), root = root, reader = this });
          }
          catch (Exception ex)
          {
            Debug.LogWarning("AssetBundle '" + m_bundle.name + "': " + target.GetType().Name + "." + p.Name + " = " + p.Value.GetRawText() + ": " + ex.Message);
          }
        }
      }

      public object Convert(JsonElement e, Type t, GameObject root)
      {
        t = Nullable.GetUnderlyingType(t) ?? t;
        switch (e.ValueKind)
        {
          case JsonValueKind.Null:
            return t.IsValueType ? Activator.CreateInstance(t) : null;
          case JsonValueKind.True:
          case JsonValueKind.False:
            return t == typeof(object) ? e.GetBoolean() : System.Convert.ChangeType(e.GetBoolean(), t, CultureInfo.InvariantCulture);
          case JsonValueKind.Number:
            if (t.IsEnum)
            {
              return Enum.ToObject(t, e.GetInt64());
            }
            if (t == typeof(object) || t == typeof(double))
            {
              return e.GetDouble();
            }
            if (t == typeof(float))
            {
              return (float)e.GetDouble();
            }
            return System.Convert.ChangeType(e.GetDecimal(), t, CultureInfo.InvariantCulture);
          case JsonValueKind.String:
            return ConvertString(e.GetString(), t, root);
          case JsonValueKind.Array:
            return ConvertArray(e, t, root);
          default:
            return ConvertObject(e, t, root);
        }
      }

      private object ConvertString(string s, Type t, GameObject root)
      {
        if (t == typeof(string))
        {
          return s;
        }
        if (s.StartsWith("@", StringComparison.Ordinal))
        {
          return Adapt(ResolveReference(s, root), t, s);
        }
        if (t.IsEnum)
        {
          return Enum.Parse(t, s, true);
        }
        if (t == typeof(object))
        {
          return s;
        }
        if (t == typeof(Type))
        {
          return ResolveType(s, typeof(object));
        }
        if ((t == typeof(Color) || t == typeof(Color32)) && s.StartsWith("#", StringComparison.Ordinal))
        {
          string hex = s.Substring(1);
          byte Part(int i) => hex.Length >= i * 2 + 2 ? byte.Parse(hex.Substring(i * 2, 2), NumberStyles.HexNumber) : (byte)255;
          var c32 = new Color32(Part(0), Part(1), Part(2), Part(3));
          return t == typeof(Color) ? (object)(Color)c32 : c32;
        }
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
      }

      private Object ResolveReference(string s, GameObject root)
      {
        if (s == "@")
        {
          return root;
        }
        if (s.StartsWith("@asset:", StringComparison.Ordinal))
        {
          string n = s.Substring(7);
          if (m_bundle.m_byName.TryGetValue(n, out Object asset))
          {
            return asset;
          }
          Debug.LogWarning("AssetBundle '" + m_bundle.name + "': no asset '" + n + "' for " + s);
          return null;
        }
        if (s.StartsWith("@prefab:", StringComparison.Ordinal))
        {
          string n = s.Substring(8);
          GameObject prefab = PrefabResolver?.Invoke(n);
          if (prefab)
          {
            return prefab;
          }
          Object asset = EngineLoop.FindAsset<Object>(n);
          if (asset)
          {
            return asset;
          }
          throw new UnresolvedReference(s);
        }
        Transform found = root.transform.Find(s.Substring(1));
        if (found == null)
        {
          Debug.LogWarning("AssetBundle '" + m_bundle.name + "': no child '" + s.Substring(1) + "' under '" + root.name + "'");
          return null;
        }
        return found.gameObject;
      }

      // Gives the object as the member's type: the GameObject, its Transform, or its component of that type.
      private object Adapt(Object obj, Type t, string reference)
      {
        if (obj == null)
        {
          return null;
        }
        if (t.IsInstanceOfType(obj))
        {
          return obj;
        }
        GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
        if (go != null)
        {
          if (t == typeof(GameObject))
          {
            return go;
          }
          if (typeof(Component).IsAssignableFrom(t) || t.IsInterface)
          {
            Component c = go.GetComponent(t);
            if (c == null)
            {
              Debug.LogWarning("AssetBundle '" + m_bundle.name + "': " + reference + " has no " + t.Name);
            }
            return c;
          }
        }
        throw new InvalidCastException(reference + " is a " + obj.GetType().Name + ", not a " + t.Name);
      }

      private object ConvertArray(JsonElement e, Type t, GameObject root)
      {
        int n = e.GetArrayLength();
        float F(int i) => i < n ? (float)e[i].GetDouble() : 0f;
        if (t == typeof(Vector3))
        {
          return new Vector3(F(0), F(1), F(2));
        }
        if (t == typeof(Vector2))
        {
          return new Vector2(F(0), F(1));
        }
        if (t == typeof(Quaternion))
        {
          return n == 4 ? new Quaternion(F(0), F(1), F(2), F(3)) : Quaternion.Euler(F(0), F(1), F(2));
        }
        if (t == typeof(Color))
        {
          return new Color(F(0), F(1), F(2), n > 3 ? F(3) : 1f);
        }
        if (t == typeof(Color32))
        {
          return new Color32((byte)F(0), (byte)F(1), (byte)F(2), n > 3 ? (byte)F(3) : (byte)255);
        }
        if (t.IsArray)
        {
          Type elem = t.GetElementType();
          Array arr = Array.CreateInstance(elem, n);
          for (int i = 0; i < n; i++)
          {
            arr.SetValue(Convert(e[i], elem, root), i);
          }
          return arr;
        }
        if (t.IsGenericType)
        {
          Type def = t.GetGenericTypeDefinition();
          Type elem = t.GetGenericArguments()[0];
          Type concrete = def == typeof(HashSet<>) || def == typeof(ISet<>) ? typeof(HashSet<>).MakeGenericType(elem)
            : t.IsInterface || def == typeof(List<>) ? typeof(List<>).MakeGenericType(elem) : t;
          object list = Activator.CreateInstance(concrete);
          MethodInfo add = concrete.GetMethod("Add", new[] { elem });
          foreach (JsonElement item in e.EnumerateArray())
          {
            add.Invoke(list, new[] { Convert(item, elem, root) });
          }
          return list;
        }
        if (t == typeof(object))
        {
          return e.EnumerateArray().Select(item => Convert(item, typeof(object), root)).ToArray();
        }
        throw new InvalidCastException("a JSON array cannot be a " + t.Name);
      }

      private object ConvertObject(JsonElement e, Type t, GameObject root)
      {
        if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(IDictionary<,>)))
        {
          Type[] args = t.GetGenericArguments();
          var dict = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(args));
          foreach (JsonProperty p in e.EnumerateObject())
          {
            object key = ConvertString(p.Name, args[0], root);
            dict[key] = Convert(p.Value, args[1], root);
          }
          return dict;
        }
        Type actual = t;
        if (e.TryGetProperty("$type", out JsonElement typeName))
        {
          actual = ResolveType(typeName.GetString(), t);
          if (actual == null || !t.IsAssignableFrom(actual))
          {
            throw new InvalidCastException("unknown $type '" + typeName.GetString() + "' for " + t.Name);
          }
        }
        if (actual.IsAbstract || actual.IsInterface || actual == typeof(object))
        {
          throw new InvalidCastException("cannot create an instance of " + actual.Name + " (give \"$type\")");
        }
        object instance = actual.IsValueType ? Activator.CreateInstance(actual) : Activator.CreateInstance(actual, true);
        SetMembers(instance, e, root);
        return instance;
      }
    }

    // ---- reflection helpers ----

    private static MemberInfo FindMember(Type type, string name)
    {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
      {
        FieldInfo f = t.GetField(name, flags);
        if (f != null)
        {
          return f;
        }
        PropertyInfo p = t.GetProperty(name, flags);
        if (p != null && p.GetIndexParameters().Length == 0)
        {
          if (p.GetSetMethod(true) != null)
          {
            return p;
          }
          FieldInfo backing = t.GetField("<" + name + ">k__BackingField", flags);
          if (backing != null)
          {
            return backing;
          }
        }
      }
      return null;
    }

    private static Type MemberType(MemberInfo m)
    {
      return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
    }

    private static void SetMember(object target, MemberInfo m, object value)
    {
      if (m is FieldInfo f)
      {
        f.SetValue(target, value);
      }
      else
      {
        ((PropertyInfo)m).SetValue(target, value);
      }
    }

    // A type by full name, or by simple name over the loaded assemblies (types deriving from preferBase first,
    // then the global namespace, then UnityEngine/TMPro).
    internal static Type ResolveType(string name, Type preferBase)
    {
      if (string.IsNullOrEmpty(name))
      {
        return null;
      }
      lock (s_typeCache)
      {
        if (s_typeCache.TryGetValue((name, preferBase), out Type cached))
        {
          return cached;
        }
      }
      var candidates = new List<Type>();
      foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
      {
        if (asm.IsDynamic)
        {
          continue;
        }
        Type[] types;
        try
        {
          types = asm.GetTypes();
        }
        catch (ReflectionTypeLoadException ex)
        {
          types = ex.Types.Where(x => x != null).ToArray();
        }
        foreach (Type t in types)
        {
          if (t.FullName == name || t.FullName?.Replace('+', '.') == name || t.Name == name)
          {
            candidates.Add(t);
          }
        }
      }
      Type best = candidates
        .OrderBy(t => t.FullName == name ? 0 : 1)
        .ThenBy(t => preferBase.IsAssignableFrom(t) ? 0 : 1)
        .ThenBy(t => t.Namespace == null ? 0 : t.Namespace.StartsWith("UnityEngine", StringComparison.Ordinal) || t.Namespace == "TMPro" ? 1 : 2)
        .FirstOrDefault();
      if (best != null)
      {
        lock (s_typeCache)
        {
          s_typeCache[(name, preferBase)] = best;
        }
      }
      return best;
    }
  }
}
