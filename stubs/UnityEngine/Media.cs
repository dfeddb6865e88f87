// Stand-in for Unity's audio, particles, animation, lights, TextMesh and CanvasGroup: they hold values and play states; nothing is heard or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Host-side: length in seconds (0 = unknown, the clip never ends by itself).
        public float length { get; set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public float time;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; }
        public void Stop() { isPlaying = false; time = 0; }
        // Ends a non-looping clip once its length has played.
        void Update()
        {
            if (!isPlaying || loop || clip == null || clip.length <= 0) return;
            time += Time.deltaTime * Math.Abs(pitch);
            if (time >= clip.length) { isPlaying = false; time = 0; }
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public float emissionRate = 10f;
        /// <summary>
        /// The withChildren argument is ignored in this stub, while Unity's Play and Stop also act
        /// on child particle systems when it is true.
        /// </summary>
        public void Play(bool withChildren = true) { isPlaying = true; isPaused = false; }
        public void Stop(bool withChildren = true) { isPlaying = false; isPaused = false; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Host-side: triggers set and not yet reset (a state machine would consume them).
        public readonly HashSet<string> Triggers = new HashSet<string>();
        T Get<T>(string n) => parameters.TryGetValue(n, out var v) && v is T t ? t : default;
        public bool GetBool(string n) => Get<bool>(n);
        public void SetBool(string n, bool v) => parameters[n] = v;
        public void SetFloat(string n, float v) => parameters[n] = v;
        public void SetTrigger(string n) => Triggers.Add(n);
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string clipName = "";
        // A state per clip name, made on first use (clips are not shipped).
        public AnimationState this[string name]
        {
            // An unknown name makes a new state here, unlike Unity, which gives null; likewise
            // Play returns true for any name, where Unity returns false when no such clip exists.
            get
            {
                name ??= "";
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool Play() => Play(clipName);
        public bool Play(string name)
        {
            foreach (var s in states.Values) s.enabled = false;
            var st = this[name]; st.enabled = true; st.time = 0;
            return true;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public TextAnchor anchor = TextAnchor.UpperLeft;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
