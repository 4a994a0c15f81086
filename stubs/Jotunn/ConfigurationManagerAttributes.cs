// Stand-in for the ConfigurationManagerAttributes class that Jotunn ships (global namespace), written from this project's callers; not the real one.

/// <summary>Hints for a settings window, passed as a ConfigDescription tag.</summary>
public sealed class ConfigurationManagerAttributes
{
  /// <summary>False hides the entry from settings windows.</summary>
  public bool? Browsable;
}
