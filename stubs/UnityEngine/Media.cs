// Stand-in for Unity's audio, particles, animation, lights, TextMesh and CanvasGroup: they hold values and play states; nothing is heard or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Host-side: length in seconds (0 = unknown, the clip never ends by itself).
        public float length { get; set; }
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public float time;
        public bool isPlaying { get; private set; }
        // Host-side: how many times Play/PlayOneShot were called, and the last clip played.
        public int PlayCount { get; private set; }
        public AudioClip LastPlayed { get; private set; }
        public void Play() { isPlaying = clip != null; time = 0; PlayCount++; LastPlayed = clip; }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { PlayCount++; LastPlayed = c; }
        public void Stop() { isPlaying = false; time = 0; }
        public void Pause() { isPlaying = false; }
        public void UnPause() { isPlaying = clip != null; }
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
        public bool loop = true;
        public int particleCount { get; private set; }
        public void Play(bool withChildren = true) { isPlaying = true; isPaused = false; }
        public void Stop(bool withChildren = true) { isPlaying = false; isPaused = false; }
        public void Pause(bool withChildren = true) { isPlaying = false; isPaused = true; }
        public void Clear(bool withChildren = true) { particleCount = 0; }
        public void Emit(int count) { particleCount += count; }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        // Host-side: triggers set and not yet reset (a state machine would consume them).
        public readonly HashSet<string> Triggers = new HashSet<string>();
        public float speed = 1f;
        T Get<T>(string n) => parameters.TryGetValue(n, out var v) && v is T t ? t : default;
        public bool GetBool(string n) => Get<bool>(n);
        public void SetBool(string n, bool v) => parameters[n] = v;
        public float GetFloat(string n) => Get<float>(n);
        public void SetFloat(string n, float v) => parameters[n] = v;
        public int GetInteger(string n) => Get<int>(n);
        public void SetInteger(string n, int v) => parameters[n] = v;
        public void SetTrigger(string n) => Triggers.Add(n);
        public void ResetTrigger(string n) => Triggers.Remove(n);
    }

    public class AnimationState
    {
        public string name;
        public float speed = 1f;
        public float time;
        public float length;
        public float weight = 1f;
        public bool enabled;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public string clipName = "";
        // A state per clip name, made on first use (clips are not shipped).
        public AnimationState this[string name]
        {
            get
            {
                name ??= "";
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool isPlaying { get { foreach (var s in states.Values) if (s.enabled) return true; return false; } }
        public bool IsPlaying(string name) => states.TryGetValue(name, out var s) && s.enabled;
        public bool Play() => Play(clipName);
        public bool Play(string name)
        {
            foreach (var s in states.Values) s.enabled = false;
            var st = this[name]; st.enabled = true; st.time = 0;
            return true;
        }
        public void Stop() { foreach (var s in states.Values) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { if (states.TryGetValue(name, out var s)) { s.enabled = false; s.time = 0; } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
        public Color color = Color.white;
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
        public Color color = Color.white;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
        public Font font;
        public int fontSize;
        public float characterSize = 1f;
        public TextAnchor anchor = TextAnchor.UpperLeft;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}
