// Stand-in for BepInEx's TomlTypeConverter (value <-> .cfg text; BepInEx.Configuration), written from this project's callers; not the real BepInEx.
using System;
using System.Globalization;
using System.Text;

namespace BepInEx.Configuration
{
  public static class TomlTypeConverter
  {
    public static bool CanConvert(Type type)
    {
      // BepInEx converts many more types, among them double, long, the other integer types and
      // Unity's Color and Vector types; any of these fails the entry constructor's check here.
      return type == typeof(bool) || type == typeof(int) || type == typeof(float) || type == typeof(string)
        || type.IsEnum || type == typeof(KeyboardShortcut);
    }

    public static string ConvertToString(object value, Type valueType)
    {
      if (valueType == typeof(bool)) return ((bool)value) ? "true" : "false";
      if (valueType == typeof(int)) return ((int)value).ToString(CultureInfo.InvariantCulture);
      if (valueType == typeof(float)) return ((float)value).ToString(CultureInfo.InvariantCulture);
      if (valueType == typeof(string)) return Escape((string)value ?? string.Empty);
      if (valueType.IsEnum) return value.ToString();
      if (valueType == typeof(KeyboardShortcut)) return ((KeyboardShortcut)value).Serialize();
      throw new InvalidOperationException($"Cannot convert a value of type {valueType.Name} to text");
    }

    public static object ConvertToValue(string value, Type valueType)
    {
      value = value ?? string.Empty;
      if (valueType == typeof(bool)) return bool.Parse(value.Trim());
      if (valueType == typeof(int)) return int.Parse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
      if (valueType == typeof(float)) return float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
      if (valueType == typeof(string)) return Unescape(value);
      if (valueType.IsEnum) return Enum.Parse(valueType, value.Trim(), true);
      if (valueType == typeof(KeyboardShortcut)) return KeyboardShortcut.Deserialize(value);
      throw new InvalidOperationException($"Cannot convert text to a value of type {valueType.Name}");
    }

    // Each escaped character and the letter written after the backslash for it.
    private const string Escaped = "\\\n\r\t\"";
    private const string EscapeLetters = "\\nrt\"";

    private static string Escape(string text)
    {
      var sb = new StringBuilder(text.Length);
      foreach (char c in text)
      {
        int k = Escaped.IndexOf(c);
        if (k < 0) sb.Append(c);
        else sb.Append('\\').Append(EscapeLetters[k]);
      }
      return sb.ToString();
    }

    private static string Unescape(string text)
    {
      if (text.IndexOf('\\') < 0) return text;
      var sb = new StringBuilder(text.Length);
      for (int i = 0; i < text.Length; i++)
      {
        char c = text[i];
        if (c != '\\' || i + 1 >= text.Length)
        {
          sb.Append(c);
          continue;
        }
        char n = text[++i];
        int k = EscapeLetters.IndexOf(n);
        if (k < 0) sb.Append('\\').Append(n);
        else sb.Append(Escaped[k]);
      }
      return sb.ToString();
    }
  }
}
