// Stand-in for TextMesh Pro (TMPro): TextMeshProUGUI, TMP_FontAsset, ShaderUtilities and the two enums; text is stored, not drawn.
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

  // Only the type of TextMeshProUGUI.font; nothing here makes one.
  public class TMP_FontAsset : ScriptableObject
  {
  }

  public static class ShaderUtilities
  {
    public static int ID_FaceDilate = Shader.PropertyToID("_FaceDilate");
  }

  public class TextMeshProUGUI : MaskableGraphic
  {
    private Material m_fontMaterial;

    public string text { get; set; }

    public float fontSize { get; set; }

    public TextAlignmentOptions alignment { get; set; }

    public TextWrappingModes textWrappingMode { get; set; }

    public TMP_FontAsset font { get; set; }

    // Like TMP: the first read gives this text its own material.
    public Material fontMaterial
    {
      get => m_fontMaterial ??= new Material { name = "TMP font material" };
      set => m_fontMaterial = value;
    }

    public Color32 outlineColor { get; set; }

    public float outlineWidth { get; set; }
  }
}
