using System.Collections.Generic;
using UnityEngine;
using HarmonyLib;

namespace CoreWoodExtras;

/// <summary>
/// Rain blocker whose renderer stays hidden and is only shown while the
/// depth camera renders, so it stops rain without being visible.
/// </summary>
public class RainBlocker : MonoBehaviour
{
    /// <summary>
    /// Shared by all blockers. It only holds renderers of enabled blockers that have a renderer.
    /// </summary>
    private static readonly List<Renderer> s_blockers = new List<Renderer>();

    private Renderer m_renderer;

    private void Awake()
    {
        this.m_renderer = this.gameObject.GetComponent<Renderer>();
        if (this.m_renderer)
        {
            // Hidden from the start so that normal rendering never draws it.
            this.m_renderer.enabled = false;
        }
    }

    private void OnEnable()
    {
        if (this.m_renderer)
        {
            s_blockers.Add(this.m_renderer);
        }
    }

    private void OnDisable()
    {
        if (this.m_renderer)
        {
            // Hidden before removal, because SetVisible can no longer reach a renderer once it has
            // left the list.
            this.m_renderer.enabled = false;
            s_blockers.Remove(this.m_renderer);
        }
    }

    // Shows the blockers for the depth render; the finalizer hides them
    // again, also when the render throws.
    [HarmonyPatch(typeof(DepthCamera), "RenderDepth")]
    private static class DepthCameraRenderDepthPatch
    {
        private static void Prefix()
        {
            SetVisible(true);
        }

        private static void Finalizer()
        {
            SetVisible(false);
        }
    }

    private static void SetVisible(bool visible)
    {
        foreach (Renderer blocker in s_blockers)
        {
            blocker.enabled = visible;
        }
    }
}
