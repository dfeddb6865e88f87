// Stand-in for Unity's rendering classes (Camera, Renderer, Material, Shader, textures, Graphics, Gizmos, GeometryUtility): they hold and record values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public int cullingMask = -1;
        public RenderTexture targetTexture;
        float? _aspect;
        public float aspect { get => _aspect ?? (Screen.height > 0 ? Screen.width / (float)Screen.height : 1f); set => _aspect = value; }

        // The first enabled camera tagged "MainCamera", else the first enabled camera.
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (var c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled) continue;
                    if (c.gameObject.tag == "MainCamera") return c;
                    if (first == null) first = c;
                }
                // Unity gives null when no enabled camera carries the MainCamera tag; this stub
                // falls back to the first enabled camera instead.
                return first;
            }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        // Host-side: whether a camera would see it (default true).
        public bool isVisible { get; set; } = true;
        Bounds? _bounds;
        // World bounds: set by the host, else a unit cube at the transform, scaled like it.
        public Bounds bounds { get => _bounds ?? new Bounds(transform.position, transform.lossyScale); set => _bounds = value; }
        Material _shared, _instance;
        public Material sharedMaterial { get => _shared; set { _shared = value; _instance = null; } }
        // Like Unity: the first read makes an instance copy of the shared material, used from then on.
        public Material material
        {
            get
            {
                if (_instance == null)
                {
                    _instance = _shared != null ? new Material(_shared) { name = _shared.name + " (Instance)" } : new Material(Shader.Find("Standard"));
                    _shared = _instance;
                }
                return _instance;
            }
            set { _shared = _instance = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name; renderQueue = source.renderQueue;
            foreach (var kv in source.props) props[kv.Key] = kv.Value;
        }
        T Get<T>(string n, T def) => props.TryGetValue(n, out var v) && v is T t ? t : def;
        public void SetColor(string n, Color c) => props[n] = c;
        public Color GetColor(string n) => Get(n, Color.white);
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => Get<Texture>(n, null);
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        static readonly Dictionary<string, float> globals = new Dictionary<string, float>();
        static Shader() { Host.OnReset += () => { found.Clear(); globals.Clear(); }; }
        /// <summary>
        /// Always true here; in Unity the answer depends on whether the graphics device can run the
        /// shader.
        /// </summary>
        public bool isSupported => true;
        // The same shader object per name, like an asset.
        public static Shader Find(string name)
        {
            // Any name yields a shader here, even one that no asset defines, unlike Unity, where
            // Shader.Find gives null for a name it cannot find.
            if (!found.TryGetValue(name, out var s) || s == null) found[name] = s = new Shader { name = name };
            return s;
        }
        public static void SetGlobalFloat(string n, float v) => globals[n] = v;
        public static float GetGlobalFloat(string n) => globals.TryGetValue(n, out var v) ? v : 0f;
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class RenderTexture : Texture
    {
        // Host-side: temporaries handed out by GetTemporary and not yet released.
        public static readonly List<RenderTexture> Temporaries = new List<RenderTexture>();
        static RenderTexture() { Host.OnReset += () => { Temporaries.Clear(); active = null; }; }
        public static RenderTexture active;
        public int depth;
        public RenderTextureFormat format;
        public int antiAliasing = 1;
        public bool isPowerOfTwo;
        public bool useMipMap;
        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { this.width = width; this.height = height; this.depth = depth; this.format = format; }
        public static RenderTexture GetTemporary(int width, int height, int depth = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            // Each call builds a new texture, while Unity may hand back a pooled one that an
            // earlier ReleaseTemporary returned.
            var t = new RenderTexture(width, height, depth, format);
            Temporaries.Add(t);
            return t;
        }
        public static void ReleaseTemporary(RenderTexture t) { Temporaries.Remove(t); }
    }

    public class Sprite : Object
    {
    }

    public class Font : Object
    {
        Material _material;
        public Material material { get => _material ??= new Material(Shader.Find("UI/Default Font")); set => _material = value; }
    }

    public static class Graphics
    {
        // Host-side record of the last Blit / BlitMultiTap.
        public class BlitCall { public Texture source; public RenderTexture dest; public Material material; public Vector2[] offsets; }
        public static BlitCall LastBlit;
        static Graphics() { Host.OnReset += () => { LastBlit = null; }; }
        static void Record(Texture s, RenderTexture d, Material m, Vector2[] o) { LastBlit = new BlitCall { source = s, dest = d, material = m, offsets = o }; }
        /// <summary>
        /// Nothing is copied into dest: Unity renders the source into the destination, but this
        /// stub only records the call in LastBlit.
        /// </summary>
        public static void Blit(Texture source, RenderTexture dest) => Record(source, dest, null, null);
        public static void BlitMultiTap(Texture source, RenderTexture dest, Material mat, params Vector2[] offsets) => Record(source, dest, mat, offsets);
    }

    public static class Gizmos
    {
        // Host-side record of each draw call: kind ("Cube", "WireCube", "Line", "Sphere", "WireSphere"), the two vectors / radius, color and matrix in force.
        public struct Call { public string kind; public Vector3 a, b; public float radius; public Color color; public Matrix4x4 matrix; }
        public static readonly List<Call> Calls = new List<Call>();
        public static Color color = Color.white;
        public static Matrix4x4 matrix = Matrix4x4.identity;
        static Gizmos() { Host.OnReset += () => { Calls.Clear(); color = Color.white; matrix = Matrix4x4.identity; }; }
        static void Add(string k, Vector3 a, Vector3 b, float r) => Calls.Add(new Call { kind = k, a = a, b = b, radius = r, color = color, matrix = matrix });
        public static void DrawCube(Vector3 center, Vector3 size) => Add("Cube", center, size, 0);
        public static void DrawWireCube(Vector3 center, Vector3 size) => Add("WireCube", center, size, 0);
        public static void DrawLine(Vector3 from, Vector3 to) => Add("Line", from, to, 0);
        public static void DrawSphere(Vector3 center, float radius) => Add("Sphere", center, Vector3.zero, radius);
    }

    public static class GeometryUtility
    {
        // Unity's order: left, right, bottom, top, near, far; normals point inside.
        public static Plane[] CalculateFrustumPlanes(Camera cam)
        {
            Transform t = cam.transform;
            Vector3 p = t.position, f = t.rotation * Vector3.forward, r = t.rotation * Vector3.right, u = t.rotation * Vector3.up;
            var planes = new Plane[6];
            if (cam.orthographic)
            {
                float hh = cam.orthographicSize, hw = hh * cam.aspect;
                planes[0] = new Plane(r, p - r * hw);
                planes[1] = new Plane(-r, p + r * hw);
                planes[2] = new Plane(u, p - u * hh);
                planes[3] = new Plane(-u, p + u * hh);
            }
            else
            {
                float v = cam.fieldOfView * 0.5f * Mathf.Deg2Rad, h = (float)Math.Atan(Math.Tan(v) * cam.aspect);
                float ch = (float)Math.Cos(h), sh = (float)Math.Sin(h), cv = (float)Math.Cos(v), sv = (float)Math.Sin(v);
                planes[0] = new Plane(r * ch + f * sh, p);
                planes[1] = new Plane(-r * ch + f * sh, p);
                planes[2] = new Plane(u * cv + f * sv, p);
                planes[3] = new Plane(-u * cv + f * sv, p);
            }
            planes[4] = new Plane(f, p + f * cam.nearClipPlane);
            planes[5] = new Plane(-f, p + f * cam.farClipPlane);
            return planes;
        }

        // False when the box lies fully behind some plane.
        public static bool TestPlanesAABB(Plane[] planes, Bounds b)
        {
            foreach (var pl in planes)
            {
                Vector3 n = pl.normal, e = b.extents;
                float reach = Math.Abs(n.x) * e.x + Math.Abs(n.y) * e.y + Math.Abs(n.z) * e.z;
                if (pl.GetDistanceToPoint(b.center) + reach < 0) return false;
            }
            return true;
        }
    }
}
