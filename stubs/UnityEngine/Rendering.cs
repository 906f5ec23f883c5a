// Stand-in for Unity's rendering classes and assets (Material, Renderer, MeshRenderer, SkinnedMeshRenderer, MeshFilter, Mesh, Sprite, Camera, ParticleSystem); nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Material keeps only named colors and a texture offset. Renderer.material swaps in a private
    /// copy of sharedMaterial on first access, as Unity does, and nothing here is drawn.
    /// </summary>
    public class Material : Object
    {
        [NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            colors = new Dictionary<string, Color>(source.colors);
            mainTextureOffset = source.mainTextureOffset;
        }

        /// <summary>The "_Color" property.</summary>
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Vector2 mainTextureOffset { get; set; }

        public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;

        internal override Object CloneAsset() => new Material(this);
    }

    public class Renderer : Component
    {
        [NonSerialized] bool instanced;

        public Material sharedMaterial { get; set; }

        /// <summary>The renderer's own material: on first access a copy of sharedMaterial, which it then replaces.</summary>
        public Material material
        {
            get
            {
                if (!instanced)
                {
                    sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
                    instanced = true;
                }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
        public Transform[] bones { get; set; } = new Transform[0];
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Mesh : Object { }

    public class Sprite : Object { }

    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public DepthTextureMode depthTextureMode { get; set; }
    }

    public class ParticleSystem : Component { }
}
