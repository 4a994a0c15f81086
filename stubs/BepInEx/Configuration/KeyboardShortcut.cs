// Stand-in for BepInEx's KeyboardShortcut (BepInEx.Configuration), written from this project's callers; not the real BepInEx.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BepInEx.Configuration
{
  public struct KeyboardShortcut : IEquatable<KeyboardShortcut>
  {
    public static readonly KeyboardShortcut Empty = new KeyboardShortcut();

    private readonly KeyCode[] m_modifiers;

    public KeyCode MainKey { get; }

    public IEnumerable<KeyCode> Modifiers
    {
      get { return m_modifiers ?? new KeyCode[0]; }
    }

    public KeyboardShortcut(KeyCode mainKey, params KeyCode[] modifiers)
    {
      MainKey = mainKey;
      m_modifiers = (modifiers ?? new KeyCode[0]).Where(k => k != KeyCode.None && k != mainKey).Distinct().ToArray();
    }

    /// <summary>True on the frame the main key goes down while every modifier is held.</summary>
    public bool IsDown()
    {
      if (MainKey == KeyCode.None || !Input.GetKeyDown(MainKey))
      {
        return false;
      }
      foreach (KeyCode modifier in Modifiers)
      {
        // BepInEx also fails while other modifier keys are held; this stub ignores extra held
        // keys.
        if (!Input.GetKey(modifier)) return false;
      }
      return true;
    }

    /// <summary>"F7", or "LeftShift + F7" (modifiers first, main key last).</summary>
    public string Serialize()
    {
      if (MainKey == KeyCode.None) return "None";
      // BepInEx writes and reads the main key first ("F7 + LeftShift"); this stub puts it last.
      return string.Join(" + ", Modifiers.Select(k => k.ToString()).Concat(new[] { MainKey.ToString() }));
    }

    public static KeyboardShortcut Deserialize(string str)
    {
      if (string.IsNullOrWhiteSpace(str)) return Empty;
      string[] parts = str.Split(new[] { '+', ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries)
        .Select(p => p.Trim()).Where(p => p.Length > 0).ToArray();
      var keys = new List<KeyCode>();
      foreach (string part in parts)
      {
        KeyCode key;
        if (!Enum.TryParse(part, true, out key) || !Enum.IsDefined(typeof(KeyCode), key))
        {
          // BepInEx logs a bad key name and gives Empty; this stub throws.
          throw new FormatException($"'{part}' is not a key name");
        }
        keys.Add(key);
      }
      if (keys.Count == 0 || keys[keys.Count - 1] == KeyCode.None) return Empty;
      return new KeyboardShortcut(keys[keys.Count - 1], keys.Take(keys.Count - 1).ToArray());
    }

    public override string ToString()
    {
      return Serialize();
    }

    public bool Equals(KeyboardShortcut other)
    {
      return MainKey == other.MainKey && Modifiers.OrderBy(k => k).SequenceEqual(other.Modifiers.OrderBy(k => k));
    }

    public override bool Equals(object obj)
    {
      return obj is KeyboardShortcut other && Equals(other);
    }

    public override int GetHashCode()
    {
      int hash = (int)MainKey;
      foreach (KeyCode k in Modifiers.OrderBy(k => k)) hash = hash * 31 + (int)k;
      return hash;
    }
  }
}
