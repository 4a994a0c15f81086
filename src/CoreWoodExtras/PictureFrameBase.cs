using System;
using System.Collections;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace CoreWoodExtras
{
    /// <summary>
    /// Base of the picture frame pieces; each frame sets its own pivot offset and name.
    /// Used like the game's sign: the text written on it names an image in the Images folder, or an
    /// http/https link downloaded while Web Images is on. Text and writer are on the ZDO, and every
    /// machine loads the picture itself.
    /// </summary>
    public class PictureFrameBase : MonoBehaviour, Hoverable, Interactable, TextReceiver
    {
        public virtual Vector3 PivotOffset { get; set; }
        public virtual string Name { get; set; }

        private const int CharacterLimit = 256;
        private static readonly HttpClient s_http = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };

        private ZNetView m_nview;
        // The placeholder's child "Picture": a unit quad that the picture is drawn on.
        private Renderer m_picture;
        private Texture2D m_texture;
        // What the shown (or loading) picture was read for: the text and the Web Images setting.
        private string m_loadedText;
        private bool m_loadedWeb;

        private void Awake()
        {
            m_nview = GetComponent<ZNetView>();
            Transform picture = transform.Find("Picture");
            m_picture = picture != null ? picture.GetComponent<Renderer>() : null;
            if (m_nview == null || !m_nview.IsValid())
            {
                return;
            }

            UpdatePicture();
            // Texts written on other machines arrive through the ZDO.
            InvokeRepeating(nameof(UpdatePicture), 2f, 2f);
        }

        private void OnDestroy()
        {
            if (m_texture != null)
            {
                Destroy(m_texture);
            }
        }

        public string GetText()
        {
            return m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetString(ZDOVars.s_text, "") : "";
        }

        public void SetText(string text)
        {
            if (!PrivateArea.CheckAccess(transform.position) || m_nview == null || !m_nview.IsValid())
            {
                return;
            }

            ZDO zdo = m_nview.GetZDO();
            m_nview.ClaimOwnership();
            zdo.Set(ZDOVars.s_text, text ?? "");
            if (Player.m_localPlayer != null)
            {
                zdo.Set(ZDOVars.s_author, Player.m_localPlayer.GetPlayerID());
                zdo.Set(ZDOVars.s_authorDisplayName, Player.m_localPlayer.GetPlayerName());
            }

            UpdatePicture();
        }

        public string GetHoverText()
        {
            string author = m_nview != null && m_nview.IsValid() ? m_nview.GetZDO().GetString(ZDOVars.s_authorDisplayName, "") : "";
            string written = author.Length > 0 ? "\n$text_written_by " + author : "";
            return Localization.instance.Localize(Name + written + "\n[<color=yellow><b>$KEY_Use</b></color>] $piece_use");
        }

        public string GetHoverName()
        {
            return Localization.instance.Localize(Name);
        }

        public bool Interact(Humanoid user, bool hold, bool alt)
        {
            if (hold || !PrivateArea.CheckAccess(transform.position))
            {
                return false;
            }

            TextInput.instance.RequestText(this, "$piece_sign_input", CharacterLimit);
            return true;
        }

        public bool UseItem(Humanoid user, ItemDrop.ItemData item)
        {
            return false;
        }

        private void UpdatePicture()
        {
            string text = GetText().Trim();
            bool web = MainConfig.pictureFrameWebImages.Value;
            if (text == m_loadedText && web == m_loadedWeb)
            {
                return;
            }

            m_loadedText = text;
            m_loadedWeb = web;
            Show(null);
            if (text.Length == 0)
            {
                return;
            }

            if (text.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || text.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                if (web)
                {
                    StartCoroutine(Download(text));
                }

                return;
            }

            string path = Path.Combine(CoreWoodPlugin._basePath, "Images", Path.GetFileName(text));
            if (!File.Exists(path))
            {
                Jotunn.Logger.LogWarning("[CoreWoodExtras] Picture frame: no image file " + path);
                return;
            }

            Load(text, File.ReadAllBytes(path));
        }

        private IEnumerator Download(string url)
        {
            Task<byte[]> download = s_http.GetByteArrayAsync(url);
            while (!download.IsCompleted)
            {
                yield return null;
            }

            // A text changed, or Web Images switched off, while downloading has started its own load.
            if (url != m_loadedText || !m_loadedWeb || !this)
            {
                yield break;
            }

            if (download.IsFaulted || download.IsCanceled)
            {
                Jotunn.Logger.LogWarning("[CoreWoodExtras] Picture frame: could not download " + url + ": " + download.Exception?.GetBaseException().Message);
                yield break;
            }

            Load(url, download.Result);
        }

        private void Load(string source, byte[] data)
        {
            var texture = new Texture2D(2, 2);
            if (!texture.LoadImage(data))
            {
                Destroy(texture);
                Jotunn.Logger.LogWarning("[CoreWoodExtras] Picture frame: " + source + " is not a readable image");
                return;
            }

            Show(texture);
        }

        /// <summary>
        /// Fits the picture inside the area PivotOffset gives (half its width and height, and its
        /// centre, from the frame's pivot), keeping the image's proportions. Null hides it.
        /// </summary>
        private void Show(Texture2D texture)
        {
            if (m_texture != null)
            {
                Destroy(m_texture);
            }

            m_texture = texture;
            if (m_picture == null)
            {
                return;
            }

            m_picture.enabled = texture != null;
            m_picture.material.mainTexture = texture;
            if (texture == null)
            {
                return;
            }

            Vector3 half = PivotOffset;
            float fit = Mathf.Min(2f * half.x / texture.width, 2f * half.y / texture.height);
            m_picture.transform.localPosition = half;
            m_picture.transform.localScale = new Vector3(texture.width * fit, texture.height * fit, 1f);
        }
    }
}
