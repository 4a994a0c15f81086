/*
 * Removes its container from the trough registry when this object is destroyed.
 */
using UnityEngine;

namespace CoreWoodExtras.Containers;

internal class ContainerRegistration : MonoBehaviour
{
    internal Container Container;

    private void OnDestroy()
    {
        UtilityMethods.DeRegisterContainer(Container);
    }
}
