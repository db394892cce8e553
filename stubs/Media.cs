// Stand-in for the Unity engine, not the engine: animation by named clips, sound sources, materials,
// render textures and immediate-mode labels, in plain forms that keep what the scripts set so that
// the host side can read it. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1f;
        public string name;
        internal AnimationClip clip;
        internal bool playing;
        internal float time;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { name = newName, clip = clip };

        public AnimationClip GetClip(string name) => states.TryGetValue(name, out AnimationState s) ? s.clip : null;

        /// <summary>Null for a clip that the object doesn't have.</summary>
        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        public bool IsPlaying(string name) => states.TryGetValue(name, out AnimationState s) && s.playing;

        /// <summary>Stops the other clips and plays this one from its start; false, with a log, for a clip it doesn't have.</summary>
        public bool Play(string name)
        {
            if (!states.TryGetValue(name, out AnimationState s))
            {
                Debug.Log("The animation state " + name + " could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState other in states.Values) other.playing = false;
            s.playing = true;
            s.time = 0f;
            return true;
        }

        public void CrossFade(string name) => Play(name);

        public void Stop(string name)
        {
            if (states.TryGetValue(name, out AnimationState s)) s.playing = false;
        }

        internal override void Tick()
        {
            foreach (AnimationState s in states.Values)
                if (s.playing && (s.time += Time.deltaTime * s.speed) >= s.clip.length) s.playing = false;
        }
    }

    public class Animator : Behaviour
    {
        /// <summary>Host side: the state last played.</summary>
        public string currentState;
        public void Play(string stateName) => currentState = stateName;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        /// <summary>Host side: how many times Play was called.</summary>
        public int playCount;

        public void Play()
        {
            isPlaying = true;
            playCount++;
        }
    }

    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
    }

    public class Renderer : Component
    {
        public Material[] materials = { new Material() };
        public Material material { get => materials[0]; set => materials[0] = value; }
    }

    public class RenderTexture : Texture
    {
        /// <summary>The texture's colours, row by row.</summary>
        public readonly Color[] pixels;

        public RenderTexture(int width, int height, int depth) => pixels = new Color[width * height];
    }

    public static class Graphics
    {
        public static void Blit(RenderTexture source, RenderTexture dest) => Blit(source, dest, null);

        /// <summary>Copies the source into the destination, tinted by the material's colour where one is given.</summary>
        public static void Blit(RenderTexture source, RenderTexture dest, Material mat)
        {
            for (int i = 0; i < dest.pixels.Length && i < source.pixels.Length; i++)
                dest.pixels[i] = mat == null ? source.pixels[i] : source.pixels[i] * mat.color;
        }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public TextAnchor alignment;

        public GUIStyle() { }

        public GUIStyle(GUIStyle other) => alignment = other.alignment;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
        public GUIStyle GetStyle(string styleName) => styleName == "Label" ? label : new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        /// <summary>Host side: the labels drawn in this frame's OnGUI.</summary>
        public static readonly List<(Rect position, string text, TextAnchor alignment)> labels = new List<(Rect, string, TextAnchor)>();

        public static void Label(Rect position, string text) => Label(position, text, skin.label);
        public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text, style.alignment));

        internal static void Reset()
        {
            skin = new GUISkin();
            labels.Clear();
        }
    }
}
