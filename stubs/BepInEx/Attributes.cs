// Stand-in for BepInEx's plug-in attributes (BepInPlugin, BepInDependency), written from this project's callers; not the real BepInEx.
using System;

namespace BepInEx
{
  [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
  public class BepInPlugin : Attribute
  {
    public string GUID { get; protected set; }
    public string Name { get; protected set; }
    public Version Version { get; protected set; }

    public BepInPlugin(string GUID, string Name, string Version)
    {
      this.GUID = GUID;
      this.Name = Name;
      System.Version parsed;
      this.Version = System.Version.TryParse(Version, out parsed) ? parsed : new Version(0, 0);
    }
  }

  [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
  public class BepInDependency : Attribute
  {
    [Flags]
    public enum DependencyFlags
    {
      HardDependency = 1,
      SoftDependency = 2
    }

    // Nothing here reads the dependency: there is no loader that orders plug-ins.
    public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
    {
    }
  }
}
