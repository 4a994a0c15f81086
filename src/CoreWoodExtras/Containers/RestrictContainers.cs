using System.Collections.Generic;

namespace CoreWoodExtras.Containers;

/// <summary>
/// The items each restricted container takes, keyed by the container's name.
/// </summary>
public static class RestrictContainers
{
    private static readonly Dictionary<string, HashSet<string>> s_restrictions = new();

    /// <summary>
    /// A later call for the same name replaces the earlier set.
    /// </summary>
    public static void SetRestriction(string containerName, HashSet<string> allowedPrefabNames)
    {
        s_restrictions[containerName] = allowedPrefabNames;
    }

    public static bool IsRestrictedContainer(string containerName, out HashSet<string> allowed)
    {
        return s_restrictions.TryGetValue(containerName, out allowed);
    }
}
