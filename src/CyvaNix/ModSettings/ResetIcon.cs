/*
 * Draws a circular reset arrow as a UI mesh. The mesh has a ring arc built from Segments quads
 * that sweep anticlockwise from 60° to 330°, then a triangular head at the 330° end. Quad and
 * Triangle each append their vertices and index them from the current vertex count, so every shape
 * stacks in one mesh in the graphic's colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CyvaNix.ModSettings
{
	internal sealed class ResetIcon : MaskableGraphic
	{
		private const int Segments = 28;

		protected override void OnPopulateMesh(VertexHelper vh)
		{
			vh.Clear();
			Rect pixelAdjustedRect = GetPixelAdjustedRect();
			Vector2 center = pixelAdjustedRect.center;
			// For a 40 px square, radius is 14.4 and ringWidth 4.32, so the ring runs from 12.24
			// to 16.56 out from the centre.
			float radius = Mathf.Min(pixelAdjustedRect.width, pixelAdjustedRect.height) * 0.36f;
			float ringWidth = radius * 0.3f;
			// Three quarters of a ring, open where the arrow head sits.
			for (int i = 0; i < Segments; i++)
			{
				// Each segment spans (330 - 60) / 28, about 9.64°. Using i + 1 for the far edge
				// makes the last segment end exactly at 330°.
				float angle = Mathf.Lerp(60f, 330f, (float)i / Segments) * Mathf.Deg2Rad;
				float nextAngle = Mathf.Lerp(60f, 330f, (float)(i + 1) / Segments) * Mathf.Deg2Rad;
				Quad(vh, Polar(center, radius + ringWidth * 0.5f, angle), Polar(center, radius + ringWidth * 0.5f, nextAngle), Polar(center, radius - ringWidth * 0.5f, nextAngle), Polar(center, radius - ringWidth * 0.5f, angle));
			}
			float arcEnd = 330f * Mathf.Deg2Rad;
			Vector2 headBase = Polar(center, radius, arcEnd);
			// This is the anticlockwise direction at arcEnd, the way the arc sweeps, so the tip
			// points onward from the ring's end.
			Vector2 tangent = new Vector2(-Mathf.Sin(arcEnd), Mathf.Cos(arcEnd));
			Vector2 outward = new Vector2(Mathf.Cos(arcEnd), Mathf.Sin(arcEnd));
			float headLength = ringWidth * 2.2f;
			Triangle(vh, headBase + tangent * headLength, headBase + outward * headLength * 0.9f, headBase - outward * headLength * 0.9f);
		}

		private static Vector2 Polar(Vector2 centre, float radius, float angle)
		{
			return centre + new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * radius;
		}

		private void Quad(VertexHelper vh, Vector2 a, Vector2 b, Vector2 c, Vector2 d)
		{
			// Capturing the count before adding makes the triangle indices point at these four
			// vertices, whatever shapes came earlier.
			int currentVertCount = vh.currentVertCount;
			Vertex(vh, a);
			Vertex(vh, b);
			Vertex(vh, c);
			Vertex(vh, d);
			vh.AddTriangle(currentVertCount, currentVertCount + 1, currentVertCount + 2);
			vh.AddTriangle(currentVertCount, currentVertCount + 2, currentVertCount + 3);
		}

		private void Triangle(VertexHelper vh, Vector2 a, Vector2 b, Vector2 c)
		{
			int currentVertCount = vh.currentVertCount;
			Vertex(vh, a);
			Vertex(vh, b);
			Vertex(vh, c);
			vh.AddTriangle(currentVertCount, currentVertCount + 1, currentVertCount + 2);
		}

		private void Vertex(VertexHelper vh, Vector2 position)
		{
			UIVertex simpleVert = UIVertex.simpleVert;
			simpleVert.position = position;
			simpleVert.color = color;
			vh.AddVert(simpleVert);
		}
	}
}
