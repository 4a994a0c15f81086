// Stand-in for BepInEx's ConfigDefinition and ConfigDescription (BepInEx.Configuration), written from this project's callers; not the real BepInEx.
using System;

namespace BepInEx.Configuration
{
  public class ConfigDefinition : IEquatable<ConfigDefinition>
  {
    public string Section { get; }
    public string Key { get; }

    public ConfigDefinition(string section, string key)
    {
      if (string.IsNullOrEmpty(section)) throw new ArgumentException("section must not be empty", nameof(section));
      if (string.IsNullOrEmpty(key)) throw new ArgumentException("key must not be empty", nameof(key));
      if (section.IndexOfAny(new[] { '[', ']', '\n', '\r' }) >= 0) throw new ArgumentException("invalid characters in section", nameof(section));
      if (key.IndexOfAny(new[] { '=', '\n', '\r' }) >= 0) throw new ArgumentException("invalid characters in key", nameof(key));
      // In this stub, spaces at either end of the section or key are trimmed away. BepInEx's
      // ConfigDefinition instead throws on them, and it also rejects tab, backslash and quote
      // characters, which are accepted here.
      Section = section.Trim();
      Key = key.Trim();
    }

    public bool Equals(ConfigDefinition other)
    {
      return other is not null && Section == other.Section && Key == other.Key;
    }

    public override bool Equals(object obj)
    {
      return Equals(obj as ConfigDefinition);
    }

    public override int GetHashCode()
    {
      return HashCode.Combine(Section, Key);
    }

    public override string ToString()
    {
      return Section + "." + Key;
    }
  }

  public class ConfigDescription
  {
    public string Description { get; }
    public AcceptableValueBase AcceptableValues { get; }
    public object[] Tags { get; }

    public ConfigDescription(string description, AcceptableValueBase acceptableValues = null, params object[] tags)
    {
      Description = description ?? string.Empty;
      AcceptableValues = acceptableValues;
      Tags = tags ?? new object[0];
    }

    public static ConfigDescription Empty { get; } = new ConfigDescription(string.Empty);
  }
}
