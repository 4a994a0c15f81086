using UnityEngine;

namespace CoreWoodExtras
{
    /// <summary>
    /// Base of the picture frame pieces; each frame sets its own pivot offset and name.
    /// </summary>
    public class PictureFrameBase : MonoBehaviour
    {
        public virtual Vector3 PivotOffset { get; set; }
        public virtual string Name { get; set; }
    }
}
