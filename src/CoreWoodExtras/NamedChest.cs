/*
 * Mirrors a sign's text onto a front label, checking every frame and redrawing only when the text
 * changes. If the text names an item prefab, the label shows that item's localized name instead of
 * the raw text.
 */
using TMPro;
using UnityEngine;

namespace CoreWoodExtras;

public class NamedChest : MonoBehaviour
{
    public Sign sign;
    public TextMeshProUGUI textFront;

    string _lastText;

    void Update()
    {
        if (sign && sign.m_textWidget)
        {
            string text = sign.GetText();
            if (text != _lastText)
            {
                _lastText = text;
                UpdateDisplay(text);
            }
        }
    }

    void UpdateDisplay(string text)
    {
        if (text != null)
        {
            GameObject itemPrefab = ObjectDB.instance?.GetItemPrefab(text);
            if (itemPrefab != null)
            {
                ItemDrop itemDrop = itemPrefab.GetComponent<ItemDrop>();
                if (itemDrop != null)
                {
                    textFront.text = null;
                    textFront.text = Localization.instance.Localize(itemDrop.m_itemData.m_shared.m_name);
                    return;
                }
            }
        }

        // Falls back to the raw text, including null, when no item prefab matches.
        textFront.text = text;
    }
}
