using UnityEngine;

namespace CoreWoodExtras.Updates;

internal class UpdateScarecrowSettings
{
    /// <summary>
    /// Runs on every scarecrow settings change.
    /// </summary>
    public static void ScarecrowSettingsChanged()
    {
        // only need to run it once since it will effect all scarecrows 
        Scarecrow.ApplySettingsToAll();
    }
}
