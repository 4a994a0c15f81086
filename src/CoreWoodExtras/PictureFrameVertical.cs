/*
 * Vertical picture frame: overrides PictureFrameBase's pivot offset, with a higher y of 0.729, and
 * its name.
 */
using UnityEngine;

namespace CoreWoodExtras;

internal class PictureFrameVertical : PictureFrameBase
{
    public override Vector3 PivotOffset { get; set; } = new(0.4473f, 0.729f, 0f);
    public override string Name { get; set; } = "$piece_mm_first_pictureframe_vertical";
}
