// Stand-in for BepInEx's ConfigEntryBase and ConfigEntry<T> (BepInEx.Configuration), written from this project's callers; not the real BepInEx.
using System;
using System.IO;

namespace BepInEx.Configuration
{
  public abstract class ConfigEntryBase
  {
    public ConfigFile ConfigFile { get; }
    public ConfigDefinition Definition { get; }
    public ConfigDescription Description { get; }
    public Type SettingType { get; }
    public object DefaultValue { get; }

    public abstract object BoxedValue { get; set; }

    /// <summary>Raised (sender: the entry) whenever Value changes.</summary>
    public event EventHandler SettingChanged;

    protected internal ConfigEntryBase(ConfigFile configFile, ConfigDefinition definition, Type settingType, object defaultValue, ConfigDescription description)
    {
      if (!TomlTypeConverter.CanConvert(settingType))
      {
        throw new ArgumentException($"Type {settingType.Name} is not supported by the config system");
      }
      ConfigFile = configFile;
      Definition = definition;
      SettingType = settingType;
      Description = description ?? ConfigDescription.Empty;
      if (Description.AcceptableValues != null && !settingType.IsAssignableFrom(Description.AcceptableValues.ValueType))
      {
        throw new ArgumentException("The acceptable values are of type " + Description.AcceptableValues.ValueType.Name + ", not " + settingType.Name);
      }
      DefaultValue = ClampValue(defaultValue);
    }

    protected object ClampValue(object value)
    {
      if (Description.AcceptableValues != null)
      {
        return Description.AcceptableValues.Clamp(value);
      }
      return value;
    }

    public string GetSerializedValue()
    {
      return TomlTypeConverter.ConvertToString(BoxedValue, SettingType);
    }

    /// <summary>Sets the value from .cfg text; text that cannot be read keeps the current value and warns.</summary>
    public void SetSerializedValue(string value)
    {
      object parsed;
      if (TryParse(value, out parsed))
      {
        BoxedValue = parsed;
      }
    }

    internal bool TryParse(string value, out object parsed)
    {
      try
      {
        parsed = ClampValue(TomlTypeConverter.ConvertToValue(value, SettingType));
        return true;
      }
      catch (Exception e)
      {
        // Warnings go to Unity's Debug.LogWarning here, whereas BepInEx sends this warning through
        // its own logging system.
        UnityEngine.Debug.LogWarning($"[BepInEx] Config value of setting \"{Definition}\" could not be parsed and will be ignored. Reason: {e.Message}; Value: {value}");
        parsed = null;
        return false;
      }
    }

    /// <summary>Sets the value without raising events or saving (used when a value is taken from the file at Bind).</summary>
    internal abstract void SetQuietly(object value);

    internal void OnSettingChanged()
    {
      SettingChanged?.Invoke(this, EventArgs.Empty);
      ConfigFile.OnSettingChanged();
    }

    public void WriteDescription(TextWriter writer)
    {
      if (!string.IsNullOrEmpty(Description.Description))
      {
        writer.WriteLine("## " + Description.Description.Replace("\r", "").Replace("\n", "\n## "));
      }
      writer.WriteLine("# Setting type: " + SettingType.Name);
      writer.WriteLine("# Default value: " + TomlTypeConverter.ConvertToString(DefaultValue, SettingType));
      if (Description.AcceptableValues != null)
      {
        writer.WriteLine(Description.AcceptableValues.ToDescriptionString());
      }
      else if (SettingType.IsEnum)
      {
        // When the enum has the Flags attribute, BepInEx also writes a line saying several values
        // may be combined with commas; this stub never writes that line.
        writer.WriteLine("# Acceptable values: " + string.Join(", ", Enum.GetNames(SettingType)));
      }
    }
  }

  public sealed class ConfigEntry<T> : ConfigEntryBase
  {
    private T m_value;

    internal ConfigEntry(ConfigFile configFile, ConfigDefinition definition, T defaultValue, ConfigDescription description)
      : base(configFile, definition, typeof(T), defaultValue, description)
    {
      m_value = (T)DefaultValue;
    }

    public T Value
    {
      get { return m_value; }
      set
      {
        T clamped = (T)ClampValue(value);
        if (Equals(m_value, clamped))
        {
          return;
        }
        m_value = clamped;
        OnSettingChanged();
      }
    }

    public override object BoxedValue
    {
      get { return m_value; }
      set { Value = (T)value; }
    }

    internal override void SetQuietly(object value)
    {
      m_value = (T)ClampValue(value);
    }
  }
}
