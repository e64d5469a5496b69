// Stand-in for Unity's engine (UnityEngine), written for this project; it is not Unity's code.
// Art, sound, animation and the on-screen GUI, kept as plain state: nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Art, sound and GUI types hold their values as plain fields. AudioSource and Animation add
    /// play state driven by Engine's clock, and GUI.DrawTexture records each draw in
    /// Engine.GuiDraws for tests to inspect.
    /// </summary>
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Material : Object { }
    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Camera : Behaviour { }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AudioClip : Object
    {
        public float length = 1;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        [NonSerialized] bool playing;
        [NonSerialized] double startedAt;
        // The host's view of PlayOneShot.
        [NonSerialized] public AudioClip lastOneShot;
        [NonSerialized] public int oneShots;

        public bool isPlaying { get { return playing && clip && (loop || Engine.time - startedAt < clip.length); } }

        public void Play() { playing = true; startedAt = Engine.time; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { lastOneShot = clip; oneShots++; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1;
        public float time;
        public WrapMode wrapMode;
    }

    // Plays one state at a time; queued states follow when it ends. The host adds the clips.
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public WrapMode wrapMode;
        public List<AnimationClip> clips = new List<AnimationClip>();
        [NonSerialized] Dictionary<string, AnimationState> states;
        [NonSerialized] List<AnimationState> queue = new List<AnimationState>();
        [NonSerialized] public AnimationState playingState;

        public void AddClip(AnimationClip clip, string newName)
        {
            // AddClip renames the clip itself here; Unity leaves the clip's name alone and gives
            // only the new state that name.
            clip.name = newName;
            clips.Add(clip);
            states = null;
        }

        public AnimationState this[string name]
        {
            get
            {
                if (states == null) states = clips.ToDictionary(c => c.name, c => new AnimationState { name = c.name, clip = c });
                AnimationState s;
                return states.TryGetValue(name, out s) ? s : null;
            }
        }

        public bool Play(string animation)
        {
            var s = this[animation];
            if (s == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            if (playingState != s) s.time = 0;
            queue.Clear();
            playingState = s;
            return true;
        }

        public AnimationState CrossFadeQueued(string animation)
        {
            var s = this[animation];
            var copy = new AnimationState { name = s.name, clip = s.clip, wrapMode = s.wrapMode };
            if (playingState == null) playingState = copy; else queue.Add(copy);
            return copy;
        }

        public void Rewind(string name) { this[name].time = 0; }

        /// <summary>
        /// Stop here leaves the state's time where it was, unlike Unity, which rewinds a stopped
        /// animation.
        /// </summary>
        public void Stop(string name)
        {
            if (IsPlaying(name)) playingState = null;
        }

        public bool IsPlaying(string name) { return playingState != null && playingState.name == name; }

        internal void Advance(float dt)
        {
            var s = playingState;
            if (s == null) return;
            s.time += dt * s.speed;
            if (s.time < s.clip.length) return;
            var mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
            // PingPong wraps like Loop here, unlike Unity, which plays the clip backwards on
            // alternate passes.
            if (mode == WrapMode.Loop || mode == WrapMode.PingPong) s.time %= Math.Max(s.clip.length, 1e-3f);
            else if (queue.Count > 0) { playingState = queue[0]; queue.RemoveAt(0); }
            else if (mode != WrapMode.ClampForever) playingState = null;
        }
    }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        // Its position in screen fractions plus pixelInset, in pixels.
        public bool HitTest(Vector2 screenPosition)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y,
                pixelInset.width, pixelInset.height).Contains(screenPosition);
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public static class GUI
    {
        public static Color color = Color.white;
        public static int depth;

        public static void DrawTexture(Rect position, Texture image)
        {
            Engine.GuiDraws.Add(new GuiDraw { rect = position, texture = image, color = color, depth = depth });
        }
    }
}
