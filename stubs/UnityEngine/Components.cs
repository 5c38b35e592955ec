// Stand-in for the game engine (not the engine): animation, audio, camera, UI, light, video and
// events only hold their values; sound and video playback print one line each.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>No clips: the parameters are kept, and an animation event is a SendMessage.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new();

        public string parameterValues => string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value));

        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1;

        public void Play() => Console.WriteLine("Sound: " + name + " plays " + clip);
        public void PlayOneShot(AudioClip sound) => Console.WriteLine("Sound: " + name + " plays " + sound);
    }

    public static class AudioListener
    {
        public static bool pause { get; set; }
    }

    public class Camera : Behaviour
    {
        public float farClipPlane { get; set; } = 1000;
    }

    public class Texture2D : Object { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);

        public override string ToString() => name + " (" + string.Join(", ", values.Select(p => p.Key + "=" + p.Value.ToString("0.00"))) + ")";
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text { get; set; } = "";
        public UnityEngine.Color color { get; set; } = new UnityEngine.Color(1, 1, 1);
    }
}

namespace UnityEngine.Experimental.Rendering.Universal
{
    public class Light2D : Behaviour
    {
        public Color color { get; set; } = new Color(1, 1, 1);
    }
}

namespace UnityEngine.Video
{
    /// <summary>No picture: while playing, frame rises by one each engine frame up to the last
    /// frame's index, frameCount - 1, as in the engine; the host sets frameCount for the clip.</summary>
    public class VideoPlayer : Behaviour
    {
        bool playing;

        public ulong frameCount { get; set; }
        public long frame { get; private set; }

        public void Play()
        {
            playing = true;
            Console.WriteLine("Video: " + name + " plays");
        }

        void Update()
        {
            if (playing && frame < (long)frameCount - 1) frame++;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var l in listeners.ToList()) l();
        }
    }
}
