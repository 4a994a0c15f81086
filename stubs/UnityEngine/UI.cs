// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems, and Font, TextAnchor, FontStyle in UnityEngine):
// graphics marked dirty get their OnPopulateMesh run, events call their listeners; nothing is drawn.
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
  public interface IDragHandler
  {
  }

  public interface IEndDragHandler
  {
  }

  public class EventSystem : MonoBehaviour
  {
  }

  public class PointerEventData
  {
    public PointerEventData(EventSystem eventSystem)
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
    public Color32 color;

    public static UIVertex simpleVert = new UIVertex { color = new Color32(255, 255, 255, 255) };
  }

  // Nothing reads a mesh here: the helper only counts the vertices its graphic adds.
  public class VertexHelper
  {
    public int currentVertCount { get; private set; }

    public void Clear()
    {
      currentVertCount = 0;
    }

    public void AddVert(UIVertex v)
    {
      currentVertCount++;
    }

    public void AddTriangle(int idx0, int idx1, int idx2)
    {
    }
  }

  [RequireComponent(typeof(RectTransform))]
  [RequireComponent(typeof(CanvasRenderer))]
  public abstract class Graphic : MonoBehaviour
  {
    private static readonly HashSet<Graphic> s_dirty = new HashSet<Graphic>();
    private Color m_Color = Color.white;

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
        // The graphic is marked dirty on every set, even when the colour is unchanged; Unity only
        // marks it when the value differs.
        m_Color = value;
        SetVerticesDirty();
      }
    }

    public virtual Material material { get; set; }

    // AddComponent gives the object its RectTransform (RequireComponent above).
    public RectTransform rectTransform => (RectTransform)transform;

    public Rect GetPixelAdjustedRect()
    {
      return rectTransform.rect;
    }

    private void SetVerticesDirty()
    {
      lock (s_dirty)
      {
        s_dirty.Add(this);
      }
    }

    // The project's icons override this; a plain graphic's mesh would be its rect, which nothing reads here.
    protected virtual void OnPopulateMesh(VertexHelper vh)
    {
      vh.Clear();
    }

    // After LateUpdate the engine loop runs OnPopulateMesh for the graphics marked dirty.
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
            g.OnPopulateMesh(new VertexHelper());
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
      set => m_Text = value ?? "";
    }

    public Font font { get; set; }

    public int fontSize { get; set; }

    public FontStyle fontStyle { get; set; }

    public TextAnchor alignment { get; set; }
  }

  public class Selectable : MonoBehaviour
  {
    public Graphic targetGraphic { get; set; }
  }

  public class Button : Selectable
  {
    public class ButtonClickedEvent : UnityEvent
    {
    }

    public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
      // Only active-and-enabled is checked and eventData is ignored; Unity's Button also needs the
      // left pointer button and an interactable selectable before onClick runs.
      if (isActiveAndEnabled)
      {
        onClick.Invoke();
      }
    }
  }

  public class Toggle : Selectable
  {
    public class ToggleEvent : UnityEvent<bool>
    {
    }

    private bool m_IsOn;

    public ToggleEvent onValueChanged { get; } = new ToggleEvent();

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

    public void OnPointerClick(PointerEventData eventData)
    {
      // As with Button here, the pointer button and interactable state are not checked, unlike
      // Unity's Toggle.
      if (isActiveAndEnabled)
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

    private string m_Text = "";

    public SubmitEvent onEndEdit { get; } = new SubmitEvent();

    public ContentType contentType { get; set; }

    public Text textComponent { get; set; }

    // The text, shown by textComponent. Nothing listens for changes here, so SetTextWithoutNotify is the same.
    public string text
    {
      get => m_Text;
      set
      {
        m_Text = value ?? "";
        if (textComponent)
        {
          textComponent.text = m_Text;
        }
      }
    }

    public void SetTextWithoutNotify(string value)
    {
      text = value;
    }

    // Ends editing: listeners of onEndEdit get the text.
    public void DeactivateInputField()
    {
      onEndEdit.Invoke(m_Text);
    }
  }

  // Clips its children to its rect when drawn (nothing is drawn here).
  public class RectMask2D : MonoBehaviour
  {
  }

  public class GraphicRaycaster : MonoBehaviour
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
