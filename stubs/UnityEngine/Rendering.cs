// Stand-in for the Unity engine: the camera, the screen and what renderers hold. Nothing is drawn:
// the host shows sprites, texture offsets and the rest as text.
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The camera maps screen pixels to world points orthographically, taking its aspect from
    /// Screen's size; the other types here only hold values.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize = 5;
        public float aspect => (float)Screen.width / Screen.height;

        // The first camera of an active object.
        public static Camera main => Engine.Objects.Where(o => o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        // Orthographic: pixel (0, 0) is the bottom left corner of the camera's view.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * orthographicSize * aspect,
                centre.y + (position.y / Screen.height * 2 - 1) * orthographicSize, centre.z + position.z);
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    // A blank sprite of a size in world units.
    public class Sprite : Object
    {
        public Bounds bounds { get; }
        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds = new Bounds { size = new Vector3(width, height, 0) };
        }
    }

    public class Renderer : Component
    {
        Material ownMaterial;
        public Material material
        {
            get => ownMaterial ??= new Material(Shader.Find("Sprites/Default"));
            set => ownMaterial = value;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public int sortingOrder;
    }

    public class Shader : Object
    {
        /// <summary>
        /// Any name, known or not, gives a new Shader here, where Unity returns null for a shader
        /// it can't find.
        /// </summary>
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
        public Material(Shader shader) => this.shader = shader;
    }

    public enum TextureWrapMode { Repeat, Clamp }

    public enum FilterMode { Point, Bilinear }

    public class Texture : Object
    {
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        readonly Color[] pixels;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
        public Color GetPixel(int x, int y) => pixels[y * width + x];
        public void Apply() { }
    }
}
