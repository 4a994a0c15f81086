/*
 * Builds world-space UI for sign text: CreateSignCanvas adds a canvas child at a given local
 * position, rotation and size, and CreateText adds a TextMeshPro child that fills its parent, such
 * as that canvas, using the font of the game's sign prefab when it can find one.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Jotunn.Managers;

namespace CoreWoodExtras;

public static class SignHelper
{
    public static GameObject CreateSignCanvas(string name, Transform parent, Vector3 pos, Quaternion rot, Vector2 size)
    {
        GameObject canvasObject = new GameObject(name, typeof(RectTransform));
        canvasObject.transform.SetParent(parent);
        canvasObject.transform.localPosition = pos;
        canvasObject.transform.localRotation = rot;
        // Local scale is forced to one, whatever the parent's scale.
        canvasObject.transform.localScale = Vector3.one;

        RectTransform rect = canvasObject.GetComponent<RectTransform>();
        rect.sizeDelta = size;

        Canvas canvas = canvasObject.AddComponent<Canvas>();
        canvas.renderMode = RenderMode.WorldSpace;
        canvas.scaleFactor = 10f;

        canvasObject.AddComponent<CanvasRenderer>();
        canvasObject.AddComponent<GraphicRaycaster>();

        return canvasObject;
    }

    public static TextMeshProUGUI CreateText(Transform parent, string name)
    {
        GameObject textObject = new GameObject(name, typeof(RectTransform));
        textObject.transform.SetParent(parent);
        textObject.transform.localPosition = Vector3.zero;
        textObject.transform.localScale = Vector3.one;

        RectTransform rect = textObject.GetComponent<RectTransform>();
        // Anchors spanning 0 to 1 with zero offsets stretch the text rect over the whole parent.
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.offsetMin = Vector2.zero;
        rect.offsetMax = Vector2.zero;

        TextMeshProUGUI text = textObject.AddComponent<TextMeshProUGUI>();
        text.text = "";
        text.fontSize = 1;
        text.alignment = TextAlignmentOptions.Center;
        text.textWrappingMode = TextWrappingModes.Normal;
        text.color = new Color32(20, 20, 20, 255);

        GameObject signPrefab = PrefabManager.Instance.GetPrefab("sign");
        // If the sign prefab or its text is not found, the default TextMeshPro font and material
        // stay.
        if (signPrefab != null)
        {
            TextMeshProUGUI signText = signPrefab.GetComponentInChildren<TextMeshProUGUI>(true);
            if (signText != null)
            {
                text.font = signText.font;
                // new Material copies the sign's font material, so changing face dilation affects
                // only this text.
                text.fontMaterial = new Material(signText.fontMaterial);
                text.fontMaterial.SetFloat(ShaderUtilities.ID_FaceDilate, 0.3f);
            }
        }

        text.outlineColor = new Color32(255, 255, 255, 255);
        text.outlineWidth = 0.02f;
        
        return text;
    }
}
