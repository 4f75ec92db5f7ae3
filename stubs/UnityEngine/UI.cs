// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public struct UIVertex
    {
        public Vector3 position;
        public Color32 color;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;

        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();

        // Drawn by the engine after a frame's updates; the mesh is built the first time it is shown and then kept:
        // a 100 x 100 quad in its colour, handed to the mesh effects on its object, as Unity's canvas rebuild does.
        internal void Draw()
        {
            if (!(canvasRenderer.mesh is null)) return;
            var vh = new VertexHelper();
            foreach (var p in new[] { new Vector3(-50, -50, 0), new Vector3(-50, 50, 0), new Vector3(50, 50, 0), new Vector3(50, -50, 0) })
                vh.AddVert(new UIVertex { position = p, color = color });
            vh.AddTriangle(0, 1, 2);
            vh.AddTriangle(2, 3, 0);
            foreach (var effect in gameObject.GetComponents<BaseMeshEffect>()) if (effect.enabled) effect.ModifyMesh(vh);
            canvasRenderer.mesh = vh.ToMesh();
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public struct SpriteState
    {
        public Sprite pressedSprite;
    }

    public class Selectable : UIBehaviour
    {
        public SpriteState spriteState;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        float val;
        public float minValue = 0f;
        public float maxValue = 1f;
        public float value
        {
            get => val;
            set { float v = Mathf.Clamp(value, minValue, maxValue); val = v; }
        }
    }

    public class InputField : Selectable
    {
        public string text = "";
    }

    // A real vertex list: vertices plus triangle indices, as a mesh effect sees them.
    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (int i in indices) stream.Add(verts[i]);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> stream)
        {
            int start = verts.Count;
            verts.AddRange(stream);
            for (int i = 0; i < stream.Count; i++) indices.Add(start + i);
        }

        internal Mesh ToMesh() => new Mesh { colors32 = verts.ConvertAll(v => v.color).ToArray() };
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }
}
