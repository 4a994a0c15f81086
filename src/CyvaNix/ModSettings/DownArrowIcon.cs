/*
 * Draws a solid downward-pointing triangle in the graphic's colour, with its base along the top
 * edge of the pixel-adjusted rect and its point at the bottom centre.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyvaNix.ModSettings
{
	internal sealed class DownArrowIcon : MaskableGraphic
	{
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect pixelAdjustedRect = GetPixelAdjustedRect();
			UIVertex simpleVert = UIVertex.simpleVert;
			simpleVert.color = color;
			simpleVert.position = new Vector2(pixelAdjustedRect.xMin, pixelAdjustedRect.yMax);
			vh.AddVert(simpleVert);
			simpleVert.position = new Vector2(pixelAdjustedRect.xMax, pixelAdjustedRect.yMax);
			vh.AddVert(simpleVert);
			simpleVert.position = new Vector2(pixelAdjustedRect.center.x, pixelAdjustedRect.yMin);
			vh.AddVert(simpleVert);
			// Indices 0 to 2 are the three vertices just added, which holds because vh.Clear()
			// emptied the helper first.
			vh.AddTriangle(0, 1, 2);
		}
	}
}
