// Stand-in for the Unity engine (not Unity itself): renderers, camera, canvas, particles and
// audio keep their state; nothing is drawn or heard.
using System.Linq;

namespace UnityEngine
{
    public sealed class Sprite : Object { internal Sprite() { } }
    public sealed class Material : Object { internal Material() { } }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    public sealed class LineRenderer : Renderer { }
    public sealed class TrailRenderer : Renderer { }
    public sealed class Canvas : Behaviour { }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor;

        public float aspect => Screen.width / (float)Screen.height;

        /// <summary>The enabled camera tagged "MainCamera".</summary>
        public static Camera main => Engine.SceneObjects().Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>
        /// Ignores camera rotation and assumes an orthographic view; Unity's version applies the
        /// camera's full transform and projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    public sealed class ParticleSystem : Component
    {
        public float startSize = 1f;
        public float startLifetime = 5f;
        public Color startColor = new Color(1, 1, 1, 1);
        internal float emissionRate = 10f;
        internal bool playing;

        public bool isPlaying => playing;
        public EmissionModule emission => new EmissionModule(this);
        public void Play() => playing = true;

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rate { get => system.emissionRate; set => system.emissionRate = value.constant; }
        }

        public struct MinMaxCurve
        {
            public float constant;
            public static implicit operator MinMaxCurve(float value) => new MinMaxCurve { constant = value };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        public bool loop;
        internal bool playing;
        public bool isPlaying => playing;
        /// <summary>
        /// Only sets a flag, so isPlaying stays true until Stop is called, while Unity clears it
        /// when a non-looping clip ends.
        /// </summary>
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
