// Stands in for the Unity engine: materials, textures, meshes, renderers, cameras and render settings (nothing is drawn).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    /// <summary>
    /// In this stub a Texture2D can be created with no arguments and holds no pixels. Unity's
    /// Texture2D constructors require a width and height.
    /// </summary>
    public class Texture2D : Texture { }
    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Bounds bounds { get; set; }
    }

    public class Material : Object
    {
        [NonSerialized] readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

        public Color color { get; set; } = Color.white;
        public Texture mainTexture { get; set; }

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            scales = new Dictionary<string, Vector2>(source.scales);
        }

        public void SetTextureScale(string name, Vector2 value) => scales[name] = value;
        public Vector2 GetTextureScale(string name) => scales.TryGetValue(name, out var s) ? s : Vector2.one;
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        [NonSerialized] readonly HashSet<Material> own = new HashSet<Material>();

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            get => mats.Length > 0 ? mats[0] : null;
            set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }

        public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }

        // The renderer's own copy of its shared material, made the first time it is read.
        public Material material
        {
            get => Own(0);
            set { sharedMaterial = value; own.Add(value); }
        }

        public Material[] materials
        {
            get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
            set { sharedMaterials = value; own.UnionWith(value); }
        }

        Material Own(int i)
        {
            if (i >= mats.Length || mats[i] is null) return null;
            if (!own.Contains(mats[i])) own.Add(mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)" });
            return mats[i];
        }
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float fieldOfView { get; set; } = 60f;

        // A perspective projection onto the camera's viewport in pixels; z is the depth in front of the camera.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = Screen.height * rect.height, k = h * 0.5f / (p.z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad));
            return new Vector3(Screen.width * (rect.x + rect.width * 0.5f) + p.x * k, Screen.height * rect.y + h * 0.5f + p.y * k, p.z);
        }

        public static Camera main
        {
            get
            {
                foreach (var g in EngineHost.objects)
                    if (g.tag == "MainCamera" && g.activeInHierarchy && g.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 in this stub, where Unity reports the current screen or window
        /// size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public static class RenderSettings
    {
        public static Color fogColor { get; set; } = new Color(0.5f, 0.5f, 0.5f);
    }
}
