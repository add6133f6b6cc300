// Stand-in for the Unity engine's rendering, animation, particles, audio and video: components that
// keep their state and draw or play nothing. Art is a blank placeholder.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Texture2D : Texture
    {
        /// <summary>
        /// Width and height are ignored and the texture keeps no size, unlike Unity's Texture2D,
        /// which allocates pixels of that size.
        /// </summary>
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public class Mesh : Object
    {
        public int vertexCount;

        public void CombineMeshes(CombineInstance[] combine)
        {
            // Only the vertex counts are summed: no geometry is merged and the transforms are
            // ignored, whereas Unity builds a combined mesh.
            vertexCount = combine.Sum(c => c.mesh == null ? 0 : c.mesh.vertexCount);
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh;
        public Matrix4x4 transform;
    }

    public enum MotionVectorGenerationMode
    {
        Object,
        ForceNoMotion
    }

    public enum LightShadows
    {
        None,
        Hard,
        Soft
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = { new Material() };
        bool ownMaterials;
        public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
        public bool receiveShadows = true;
        public LightProbeUsage lightProbeUsage = LightProbeUsage.BlendProbes;
        public ReflectionProbeUsage reflectionProbeUsage = ReflectionProbeUsage.BlendProbes;
        public MotionVectorGenerationMode motionVectorGenerationMode;

        public Material sharedMaterial
        {
            get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
            set { sharedMaterials = new[] { value }; }
        }

        /// <summary>Reading gives this renderer its own copies of its materials.</summary>
        public Material[] materials
        {
            get
            {
                if (!ownMaterials)
                {
                    sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m)).ToArray();
                    ownMaterials = true;
                }
                return sharedMaterials;
            }
            set { sharedMaterials = value; }
        }

        public Material material
        {
            get { return materials[0]; }
            set { sharedMaterials[0] = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh = new Mesh { vertexCount = 24 };
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public Color color = Color.white;
        public LightShadows shadows;
        public LightShadowResolution shadowResolution;
        public float spotAngle = 30;
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Engine.SceneComponents<Camera>().FirstOrDefault(c => c.enabled && c.go.activeInHierarchy && c.CompareTag("MainCamera")); }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        /// <summary>Stand-in: the triggers set, in order.</summary>
        public readonly List<string> Triggers = new List<string>();

        /// <summary>
        /// Triggers and bools are only recorded; no state machine runs and no animation plays,
        /// unlike Unity's Animator.
        /// </summary>
        public void SetTrigger(string name) { Triggers.Add(name); }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class ParticleSystem : Component
    {
        bool playing;
        float rate = 10;

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float value) { return new MinMaxCurve { constant = value }; }
        }

        public struct EmissionModule
        {
            internal ParticleSystem system;

            public MinMaxCurve rateOverTime
            {
                get { return system.rate; }
                set { system.rate = value.constant; }
            }
        }

        public EmissionModule emission { get { return new EmissionModule { system = this }; } }
        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }
        /// <summary>
        /// Goes false as soon as Stop is called, while Unity's IsAlive stays true until the
        /// particles already emitted have died.
        /// </summary>
        public bool IsAlive() { return playing; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public float volume = 1;
        float startedAt = -1;
        bool paused;

        /// <summary>Stand-in: the clips played, in order (one-shots included).</summary>
        public readonly List<AudioClip> Played = new List<AudioClip>();

        void OnEnable()
        {
            if (playOnAwake && clip != null && startedAt < 0) Play();
        }

        public bool isPlaying
        {
            get
            {
                return startedAt >= 0 && !paused && clip != null &&
                    (loop || Time.unscaledTime - startedAt < clip.length);
            }
        }

        public void Play()
        {
            startedAt = Time.unscaledTime;
            paused = false;
            Played.Add(clip);
        }

        public void Pause() { paused = true; }

        public void PlayOneShot(AudioClip oneShot)
        {
            Played.Add(oneShot);
        }
    }
}

namespace UnityEngine.Rendering
{
    public enum ShadowCastingMode
    {
        Off,
        On
    }

    public enum LightProbeUsage
    {
        Off,
        BlendProbes
    }

    public enum ReflectionProbeUsage
    {
        Off,
        BlendProbes
    }

    public enum LightShadowResolution
    {
        High
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object { }

    public enum VideoSource
    {
        VideoClip
    }

    public enum VideoAudioOutputMode
    {
        AudioSource
    }

    /// <summary>Prepared at once; plays nothing.</summary>
    public class VideoPlayer : Behaviour
    {
        public bool playOnAwake;
        public VideoSource source;
        public VideoAudioOutputMode audioOutputMode;
        public VideoClip clip;
        public bool isLooping;
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public Texture texture { get; private set; }

        /// <summary>
        /// Both bodies are empty, so audio tracks are neither enabled nor routed to a source,
        /// unlike Unity's VideoPlayer.
        /// </summary>
        public void EnableAudioTrack(ushort trackIndex, bool enabled) { }
        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) { }

        public void Prepare()
        {
            isPrepared = true;
            texture = new Texture2D(1, 1);
        }

        public void Play() { isPlaying = true; }
    }
}
