using UnityEngine;
using UnityEngine.UI;

namespace CyvaNix.ModSettings
{
	internal sealed class CloseIcon : MaskableGraphic
	{
		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect pixelAdjustedRect = GetPixelAdjustedRect();
			Vector2 center = pixelAdjustedRect.center;
			// This is half the shorter side, so each arm runs corner to corner of a centred
			// square. 40 px gives halfSide 20 and a 5.6 px stroke, never under 2.
			float halfSide = Mathf.Min(pixelAdjustedRect.width, pixelAdjustedRect.height) * 0.5f;
			float thickness = Mathf.Max(2f, halfSide * 0.28f);
			Bar(vh, center + new Vector2(-halfSide, -halfSide), center + new Vector2(halfSide, halfSide), thickness);
			Bar(vh, center + new Vector2(-halfSide, halfSide), center + new Vector2(halfSide, -halfSide), thickness);
		}

		// A straight stroke between two points, drawn as a quad either side of the line.
		private void Bar(VertexHelper vh, Vector2 from, Vector2 to, float thickness)
		{
			Vector2 offset = to - from;
			// This is perpendicular to the stroke and half its thickness long. Adding and
			// subtracting it gives the quad's two long edges.
			offset = new Vector2(-offset.normalized.y, offset.normalized.x) * (thickness * 0.5f);
			int currentVertCount = vh.currentVertCount;
			UIVertex simpleVert = UIVertex.simpleVert;
			simpleVert.color = color;
			simpleVert.position = from + offset;
			vh.AddVert(simpleVert);
			simpleVert.position = to + offset;
			vh.AddVert(simpleVert);
			simpleVert.position = to - offset;
			vh.AddVert(simpleVert);
			simpleVert.position = from - offset;
			vh.AddVert(simpleVert);
			vh.AddTriangle(currentVertCount, currentVertCount + 1, currentVertCount + 2);
			vh.AddTriangle(currentVertCount, currentVertCount + 2, currentVertCount + 3);
		}
	}
}
