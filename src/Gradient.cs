/*
 * A UI mesh effect that colors each vertex by its height. The lowest vertex gets bottomColor, the
 * highest gets topColor, and the rest blend linearly between them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect
{
	[SerializeField] Color32 topColor = Color.white;
	[SerializeField] Color32 bottomColor = Color.black;

	public override void ModifyMesh(VertexHelper vh)
	{
		if (!IsActive())
			return;
		


		List<UIVertex> uiVertices = new List<UIVertex>();
		// The mesh comes out as a flat triangle list, with shared corners repeated for each
		// triangle. AddUIVertexTriangleStream rebuilds it from that same layout.
		vh.GetUIVertexStream(uiVertices);

		ModifyVertices(uiVertices);

		vh.Clear();
		vh.AddUIVertexTriangleStream(uiVertices);
	}

	public void ModifyVertices(List<UIVertex> vertexList)
	{
		int count = vertexList.Count;
		if (count == 0)
			return;


		float bottomY = vertexList[0].position.y;
		float topY = vertexList[0].position.y;
		for (int i = 1; i < count; i++)
		{
			float y = vertexList[i].position.y;
			
			if (y > topY)
			{
				topY = y;
			}
			else if (y < bottomY)
			{
				bottomY = y;
			}
		}
		float height = topY - bottomY;



		for (int i = 0; i < count; i++)
		{
			UIVertex vertex = vertexList[i];
			// Example: with bottomY 0 and topY 20, a vertex at y 5 gets t = 0.25, so it sits a
			// quarter of the way toward topColor.
			vertex.color = Color32.Lerp(bottomColor, topColor, (vertex.position.y - bottomY) / height);
			vertexList[i] = vertex;
		}
	}
}
