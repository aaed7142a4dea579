// Stand-in for Unity's rendering classes (the Unity engine is not rebuilt; nothing is drawn): materials,
// shaders, textures, meshes, renderers and cameras keep what the scripts set and give it back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Materials, meshes, renderers and cameras only keep what scripts set, and camera projections
    /// use the whole Screen; nothing is drawn. Shader.Find always returns a new Shader of that
    /// name, where Unity gives null for an unknown shader.
    /// </summary>
    public class Shader : Object
    {
        internal static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();

        public static Shader Find(string name) { return new Shader { name = name }; }

        public static void SetGlobalColor(string propertyName, Color color) { globalColors[propertyName] = color; }
    }

    public class Material : Object
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            shader = source.shader;
            properties = new Dictionary<string, object>(source.properties);
            name = source.name;
        }

        internal Material() { }

        public Shader shader { get; set; }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        /// <summary>
        /// Kept apart from SetTextureOffset("_MainTex", …) here, unlike Unity, where both are the
        /// same offset.
        /// </summary>
        public Vector2 mainTextureOffset { get; set; }

        public void SetColor(string propertyName, Color value) { properties[propertyName] = value; }

        public Color GetColor(string propertyName) { return properties.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white; }

        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }

        public float GetFloat(string propertyName) { return properties.TryGetValue(propertyName, out object v) && v is float f ? f : 0f; }

        public void SetTexture(string propertyName, Texture value) { properties[propertyName] = value; }

        public Texture GetTexture(string propertyName) { return properties.TryGetValue(propertyName, out object v) ? v as Texture : null; }

        public void SetTextureOffset(string propertyName, Vector2 offset) { properties[propertyName + "_ST"] = offset; }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; } = 1;

        public virtual int height { get; set; } = 1;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        internal Texture2D() { }

        public void Apply() { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; internal set; }

        public Rect rect { get; internal set; }

        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / 100f, rect.height / 100f, 0f)); } }

        /// <summary>
        /// The pivot is ignored: bounds stay centred on the origin at 100 pixels per unit, where
        /// Unity uses the pivot and the sprite's pixelsPerUnit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class Font : Object { }

    public static class StaticBatchingUtility
    {
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];

        public Vector2[] uv { get; set; } = new Vector2[0];

        /// <summary>
        /// A separate array from colors32 here; in Unity both read and write the same vertex
        /// colours.
        /// </summary>
        public Color[] colors { get; set; } = new Color[0];

        public Color32[] colors32 { get; set; } = new Color32[0];

        public bool isReadable { get; set; } = true;

        public Bounds bounds { get; set; }

        public int vertexCount { get { return vertices.Length; } }
    }

    public class MeshFilter : Component
    {
        /// <summary>
        /// Returns the shared mesh itself; Unity's getter first gives the filter its own copy.
        /// </summary>
        public Mesh mesh { get; set; }

        public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
    }

    public class Renderer : Component
    {
        Material[] sharedMaterialList = new Material[0];
        bool instanced;

        public bool enabled { get; set; } = true;

        /// <summary>
        /// True whenever the renderer is enabled and its object is active; in Unity, some camera
        /// must also render it.
        /// </summary>
        public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

        public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }

        public Material sharedMaterial
        {
            get { return sharedMaterialList.Length > 0 ? sharedMaterialList[0] : null; }
            set { sharedMaterialList = new[] { value }; instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])sharedMaterialList.Clone(); }
            set { sharedMaterialList = (Material[])value.Clone(); instanced = false; }
        }

        /// <summary>As in Unity, reading material gives this renderer its own copies of its materials.</summary>
        public Material material
        {
            get { return materials.Length > 0 ? sharedMaterialList[0] : null; }
            set { sharedMaterialList = new[] { value }; instanced = true; }
        }

        public Material[] materials
        {
            get
            {
                if (!instanced)
                {
                    for (int i = 0; i < sharedMaterialList.Length; i++)
                        if (sharedMaterialList[i] != null) sharedMaterialList[i] = new Material(sharedMaterialList[i]) { name = sharedMaterialList[i].name + " (Instance)" };
                    instanced = true;
                }
                return (Material[])sharedMaterialList.Clone();
            }
            set { sharedMaterialList = (Material[])value.Clone(); instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        static Camera mainCamera;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                if (mainCamera != null && mainCamera.isActiveAndEnabled) return mainCamera;
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return mainCamera = cam;
                }
                return null;
            }
            internal set { mainCamera = value; }
        }

        public float fieldOfView { get; set; } = 60f;

        public float orthographicSize { get; set; } = 5f;

        public bool orthographic { get; set; }

        public float farClipPlane { get; set; } = 1000f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public float depth { get; set; }

        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        /// <summary>A perspective projection of the world point onto the screen (x, y in pixels, z the depth).</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            if (orthographic)
                return new Vector3(0.5f + local.x / (2f * orthographicSize * aspect), 0.5f + local.y / (2f * orthographicSize), local.z);
            float depthZ = local.z;
            float halfHeight = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depthZ;
            if (halfHeight == 0f) return new Vector3(0.5f, 0.5f, depthZ);
            return new Vector3(0.5f + local.x / (2f * halfHeight * aspect), 0.5f + local.y / (2f * halfHeight), depthZ);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float halfHeight = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            var local = new Vector3((position.x - 0.5f) * 2f * halfHeight * aspect, (position.y - 0.5f) * 2f * halfHeight, position.z);
            return transform.TransformPoint(local);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray starts at the camera's position, not on the near plane, so an orthographic
            // camera's rays fan out instead of running parallel as in Unity.
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, farClipPlane));
            return new Ray(transform.position, far - transform.position);
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; set; }

        public Vector3 direction { get; set; }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }

        public Vector3 GetPoint(float distance) { return origin + direction * distance; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here, defaulting to 1080 by 1920; in Unity both are read-only.
        /// </summary>
        public static int width { get; set; } = 1080;

        public static int height { get; set; } = 1920;
    }

    public static class QualitySettings
    {
        static int level = 2;

        public static string[] names { get; } = { "Low", "Medium", "High" };

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, names.Length - 1); }

        public static int GetQualityLevel() { return level; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawCube(Vector3 center, Vector3 size) { }

        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}
