/*
 * A UI mesh effect that recolours a graphic's vertices with a two-colour gradient. It scans the
 * vertex stream for the lowest and highest y, or x for Horizontal, and maps each vertex position
 * into 0..1 across that span. It then subtracts Offset and lerps from EndColor at the low edge to
 * StartColor at the high edge.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[AddComponentMenu("UI/Effects/Gradient")]
public class Gradient : BaseMeshEffect {
	[SerializeField]
	private Color32 StartColor = Color.white;

	[SerializeField]
	private Color32 EndColor = Color.black;

	[SerializeField]
	public Type GradientType;

	[Range(-1.5f,1.5f)]
	[SerializeField]
	public float Offset = 0;

	public enum Type
	{
	  Vertical,
	  Horizontal,
	}

	public override void ModifyMesh(VertexHelper helper)
	{
	  if (!IsActive() || helper.currentVertCount == 0)
	  {
	    return;
	  }

	  List<UIVertex> vertexList = new List<UIVertex>();
	  helper.GetUIVertexStream(vertexList);
	  int count = vertexList.Count;

	  switch (GradientType)
	  {
	    case Type.Vertical:
	      var bottomY = vertexList[0].position.y;
	      var topY = vertexList[0].position.y;
	      var y = 0f;
	      // Both bounds start at vertex 0, so the loop skips index 0; else-if is enough because a
	      // value can never both raise the top and lower the bottom.
	      for (int i = count - 1; i >= 1; --i)
	      {
		y = vertexList[i].position.y;
		if (y > topY)
		{
		  topY = y;
		}
		else if (y < bottomY)
		{
		  bottomY = y;
		}
	      }

	      // Example: bottom 0 and top 100 give 0.01, so a vertex at y 25 with Offset 0 gets t
	      // 0.25. Color32.Lerp clamps t, so a nonzero Offset turns part of the span solid.
	      var tempVertexBottomVertical = 1f/(topY - bottomY);
	      UIVertex vertexVertical = new UIVertex();
	      for (int i = 0; i < helper.currentVertCount; i++)
	      {
		helper.PopulateUIVertex(ref vertexVertical, i);
		vertexVertical.color = Color32.Lerp(EndColor, StartColor, (vertexVertical.position.y - bottomY) * tempVertexBottomVertical - Offset);
		helper.SetUIVertex(vertexVertical, i);
	      }
	      break;

	    case Type.Horizontal:
	      var bottomX = vertexList[0].position.x;
	      var topX = vertexList[0].position.x;
	      var x = 0f;
	      for (int i = count - 1; i >= 1; --i)
	      {
		x = vertexList[i].position.x;
		if (x > topX)
		{
		  topX = x;
		}
		else if (x < bottomX)
		{
		  bottomX = x;
		}
	      }

	      var tempVertexBottomHorizontal = 1f/ (topX - bottomX);
	      UIVertex vertexHorizontal = new UIVertex();
	      for (int i = 0; i < helper.currentVertCount; i++)
	      {
		helper.PopulateUIVertex(ref vertexHorizontal, i);
		vertexHorizontal.color = Color32.Lerp(EndColor, StartColor, (vertexHorizontal.position.x - bottomX) * tempVertexBottomHorizontal - Offset);
		helper.SetUIVertex(vertexHorizontal, i);
	      }
	      break;
	  }
	}

}
