// Stand-in for the ConfigurationManagerAttributes class that Jotunn ships (global namespace), written from this project's callers; not the real one.

/// <summary>Hints for a settings window, passed as a ConfigDescription tag.</summary>
public sealed class ConfigurationManagerAttributes
{
  /// <summary>False hides the entry from settings windows.</summary>
  public bool? Browsable;
  /// <summary>Higher values are listed first within a section.</summary>
  public int? Order;
  /// <summary>Only an admin may change it; the server's value is synced to clients.</summary>
  public bool? IsAdminOnly;
}
