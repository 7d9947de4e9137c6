// Stands in for the Unity engine's renderers (Renderer, SpriteRenderer, MeshRenderer, MeshFilter)
// and ParticleSystem: they hold what the scripts set and compute their world bounds; nothing is drawn.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] shared = new Material[0];
        internal bool instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Material sharedMaterial
        {
            get { return shared.Length > 0 ? shared[0] : null; }
            set { shared = new[] { value }; instanced = false; }
        }

        public Material material
        {
            get { Material[] m = materials; return m.Length > 0 ? m[0] : null; }
            set { materials = new[] { value }; }
        }

        // The first read gives this renderer its own copies of the shared materials (a default one when it has none).
        public Material[] materials
        {
            get
            {
                if (shared.Length == 0)
                {
                    shared = new[] { new Material(Shader.Find("Default")) { name = "Default-Material" } };
                }
                if (!instanced)
                {
                    shared = shared.Select(m => m != null ? new Material(m) { name = m.name + " (Instance)" } : null).ToArray();
                    instanced = true;
                }
                return (Material[])shared.Clone();
            }
            set
            {
                shared = (Material[])value.Clone();
                instanced = true;
            }
        }

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;

        public override Bounds bounds { get { return sprite != null ? Physics.WorldBox(transform, sprite.bounds) : base.bounds; } }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        public Mesh mesh
        {
            get { return sharedMesh ?? (sharedMesh = new Mesh()); }
            set { sharedMesh = value; }
        }
    }

    public class MeshRenderer : Renderer
    {
        public override Bounds bounds
        {
            get
            {
                MeshFilter filter = GetComponent<MeshFilter>();
                return filter != null && filter.sharedMesh != null ? Physics.WorldBox(transform, filter.sharedMesh.bounds) : base.bounds;
            }
        }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        bool paused;
        public bool enableEmission = true;

        public bool isPlaying { get { return playing && !paused; } }

        public void Play()
        {
            playing = true;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
        }

        public void Pause()
        {
            paused = true;
        }

        /// <summary>
        /// Empty in this stub, since no particles exist, while Unity's Clear removes the system's
        /// live particles.
        /// </summary>
        public void Clear()
        {
        }
    }
}
