// Stand-in for TextMesh Pro (TMPro): TMP_Text, TextMeshProUGUI, TMP_FontAsset and their enums; text is stored, not drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
  public enum TextAlignmentOptions
  {
    TopLeft = 257,
    Top = 258,
    TopRight = 260,
    Left = 513,
    Center = 514,
    Right = 516,
    BottomLeft = 1025,
    Bottom = 1026,
    BottomRight = 1028,
    Justified = 520,
    Midline = 4610,
    Capline = 8706
  }

  public enum TextWrappingModes
  {
    NoWrap,
    Normal,
    PreserveWhitespace,
    PreserveWhitespaceNoWrap
  }

  public class TMP_FontAsset : ScriptableObject
  {
    public Material material;
  }

  public static class ShaderUtilities
  {
    public static int ID_FaceDilate = Shader.PropertyToID("_FaceDilate");
  }

  public abstract class TMP_Text : MaskableGraphic
  {
    private Material m_fontMaterial;

    public string text { get; set; }

    public float fontSize { get; set; } = 36f;

    public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;

    public TextWrappingModes textWrappingMode { get; set; } = TextWrappingModes.Normal;

    public TMP_FontAsset font { get; set; }

    // Like TMP: the first read gives this text its own copy of the font's material.
    public Material fontMaterial
    {
      get
      {
        if (m_fontMaterial is null)
        {
          Material source = font?.material;
          m_fontMaterial = source ? new Material(source) : new Material((Shader)null) { name = "TMP font material" };
        }
        return m_fontMaterial;
      }
      set => m_fontMaterial = value;
    }

    public Color32 outlineColor { get; set; } = new Color32(0, 0, 0, 255);

    public float outlineWidth { get; set; }
  }

  public class TextMeshProUGUI : TMP_Text
  {
  }
}
