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

    internal static BepInPlugin FromType(Type type)
    {
      object[] found = type.GetCustomAttributes(typeof(BepInPlugin), true);
      return found.Length > 0 ? (BepInPlugin)found[0] : null;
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

    public string DependencyGUID { get; protected set; }
    public DependencyFlags Flags { get; protected set; }

    public BepInDependency(string DependencyGUID, DependencyFlags Flags = DependencyFlags.HardDependency)
    {
      this.DependencyGUID = DependencyGUID;
      this.Flags = Flags;
    }
  }
}
