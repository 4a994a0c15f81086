/*
 * Turns on a share of stackMeshes matching how full the parent container's slots are, updating on
 * each inventory change.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CoreWoodExtras.Containers;

public class VisualStack : MonoBehaviour
{
    public List<Transform> stackMeshes = new();
    private Container container;
    private Inventory inventory;

    public void Start()
    {
        container = GetComponentInParent<Container>();
        if (container)
        {
            inventory = container.GetInventory();
        }

        if (inventory != null)
        {
            // Subscribing only after the null check keeps UpdateVisuals from running without an
            // inventory through this path.
            inventory.m_onChanged += UpdateVisuals;
            UpdateVisuals();
        }
    }

    public void UpdateVisuals()
    {
        SetVisualsActive(inventory.SlotsUsedPercentage());
    }

    public void SetVisualsActive(float fillPercentage)
    {
        // Example: 4 meshes at 30% gives ceil(1.2) = 2 shown; at 0% only the first stays on.
        float meshesToDisplay = Mathf.Ceil(fillPercentage / 100f * stackMeshes.Count); // how many meshes to show based off the percentage

        for (int i = 0; i < stackMeshes.Count; i++)
        {
            bool enabled = i == 0 || i < meshesToDisplay; // always turn the first one on

            stackMeshes[i].gameObject.SetActive(enabled);
        }
    }
}
