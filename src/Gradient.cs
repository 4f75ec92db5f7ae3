/*
 * Recolours every vertex of the UI graphic it sits on with a vertical blend, from bottomColor at
 * the lowest vertex to topColor at the highest. ModifyMesh pulls the mesh out as a triangle list,
 * ModifyVertices finds the vertical extent and sets each colour, and the list is written back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


[AddComponentMenu("UI/Effects/Gradient")]

public class Gradient : BaseMeshEffect 
{
    [SerializeField]
    private Color32 topColor = Color.white;
    [SerializeField]
    private Color32 bottomColor = Color.black;

    public override void ModifyMesh(VertexHelper vh)
    {
        if(!IsActive())
        {
            return;
        }

        List<UIVertex> vertexList = new List<UIVertex>();
        vh.GetUIVertexStream(vertexList);

        ModifyVertices(vertexList);

        // Clearing before re-adding keeps the recoloured triangles from being appended after the
        // originals.
        vh.Clear();
        vh.AddUIVertexTriangleStream(vertexList);
    }

    public void ModifyVertices(List<UIVertex> vertexList)
    {
        int count = vertexList.Count;
        if (count == 0)
        {
            return;
        }
        UIVertex uiVertex = vertexList[0];
        float bottomY = uiVertex.position.y;
        float topY = uiVertex.position.y;
        // Both bounds start at the first vertex, so topY never drops below bottomY and one else-if
        // is enough.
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

        float uiElementHeight = topY - bottomY;
        
        for (int i = 0; i < count; i++)
        {
            UIVertex uiV = vertexList[i];
            // The factor is the vertex's share of the height. With bounds -5 and 10, a vertex at y
            // 0 gets 5/15, about a third of the way to topColor.
            uiV.color = Color32.Lerp(bottomColor, topColor, uiElementHeight > 0 ? (uiV.position.y - bottomY) / uiElementHeight : 0f);
            vertexList[i] = uiV;
        }
    }
}
