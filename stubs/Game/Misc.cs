// Stand-in for the game's small helper classes (the Hoverable, Interactable and TextReceiver interfaces, string extensions, Utils, Localization, MessageHud, Game, Menu, Console, TextInput, Chat, ZoneSystem with its global keys, DepthCamera, AudioMan, Trader, the GUIFramework namespace), written from this project's callers; not the real game.
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.Audio;

public interface Hoverable
{
  string GetHoverText();
  string GetHoverName();
}

public interface Interactable
{
  bool Interact(Humanoid user, bool hold, bool alt);
  bool UseItem(Humanoid user, ItemDrop.ItemData item);
}

public interface TextReceiver
{
  void SetText(string text);
}

public static class StringExtensionMethods
{
  // FNV-1a over the UTF-16 code units: deterministic across runs and processes.
  public static int GetStableHashCode(this string str)
  {
    unchecked
    {
      uint hash = 2166136261;
      if (str != null)
      {
        foreach (char c in str)
        {
          hash ^= c;
          hash *= 16777619;
        }
      }
      return (int)hash;
    }
  }
}

public static class Utils
{
  public enum IterativeSearchType
  {
    DepthFirst,
    BreadthFirst
  }

  // Finds a descendant (not the parent itself) by name, depth first (the only order the project asks for).
  public static Transform FindChild(Transform aParent, string aName, IterativeSearchType searchType = IterativeSearchType.DepthFirst)
  {
    if (aParent == null) return null;
    for (int i = 0; i < aParent.childCount; i++)
    {
      var c = aParent.GetChild(i);
      if (c.name == aName) return c;
      var found = FindChild(c, aName, searchType);
      if (found != null) return found;
    }
    return null;
  }

  public static string GetPrefabName(GameObject gameObject)
  {
    string name = gameObject != null ? gameObject.name ?? "" : "";
    int i = name.IndexOf("(Clone)", StringComparison.Ordinal);
    if (i >= 0) name = name.Substring(0, i);
    return name.Trim();
  }
}

public class Localization
{
  private static Localization s_instance;
  public static Localization instance => s_instance ??= new Localization();

  private string m_language = "English";
  // language -> key (without '$') -> text
  private readonly Dictionary<string, Dictionary<string, string>> m_words = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

  public void SetLanguage(string language)
  {
    m_language = string.IsNullOrEmpty(language) ? "English" : language;
  }

  internal void AddWord(string language, string key, string text)
  {
    if (string.IsNullOrEmpty(key)) return;
    if (key.StartsWith("$")) key = key.Substring(1);
    if (!m_words.TryGetValue(language ?? "English", out var words))
    {
      words = new Dictionary<string, string>();
      m_words[language ?? "English"] = words;
    }
    words[key] = text;
  }

  internal bool TryTranslate(string key, out string text)
  {
    if (key.StartsWith("$")) key = key.Substring(1);
    if (m_words.TryGetValue(m_language, out var words) && words.TryGetValue(key, out text)) return true;
    if (m_words.TryGetValue("English", out words) && words.TryGetValue(key, out text)) return true;
    text = null;
    return false;
  }

  // Replaces every $token (letters, digits, '_') by its text; unknown tokens stay as they are.
  public string Localize(string text)
  {
    if (string.IsNullOrEmpty(text) || text.IndexOf('$') < 0) return text;
    var sb = new StringBuilder(text.Length);
    int i = 0;
    while (i < text.Length)
    {
      char c = text[i];
      if (c == '$')
      {
        int j = i + 1;
        while (j < text.Length && (char.IsLetterOrDigit(text[j]) || text[j] == '_')) j++;
        if (j > i + 1)
        {
          string token = text.Substring(i + 1, j - i - 1);
          sb.Append(TryTranslate(token, out var word) ? word : text.Substring(i, j - i));
          i = j;
          continue;
        }
      }
      sb.Append(c);
      i++;
    }
    return sb.ToString();
  }
}

public class MessageHud : MonoBehaviour
{
  public enum MessageType
  {
    TopLeft = 1,
    Center = 2
  }

  // The last message shown to the local player, localized.
  public static string s_lastMessage;

  internal static void Record(MessageType type, string text, int amount)
  {
    string shown = Localization.instance.Localize(text);
    if (amount > 1) shown += " x" + amount;
    s_lastMessage = shown;
  }
}

public class Game : MonoBehaviour
{
  public static bool isModded;
}

public class Menu : MonoBehaviour
{
  public static Menu instance;
  public static int s_updateCount;
  public bool m_visible;

  public void Awake()
  {
    instance = this;
  }

  // Counts its runs; a key press of Escape toggles the menu (what a prefix may suppress).
  public void Update()
  {
    s_updateCount++;
    if (Input.GetKeyDown(KeyCode.Escape)) m_visible = !m_visible;
  }
}

public class Console : MonoBehaviour
{
  // Nothing opens the game's console here.
  public static bool IsVisible() => false;
}

public class TextInput : MonoBehaviour
{
  private static TextInput s_instance;
  public static TextInput instance
  {
    get
    {
      if (s_instance == null)
      {
        var go = new GameObject("TextInput");
        s_instance = go.AddComponent<TextInput>();
      }
      return s_instance;
    }
  }

  public bool m_visible;
  public TextReceiver m_queuedSign;
  public int m_charLimit;

  public static bool IsVisible() => s_instance != null && s_instance.m_visible;

  public void RequestText(TextReceiver sign, string topic, int charLimit)
  {
    m_queuedSign = sign;
    m_charLimit = charLimit;
    m_visible = true;
  }

  // The player typed text and pressed enter: the receiver gets it (cut to the limit), the dialog hides.
  public void setText(string text)
  {
    var receiver = m_queuedSign;
    if (text != null && m_charLimit > 0 && text.Length > m_charLimit) text = text.Substring(0, m_charLimit);
    m_visible = false;
    m_queuedSign = null;
    receiver?.SetText(text);
  }
}

public class Chat : MonoBehaviour
{
  public static Chat instance { get; private set; }
  public bool m_focused;

  public void Awake()
  {
    instance = this;
  }

  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }

  public bool HasFocus() => m_focused;
}

public class ZoneSystem : MonoBehaviour
{
  public static ZoneSystem instance;
  public HashSet<string> m_globalKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

  public void Awake()
  {
    instance = this;
  }

  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }

  public void SetGlobalKey(string name) => m_globalKeys.Add(name);
  public void RemoveGlobalKey(string name) => m_globalKeys.Remove(name);
  public bool GetGlobalKey(string name) => name != null && m_globalKeys.Contains(name);
}

public class DepthCamera : MonoBehaviour
{
  public static int s_renderCount;
  public float m_updateInterval = 1f;
  private float m_updateTimer;

  public void Update()
  {
    m_updateTimer += Time.deltaTime;
    if (m_updateTimer > m_updateInterval)
    {
      m_updateTimer = 0f;
      RenderDepth();
    }
  }

  // "Renders" the depth texture: the engine draws nothing, so this only counts.
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public void RenderDepth()
  {
    s_renderCount++;
  }
}

public class AudioMan : MonoBehaviour
{
  public static AudioMan instance;
  public AudioMixerGroup m_ambientMixer;

  public void Awake()
  {
    instance = this;
    if (m_ambientMixer == null)
    {
      m_ambientMixer = new AudioMixerGroup();
      m_ambientMixer.name = "Ambient";
    }
  }

  public void OnDestroy()
  {
    if (instance == this) instance = null;
  }
}

public class Trader : MonoBehaviour
{
  public class TradeItem
  {
    public ItemDrop m_prefab;
    public int m_stack = 1;
    public int m_price = 100;
    public string m_requiredGlobalKey = "";
    public EffectList m_buyPlayerEffects = new EffectList();
    public bool m_levelUpEffect;
    public string m_name = "";
    public string m_tooltip = "";
    public string m_buyKey = "";
    public string m_incrementKey = "";
  }

  public List<TradeItem> m_items = new List<TradeItem>();

  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public List<TradeItem> GetAvailableItems()
  {
    var list = new List<TradeItem>();
    foreach (var item in m_items)
    {
      if (string.IsNullOrEmpty(item.m_requiredGlobalKey)
          || (ZoneSystem.instance != null && ZoneSystem.instance.GetGlobalKey(item.m_requiredGlobalKey)))
      {
        list.Add(item);
      }
    }
    return list;
  }
}

namespace GUIFramework
{
  // The game's UI framework namespace; only imported by the project, nothing from it is used.
  public class GuiFrameworkInfo
  {
  }
}
