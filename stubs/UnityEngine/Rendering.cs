// Stand-in for Unity's rendering types: Renderer, MeshRenderer, Shader, Material, Texture, Texture2D, Light, ParticleSystem, Animator,
// Canvas, CanvasRenderer, Gizmos and their enums (UnityEngine); nothing is drawn.
using System;
using System.Collections.Generic;
using StbImageSharp;

namespace UnityEngine
{
  public enum FilterMode
  {
    Point,
    Bilinear,
    Trilinear
  }

  public enum LightShadows
  {
    None,
    Hard,
    Soft
  }

  public enum RenderMode
  {
    ScreenSpaceOverlay,
    ScreenSpaceCamera,
    WorldSpace
  }

  public class Renderer : Component
  {
    private Material[] m_materials = new Material[0];
    private bool m_instanced;

    public bool enabled { get; set; } = true;

    public Material sharedMaterial
    {
      get => m_materials.Length > 0 ? m_materials[0] : null;
      set
      {
        if (m_materials.Length == 0)
        {
          m_materials = new Material[1];
        }
        m_materials[0] = value;
      }
    }

    public Material[] sharedMaterials
    {
      get => (Material[])m_materials.Clone();
      set => m_materials = value == null ? new Material[0] : (Material[])value.Clone();
    }

    // Like Unity: the first access gives this renderer its own copies of its materials.
    public Material material
    {
      get
      {
        Instance();
        return sharedMaterial;
      }
    }

    private void Instance()
    {
      if (m_instanced)
      {
        return;
      }
      m_instanced = true;
      for (int i = 0; i < m_materials.Length; i++)
      {
        if (m_materials[i])
        {
          m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
        }
      }
    }
  }

  public class MeshRenderer : Renderer
  {
  }

  // Only the property-name ids that materials use.
  public sealed class Shader : Object
  {
    private static readonly Dictionary<string, int> s_ids = new Dictionary<string, int>();
    private static readonly List<string> s_names = new List<string>();

    public static int PropertyToID(string name)
    {
      lock (s_ids)
      {
        if (!s_ids.TryGetValue(name, out int id))
        {
          id = s_names.Count + 1;
          s_ids[name] = id;
          s_names.Add(name);
        }
        return id;
      }
    }

    internal static string IDToName(int id)
    {
      lock (s_ids)
      {
        return id >= 1 && id <= s_names.Count ? s_names[id - 1] : "#" + id;
      }
    }
  }

  // A material is its main texture and its named float and colour properties. Bundle JSON sets them through
  // "mainTexture" and the fields "floats" and "colors" (name -> value), e.g. "floats": { "_RippleDistance": 1 }.
  public class Material : Object
  {
    internal Dictionary<string, float> floats = new Dictionary<string, float>();
    internal Dictionary<string, Color> colors = new Dictionary<string, Color>();

    internal Material()
    {
      name = "";
    }

    public Material(Material source)
    {
      name = source.name;
      mainTexture = source.mainTexture;
      floats = new Dictionary<string, float>(source.floats);
      colors = new Dictionary<string, Color>(source.colors);
    }

    public Texture mainTexture { get; set; }

    /// <summary>
    /// True here only for names set through SetFloat or SetColor, or copied from a source material;
    /// Unity's HasProperty answers from the material's shader instead.
    /// </summary>
    public bool HasProperty(string name)
    {
      return floats.ContainsKey(name) || colors.ContainsKey(name);
    }

    public void SetFloat(string name, float value) => floats[name] = value;

    public void SetFloat(int nameID, float value) => SetFloat(Shader.IDToName(nameID), value);

    public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;

    public void SetColor(string name, Color value) => colors[name] = value;
  }

  public class Texture : Object
  {
    public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

    public int anisoLevel { get; set; } = 1;

    public int width { get; set; }

    public int height { get; set; }
  }

  public class Texture2D : Texture
  {
    internal Texture2D() : this(2, 2)
    {
    }

    public Texture2D(int width, int height)
    {
      name = "";
      this.width = width;
      this.height = height;
    }

    // Decodes PNG/JPG/... with StbImageSharp; the texture takes the image's size. False for data that is no image.
    public bool LoadImage(byte[] data)
    {
      if (data == null || data.Length == 0)
      {
        return false;
      }
      try
      {
        ImageResult image = ImageResult.FromMemory(data, ColorComponents.RedGreenBlueAlpha);
        // This stub keeps only the decoded size; Unity's LoadImage also loads the pixels into the
        // texture.
        width = image.Width;
        height = image.Height;
        return true;
      }
      catch (Exception)
      {
        return false;
      }
    }
  }

  public sealed class Light : Behaviour
  {
    public float intensity { get; set; } = 1f;

    public float range { get; set; } = 10f;

    public LightShadows shadows { get; set; }
  }

  public sealed class ParticleSystem : Component
  {
  }

  public class Animator : Behaviour
  {
    private readonly Dictionary<string, bool> m_bools = new Dictionary<string, bool>();

    public bool GetBool(string name) => m_bools.TryGetValue(name, out bool b) && b;

    public void SetBool(string name, bool value) => m_bools[name] = value;
  }

  public sealed class Canvas : Behaviour
  {
    public RenderMode renderMode { get; set; }

    public float scaleFactor { get; set; } = 1f;
  }

  public sealed class CanvasRenderer : Component
  {
  }

  public static class Gizmos
  {
    public static Color color { get; set; } = Color.white;

    public static void DrawWireSphere(Vector3 center, float radius)
    {
    }

    public static void DrawLine(Vector3 from, Vector3 to)
    {
    }
  }
}
