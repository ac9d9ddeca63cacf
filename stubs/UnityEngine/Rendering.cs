// Stand-in for the Unity engine (not the engine): cameras, renderers, meshes, materials, text and
// lights. They keep what they are given; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum LightType
    {
        Point,
        Directional
    }

    public enum TextureWrapMode
    {
        Repeat
    }

    public enum TextAlignment
    {
        Left,
        Center
    }

    public enum FontStyle
    {
        Normal
    }

    /// <summary>
    /// Orthographic, looking along +z from its transform, onto a 1280 x 720 screen through rect.
    /// </summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Picks the first object that has a Camera in this stub, while Unity returns the first
        /// enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        public float orthographicSize { get; set; } = 5;
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public Color backgroundColor { get; set; }

        /// <summary>Screen pixels, origin bottom left; z is the distance from the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float width = rect.width * Screen.width;
            float height = rect.height * Screen.height;
            float halfHeight = orthographicSize;
            float halfWidth = halfHeight * width / height;
            Vector3 eye = transform.position;
            return new Vector3(
                rect.x * Screen.width + (position.x - eye.x + halfWidth) / (2 * halfWidth) * width,
                rect.y * Screen.height + (position.y - eye.y + halfHeight) / (2 * halfHeight) * height,
                position.z - eye.z);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Always gives a new shader with that name in this stub, while Unity returns null for
            // a shader it cannot find.
            return new Shader { name = name };
        }
    }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }
        public TextureWrapMode wrapMode { get; set; }
    }

    public class Texture2D : Texture
    {
    }

    /// <summary>A part of a texture, 100 pixels to the unit.</summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot is ignored in this stub, while Unity stores it on the sprite and uses it
            // to place the sprite.
            return new Sprite { name = texture.name, texture = texture, rect = rect };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly HashSet<string> keywords = new HashSet<string>();

        public Material()
        {
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            values = new Dictionary<string, object>(source.values);
            keywords = new HashSet<string>(source.keywords);
        }

        public Shader shader { get; set; }
        public Texture mainTexture { get => values.GetValueOrDefault("_MainTex") as Texture; set => values["_MainTex"] = value; }

        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetTextureScale(string name, Vector2 value) => values[name + " scale"] = value;
        public void SetTextureOffset(string name, Vector2 value) => values[name + " offset"] = value;
        public void SetInt(string name, int value) => values[name] = value;
        public void EnableKeyword(string keyword) => keywords.Add(keyword);
        public void DisableKeyword(string keyword) => keywords.Remove(keyword);
    }

    /// <summary>Each renderer has its own material.</summary>
    public class Renderer : Component
    {
        private Material own;

        public Material material { get => own ??= new Material(); set => own = value; }

        internal override Component Copy()
        {
            Renderer copy = (Renderer)base.Copy();
            copy.own = new Material(material);
            return copy;
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;

        /// <summary>Centred on the position: the sprite's size times the scale.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 scale = transform.localScale;
                float width = sprite == null ? 0 : sprite.rect.width / 100;
                float height = sprite == null ? 0 : sprite.rect.height / 100;
                return new Bounds(transform.position, new Vector3(width * Math.Abs(scale.x), height * Math.Abs(scale.y)));
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];
        private Color startColor;
        private Color endColor;
        private float startWidth;
        private float endWidth;

        public bool useWorldSpace { get; set; } = true;
        public int positionCount => points.Length;

        public Vector3 GetPosition(int index) => points[index];

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetVertexCount(int count) => Array.Resize(ref points, count);

        public void SetPositions(Vector3[] positions) => Array.Copy(positions, points, Math.Min(positions.Length, points.Length));
    }

    public class Mesh : Object
    {
        private Vector3[] vertices = new Vector3[0];
        private Vector2[] uv = new Vector2[0];

        public int[] triangles { get; private set; } = new int[0];

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
        }

        public void SetVertices(List<Vector3> inVertices) => vertices = inVertices.ToArray();
        /// <summary>
        /// The submesh is ignored in this stub, as is the channel in SetUVs below, while Unity
        /// keeps separate triangle lists per submesh and separate UV sets per channel.
        /// </summary>
        public void SetTriangles(int[] inTriangles, int submesh) => triangles = (int[])inTriangles.Clone();
        public void SetUVs(int channel, List<Vector2> uvs) => uv = uvs.ToArray();

        /// <summary>
        /// Empty in this stub, while Unity computes normals here, and bounds in RecalculateBounds
        /// below.
        /// </summary>
        public void RecalculateNormals()
        {
        }

        public void RecalculateBounds()
        {
        }
    }

    public class MeshFilter : Component
    {
        private Mesh own;

        public Mesh mesh { get => own ??= new Mesh(); set => own = value; }
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; }
    }

    public class Font : Object
    {
        /// <summary>Every character has the same advance, half the size asked.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size, FontStyle style)
        {
            // Always returns true in this stub, while Unity returns false for a character that is
            // not in the font texture.
            info = new CharacterInfo { advance = size / 2 };
            return true;
        }
    }

    public struct CharacterInfo
    {
        public int advance { get; set; }
    }

    /// <summary>Brings its MeshRenderer, as Unity's does.</summary>
    public class TextMesh : Component
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public float characterSize { get; set; } = 1;
        public Color color { get; set; } = Color.white;
        public TextAlignment alignment { get; set; }

        internal override void Added()
        {
            if (GetComponent<MeshRenderer>() == null)
            {
                gameObject.AddComponent<MeshRenderer>();
            }
        }
    }
}
