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
    private static readonly Dictionary<(string, Type), Type> s_typeCache = new Dictionary<(string, Type), Type>();

    private readonly List<Object> m_assets = new List<Object>();
    private readonly Dictionary<string, Object> m_byName = new Dictionary<string, Object>();

    private AssetBundle()
    {
    }

    // ---- Unity's entry points ----

    public static AssetBundle LoadFromStream(Stream stream)
    {
      // Unlike Unity, which reads a built binary bundle, the stream is parsed here as JSON text
      // with comments and trailing commas allowed, and the bundle gets an empty name. Unreadable
      // text, or a top level that is not an object, logs an error and gives null.
      return Read(null, stream);
    }

    // The asset of exactly that name, when it is a T.
    public T LoadAsset<T>(string name) where T : Object
    {
      // A null name gives null here, where Unity throws. An empty name is looked up like any other
      // key. Matching is exact against the entry names.
      return name != null && m_byName.TryGetValue(name, out Object asset) && asset ? asset as T : null;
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
      return bundle;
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
          Object asset;
          // An entry without a "type" key becomes a prefab GameObject built from its keys. With
          // one, an instance of that Object type is made through its parameterless constructor,
          // public or not, and its "fields" object is kept to be set later.
          if (!e.TryGetProperty("type", out JsonElement typeName))
          {
            GameObject go = EngineLoop.CreatePrefab(entry.Name);
            BuildGameObject(go, e, go);
            asset = go;
          }
          else
          {
            Type type = ResolveType(typeName.GetString(), typeof(Object));
            if (type == null || !typeof(Object).IsAssignableFrom(type))
            {
              Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown asset type '" + typeName.GetString() + "' for '" + entry.Name + "'");
              continue;
            }
            asset = (Object)Activator.CreateInstance(type, true);
            asset.name = entry.Name;
            EngineLoop.Assets.Add(asset);
            if (e.TryGetProperty("fields", out JsonElement fields))
            {
              m_members.Add((asset, fields, null));
            }
          }
          m_bundle.m_assets.Add(asset);
          // If a name appears twice, both assets go into the list, but lookups by name find only
          // the last one.
          m_bundle.m_byName[entry.Name] = asset;
        }
        // Members are set only after every entry exists, so an "@asset:" reference can name an
        // entry that comes later in the text.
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
            case "position":
              go.transform.localPosition = (Vector3)Convert(p.Value, typeof(Vector3), root);
              break;
            case "active":
              active = p.Value.GetBoolean();
              break;
            case "layer":
              // An unknown layer name gives -1; it is warned about and set to 0.
              go.layer = LayerMask.NameToLayer(p.Value.GetString());
              if (go.layer < 0)
              {
                Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown layer " + p.Value.GetRawText());
                go.layer = 0;
              }
              break;
            case "components":
              foreach (JsonProperty c in p.Value.EnumerateObject())
              {
                Type t = ResolveType(c.Name, typeof(Component));
                if (t == null || !typeof(Component).IsAssignableFrom(t))
                {
                  Debug.LogWarning("AssetBundle '" + m_bundle.name + "': unknown component type '" + c.Name + "' on '" + go.name + "'");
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
          MemberInfo member = FindMember(target.GetType(), p.Name);
          if (member == null)
          {
            Debug.LogWarning("AssetBundle '" + m_bundle.name + "': " + target.GetType().Name + " has no field or settable property '" + p.Name + "'");
            continue;
          }
          // A value that does not fit is warned about and skipped.
          try
          {
            SetMember(target, member, Convert(p.Value, MemberType(member), root));
          }
          catch (Exception ex)
          {
            Debug.LogWarning("AssetBundle '" + m_bundle.name + "': " + target.GetType().Name + "." + p.Name + " = " + p.Value.GetRawText() + ": " + ex.Message);
          }
        }
      }

      private object Convert(JsonElement e, Type t, GameObject root)
      {
        t = Nullable.GetUnderlyingType(t) ?? t;
        switch (e.ValueKind)
        {
          case JsonValueKind.Null:
            return t.IsValueType ? Activator.CreateInstance(t) : null;
          case JsonValueKind.True:
          case JsonValueKind.False:
            return System.Convert.ChangeType(e.GetBoolean(), t, CultureInfo.InvariantCulture);
          case JsonValueKind.Number:
            if (t == typeof(float))
            {
              return (float)e.GetDouble();
            }
            // Non-float numbers pass through decimal, so a fraction given to an integer member is
            // rounded to even rather than rejected: 2.5 gives 2 and 1.5 gives 2.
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
        return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
      }

      private Object ResolveReference(string s, GameObject root)
      {
        // "@asset:name" refers to another entry of this bundle. Any other "@path" is looked up
        // with Transform.Find below the prefab root and then fitted to the member's type by Adapt.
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
        Transform found = root.transform.Find(s.Substring(1));
        if (found == null)
        {
          Debug.LogWarning("AssetBundle '" + m_bundle.name + "': no child '" + s.Substring(1) + "' under '" + root.name + "'");
          return null;
        }
        return found.gameObject;
      }

      // Gives the object as the member's type: the object itself, or the GameObject's component of that type.
      private object Adapt(Object obj, Type t, string reference)
      {
        if (obj == null || t.IsInstanceOfType(obj))
        {
          return obj;
        }
        if (obj is GameObject go && typeof(Component).IsAssignableFrom(t))
        {
          Component c = go.GetComponent(t);
          if (c == null)
          {
            Debug.LogWarning("AssetBundle '" + m_bundle.name + "': " + reference + " has no " + t.Name);
          }
          return c;
        }
        throw new InvalidCastException(reference + " is a " + obj.GetType().Name + ", not a " + t.Name);
      }

      private object ConvertArray(JsonElement e, Type t, GameObject root)
      {
        int n = e.GetArrayLength();
        // A Vector3 takes up to three numbers, with missing ones read as 0 and extra ones ignored,
        // so [1, 2] gives (1, 2, 0).
        float F(int i) => i < n ? (float)e[i].GetDouble() : 0f;
        if (t == typeof(Vector3))
        {
          return new Vector3(F(0), F(1), F(2));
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
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
          Type elem = t.GetGenericArguments()[0];
          var list = (IList)Activator.CreateInstance(t);
          foreach (JsonElement item in e.EnumerateArray())
          {
            list.Add(Convert(item, elem, root));
          }
          return list;
        }
        throw new InvalidCastException("a JSON array cannot be a " + t.Name);
      }

      private object ConvertObject(JsonElement e, Type t, GameObject root)
      {
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
        {
          Type[] args = t.GetGenericArguments();
          var dict = (IDictionary)Activator.CreateInstance(t);
          foreach (JsonProperty p in e.EnumerateObject())
          {
            object key = ConvertString(p.Name, args[0], root);
            dict[key] = Convert(p.Value, args[1], root);
          }
          return dict;
        }
        object instance = Activator.CreateInstance(t, true);
        SetMembers(instance, e, root);
        return instance;
      }
    }

    // ---- reflection helpers ----

    private static MemberInfo FindMember(Type type, string name)
    {
      const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
      // FindMember walks from the type up through its base classes and accepts members of any
      // visibility. At each level a field is tried before a settable, non-indexed property.
      for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
      {
        FieldInfo f = t.GetField(name, flags);
        if (f != null)
        {
          return f;
        }
        PropertyInfo p = t.GetProperty(name, flags);
        if (p != null && p.GetIndexParameters().Length == 0 && p.GetSetMethod(true) != null)
        {
          return p;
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
    private static Type ResolveType(string name, Type preferBase)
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
          if (t.FullName == name || t.Name == name)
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
