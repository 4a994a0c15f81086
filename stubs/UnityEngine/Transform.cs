// Stand-in for Unity's Transform and RectTransform (UnityEngine), written from this project's callers; not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
  public class Transform : Component, IEnumerable
  {
    internal Transform m_parent;
    internal List<Transform> m_children = new List<Transform>();
    internal Vector3 m_localPosition = Vector3.zero;
    internal Quaternion m_localRotation = Quaternion.identity;
    internal Vector3 m_localScale = Vector3.one;

    internal Transform()
    {
    }

    public Transform parent => m_parent;

    public Transform root
    {
      get
      {
        Transform t = this;
        while (t.m_parent is not null)
        {
          t = t.m_parent;
        }
        return t;
      }
    }

    public Vector3 localPosition
    {
      get => m_localPosition;
      set => m_localPosition = value;
    }

    public Quaternion localRotation
    {
      get => m_localRotation;
      set => m_localRotation = value;
    }

    public Vector3 localScale
    {
      get => m_localScale;
      set => m_localScale = value;
    }

    public Vector3 localEulerAngles
    {
      // Setter only in this stub; Unity's localEulerAngles can also be read.
      set => m_localRotation = Quaternion.Euler(value);
    }

    public Vector3 position
    {
      get => m_parent is null ? m_localPosition : m_parent.TransformPoint(m_localPosition);
      set => m_localPosition = m_parent is null ? value : m_parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
      get => m_parent is null ? m_localRotation : m_parent.rotation * m_localRotation;
      set => m_localRotation = m_parent is null ? value : Quaternion.Inverse(m_parent.rotation) * value;
    }

    public Vector3 TransformPoint(Vector3 p)
    {
      Vector3 inParent = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
      return m_parent is null ? inParent : m_parent.TransformPoint(inParent);
    }

    public Vector3 InverseTransformPoint(Vector3 p)
    {
      Vector3 inParent = m_parent is null ? p : m_parent.InverseTransformPoint(p);
      Vector3 v = Quaternion.Inverse(m_localRotation) * (inParent - m_localPosition);
      return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
    }

    private static float Div(float a, float b)
    {
      return b == 0f ? 0f : a / b;
    }

    public void SetParent(Transform parent)
    {
      SetParent(parent, true);
    }

    public void SetParent(Transform parent, bool worldPositionStays)
    {
      if (ReferenceEquals(parent, m_parent))
      {
        return;
      }
      if (parent is not null && (parent == this || parent.IsChildOf(this)))
      {
        Debug.LogError("SetParent: cannot parent '" + name + "' under itself or its own child");
        return;
      }
      Vector3 worldPos = position;
      Quaternion worldRot = rotation;
      m_parent?.m_children.Remove(this);
      m_parent = parent;
      parent?.m_children.Add(this);
      // With worldPositionStays this stub keeps world position and rotation but leaves localScale
      // as it was, whereas Unity also adjusts the local scale to keep the world scale.
      if (worldPositionStays)
      {
        position = worldPos;
        rotation = worldRot;
      }
      bool asset = parent is not null && parent.gameObject.m_isAsset;
      if (asset != gameObject.m_isAsset)
      {
        gameObject.SetAssetFlag(asset);
      }
      gameObject.RefreshLifecycle();
    }

    public int childCount => m_children.Count;

    public Transform GetChild(int index)
    {
      return m_children[index];
    }

    public int GetSiblingIndex()
    {
      // A root transform gives 0 here; Unity gives its index among the scene's root objects.
      return m_parent is null ? 0 : m_parent.m_children.IndexOf(this);
    }

    public void SetAsLastSibling()
    {
      if (m_parent is null)
      {
        return;
      }
      m_parent.m_children.Remove(this);
      m_parent.m_children.Add(this);
    }

    public bool IsChildOf(Transform parent)
    {
      if (parent is null)
      {
        return false;
      }
      for (Transform t = this; t is not null; t = t.m_parent)
      {
        if (ReferenceEquals(t, parent))
        {
          return true;
        }
      }
      return false;
    }

    // Path of child names separated by '/', each step among the direct children (inactive ones too).
    public Transform Find(string n)
    {
      Transform current = this;
      foreach (string part in n.Split('/'))
      {
        if (part.Length == 0)
        {
          continue;
        }
        Transform next = null;
        foreach (Transform child in current.m_children)
        {
          if (!child.m_destroyed && child.gameObject.name == part)
          {
            next = child;
            break;
          }
        }
        if (next is null)
        {
          return null;
        }
        current = next;
      }
      return current;
    }

    public IEnumerator GetEnumerator()
    {
      // A foreach walks a copy taken at this call, so children added, removed or reordered during
      // the loop don't change what is visited; Unity's enumerator reads the live children by
      // index.
      return m_children.ToArray().GetEnumerator();
    }
  }

  public sealed class RectTransform : Transform
  {
    internal RectTransform()
    {
    }

    public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

    public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);

    public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);

    public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);

    public Vector2 anchoredPosition { get; set; }

    public Vector2 offsetMin
    {
      get => anchoredPosition - Vector2.Scale(sizeDelta, pivot);
      set
      {
        Vector2 change = value - offsetMin;
        sizeDelta -= change;
        anchoredPosition += Vector2.Scale(change, Vector2.one - pivot);
      }
    }

    public Vector2 offsetMax
    {
      get => anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot);
      set
      {
        Vector2 change = value - offsetMax;
        sizeDelta += change;
        anchoredPosition += Vector2.Scale(change, pivot);
      }
    }

    // Size = sizeDelta plus the anchors' share of the parent's size; origin at -pivot * size.
    public Rect rect
    {
      get
      {
        Vector2 size = sizeDelta;
        if (m_parent is RectTransform p)
        {
          size += Vector2.Scale(anchorMax - anchorMin, p.rect.size);
        }
        return new Rect(-Vector2.Scale(pivot, size), size);
      }
    }
  }
}
