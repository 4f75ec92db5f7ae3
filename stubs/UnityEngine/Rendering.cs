// Stand-in for the Unity engine, written from the game's calls (not Unity's code).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        public static Camera main
        {
            get
            {
                foreach (var go in Engine.objects.ToArray())
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                    {
                        var cam = go.GetComponent<Camera>();
                        if (!(cam is null) && cam.enabled) return cam;
                    }
                return null;
            }
        }

        /// <summary>
        /// Returns the world point unchanged, with no projection; Unity maps it to pixel
        /// coordinates with the depth in z.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        // Screen and world points are the same here (as above): the ray goes straight down through that point.
        public Ray ScreenPointToRay(Vector3 position) => new Ray(position + Vector3.up, new Vector3(0, -1, 0));
    }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Ignores cam, rotation and scale and always succeeds; Unity projects through the
            // camera and returns false when the point misses the rectangle's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }

    public class Renderer : Component
    {
        Material mat;
        bool ownMaterial;

        public bool enabled = true;

        // As in Unity, reading material gives this renderer its own copy of the shared one.
        public Material material
        {
            get
            {
                if (!ownMaterial) { mat = mat is null ? new Material((Shader)null) : new Material(mat); ownMaterial = true; }
                return mat;
            }
        }
        public Material sharedMaterial { get => mat; set { mat = value; ownMaterial = false; } }
    }

    public class MeshRenderer : Renderer { }

    // Holds the mesh a UI graphic was last drawn with (Graphic.Draw).
    public class CanvasRenderer : Component
    {
        internal Mesh mesh;
        public Mesh GetMesh() => mesh;
    }

    public class Mesh : Object
    {
        public Color32[] colors32;
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            set => System.Array.Resize(ref positions, value);
        }
        public void SetPositions(Vector3[] newPositions)
        {
            for (int i = 0; i < newPositions.Length && i < positions.Length; i++) positions[i] = newPositions[i];
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            // An unknown name creates and caches a new shader here; Unity's Shader.Find returns
            // null when no shader has that name.
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Shader shader;
        public int renderQueue = 2000;

        public Material(Shader shader) { this.shader = shader; name = shader is null ? "" : shader.name; }
        public Material(Material source)
        {
            shader = source.shader;
            renderQueue = source.renderQueue;
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            textures = new Dictionary<string, Texture>(source.textures);
            scales = new Dictionary<string, Vector2>(source.scales);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color { set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => colors[name] = value;
        public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
        public void SetTexture(string name, Texture value) => textures[name] = value;
        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
    }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public class Sprite : Object
    {
        Texture2D tex;
        internal Sprite() { }
        public Texture2D texture => tex ??= new Texture2D { name = name };
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}
