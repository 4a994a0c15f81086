// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): graphics build meshes, events call their listeners; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.Events
{
  public delegate void UnityAction();

  public delegate void UnityAction<T0>(T0 arg0);

  public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

  public class UnityEvent
  {
    private readonly List<UnityAction> m_listeners = new List<UnityAction>();

    public void AddListener(UnityAction call) => m_listeners.Add(call);

    public void Invoke()
    {
      foreach (UnityAction a in m_listeners.ToArray())
      {
        a();
      }
    }
  }

  public class UnityEvent<T0>
  {
    private readonly List<UnityAction<T0>> m_listeners = new List<UnityAction<T0>>();

    public void AddListener(UnityAction<T0> call) => m_listeners.Add(call);

    public void Invoke(T0 arg0)
    {
      foreach (UnityAction<T0> a in m_listeners.ToArray())
      {
        a(arg0);
      }
    }
  }
}

namespace UnityEngine.EventSystems
{
  public interface IEventSystemHandler
  {
  }

  public interface IPointerClickHandler : IEventSystemHandler
  {
  }

  public interface IDragHandler : IEventSystemHandler
  {
  }

  public interface IEndDragHandler : IEventSystemHandler
  {
  }

  public class UIBehaviour : MonoBehaviour
  {
  }

  public class EventSystem : UIBehaviour
  {
  }

  public class BaseEventData
  {
    public BaseEventData(EventSystem eventSystem)
    {
    }
  }

  public class PointerEventData : BaseEventData
  {
    public PointerEventData(EventSystem eventSystem) : base(eventSystem)
    {
    }

    public Vector2 delta { get; set; }
  }
}

namespace UnityEngine.UI
{
  public struct UIVertex
  {
    public Vector3 position;
    public Vector3 normal;
    public Color32 color;
    public Vector2 uv0;

    public static UIVertex simpleVert = new UIVertex
    {
      position = Vector3.zero,
      normal = Vector3.back,
      color = new Color32(255, 255, 255, 255),
      uv0 = Vector2.zero
    };
  }

  public class VertexHelper
  {
    internal readonly List<UIVertex> Vertices = new List<UIVertex>();
    internal readonly List<int> Indices = new List<int>();

    public int currentVertCount => Vertices.Count;

    public void Clear()
    {
      Vertices.Clear();
      Indices.Clear();
    }

    public void AddVert(UIVertex v)
    {
      Vertices.Add(v);
    }

    public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
    {
      var v = UIVertex.simpleVert;
      v.position = position;
      v.color = color;
      v.uv0 = uv0;
      Vertices.Add(v);
    }

    public void AddTriangle(int idx0, int idx1, int idx2)
    {
      Indices.Add(idx0);
      Indices.Add(idx1);
      Indices.Add(idx2);
    }
  }

  [RequireComponent(typeof(RectTransform))]
  [RequireComponent(typeof(CanvasRenderer))]
  public abstract class Graphic : UIBehaviour
  {
    private static readonly HashSet<Graphic> s_dirty = new HashSet<Graphic>();
    private Color m_Color = Color.white;
    private Material m_Material;

    static Graphic()
    {
      EngineLoop.LateStep += RebuildDirty;
    }

    protected Graphic()
    {
      SetVerticesDirty();
    }

    public virtual Color color
    {
      get => m_Color;
      set
      {
        m_Color = value;
        SetVerticesDirty();
      }
    }

    public virtual Material material
    {
      get => m_Material;
      set => m_Material = value;
    }

    public RectTransform rectTransform
    {
      get
      {
        if (!(transform is RectTransform))
        {
          gameObject.ReplaceTransformWithRect();
        }
        return (RectTransform)transform;
      }
    }

    public Rect GetPixelAdjustedRect()
    {
      return rectTransform.rect;
    }

    public virtual void SetVerticesDirty()
    {
      lock (s_dirty)
      {
        s_dirty.Add(this);
      }
    }

    protected virtual void OnPopulateMesh(VertexHelper vh)
    {
      Rect r = GetPixelAdjustedRect();
      Color32 c = color;
      vh.Clear();
      vh.AddVert(new Vector3(r.xMin, r.yMin), c, new Vector2(0f, 0f));
      vh.AddVert(new Vector3(r.xMin, r.yMax), c, new Vector2(0f, 1f));
      vh.AddVert(new Vector3(r.xMax, r.yMax), c, new Vector2(1f, 1f));
      vh.AddVert(new Vector3(r.xMax, r.yMin), c, new Vector2(1f, 0f));
      vh.AddTriangle(0, 1, 2);
      vh.AddTriangle(2, 3, 0);
    }

    // Builds the mesh now (the engine loop does it after LateUpdate for graphics marked dirty).
    internal VertexHelper Rebuild()
    {
      var vh = new VertexHelper();
      OnPopulateMesh(vh);
      return vh;
    }

    private static void RebuildDirty()
    {
      Graphic[] dirty;
      lock (s_dirty)
      {
        dirty = new Graphic[s_dirty.Count];
        s_dirty.CopyTo(dirty);
        s_dirty.Clear();
      }
      foreach (Graphic g in dirty)
      {
        if (g && g.isActiveAndEnabled)
        {
          try
          {
            g.Rebuild();
          }
          catch (Exception e)
          {
            Debug.LogException(e);
          }
        }
      }
    }
  }

  public abstract class MaskableGraphic : Graphic
  {
  }

  public class Image : MaskableGraphic
  {
  }

  public class Text : MaskableGraphic
  {
    private string m_Text = "";

    public string text
    {
      get => m_Text;
      set
      {
        m_Text = value ?? "";
        SetVerticesDirty();
      }
    }

    public Font font { get; set; }

    public int fontSize { get; set; } = 14;

    public FontStyle fontStyle { get; set; }

    public TextAnchor alignment { get; set; }
  }

  public class Selectable : UIBehaviour
  {
    public bool interactable { get; set; } = true;

    public Graphic targetGraphic { get; set; }
  }

  public class Button : Selectable, IPointerClickHandler
  {
    public class ButtonClickedEvent : UnityEvent
    {
    }

    public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

    public virtual void OnPointerClick(PointerEventData eventData)
    {
      if (interactable && isActiveAndEnabled)
      {
        onClick.Invoke();
      }
    }
  }

  public class Toggle : Selectable, IPointerClickHandler
  {
    public class ToggleEvent : UnityEvent<bool>
    {
    }

    private bool m_IsOn;

    public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

    public Graphic graphic { get; set; }

    public bool isOn
    {
      get => m_IsOn;
      set
      {
        if (m_IsOn == value)
        {
          return;
        }
        m_IsOn = value;
        onValueChanged.Invoke(value);
      }
    }

    public void SetIsOnWithoutNotify(bool value)
    {
      m_IsOn = value;
    }

    public virtual void OnPointerClick(PointerEventData eventData)
    {
      if (interactable && isActiveAndEnabled)
      {
        isOn = !isOn;
      }
    }
  }

  public class InputField : Selectable
  {
    public enum ContentType
    {
      Standard,
      Autocorrected,
      IntegerNumber,
      DecimalNumber,
      Alphanumeric,
      Name,
      EmailAddress,
      Password,
      Pin,
      Custom
    }

    public class SubmitEvent : UnityEvent<string>
    {
    }

    public class OnChangeEvent : UnityEvent<string>
    {
    }

    private string m_Text = "";

    public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

    public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

    public ContentType contentType { get; set; }

    public int characterLimit { get; set; }

    public Text textComponent { get; set; }

    public string text
    {
      get => m_Text;
      set
      {
        string v = value ?? "";
        if (characterLimit > 0 && v.Length > characterLimit)
        {
          v = v.Substring(0, characterLimit);
        }
        if (v == m_Text)
        {
          return;
        }
        m_Text = v;
        if (textComponent)
        {
          textComponent.text = v;
        }
        onValueChanged.Invoke(v);
      }
    }

    public void SetTextWithoutNotify(string value)
    {
      m_Text = value ?? "";
      if (textComponent)
      {
        textComponent.text = m_Text;
      }
    }

    // Ends editing: listeners of onEndEdit get the text.
    public void DeactivateInputField()
    {
      onEndEdit.Invoke(m_Text);
    }
  }

  // Clips its children to its rect when drawn (nothing is drawn here).
  public class RectMask2D : UIBehaviour
  {
  }

  public class GraphicRaycaster : UIBehaviour
  {
  }
}

namespace UnityEngine
{
  public class Font : Object
  {
  }

  public enum TextAnchor
  {
    UpperLeft,
    UpperCenter,
    UpperRight,
    MiddleLeft,
    MiddleCenter,
    MiddleRight,
    LowerLeft,
    LowerCenter,
    LowerRight
  }

  public enum FontStyle
  {
    Normal,
    Bold,
    Italic,
    BoldAndItalic
  }
}
