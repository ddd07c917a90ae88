// Stand-in for the Unity engine (written for this project, not Unity's code): the UI, events, audio
// mixer and scene modules.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        string shown;

        public string text { get => shown; set { shown = value; Host.Print($"{gameObject.name}: {value}"); } }
    }

    public class Image : MonoBehaviour
    {
        Sprite shown;

        public Sprite sprite { get => shown; set { shown = value; Host.Print($"{gameObject.name} sprite {value.name}"); } }
        public Color color = new Color(1, 1, 1, 1);
        public Material material;
    }

    /// <summary>A change of value, clamped to the range, calls onValueChanged.</summary>
    public class Slider : MonoBehaviour
    {
        public float minValue, maxValue = 1;
        public readonly Events.UnityEvent<float> onValueChanged = new Events.UnityEvent<float>();
        float level;

        public float value
        {
            get => level;
            set
            {
                value = Math.Clamp(value, minValue, maxValue);
                if (value == level) return;
                level = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ForEach(l => l(arg0));
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Keeps the values the scene exposes; others are refused, as in Unity.</summary>
    public class AudioMixer : Object
    {
        internal readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public AudioMixer(string name) : base(name) { }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Takes effect at the end of the step.</summary>
        public static void LoadScene(string sceneName) => Host.loading = sceneName;
    }
}

// BackGroundMover.cs names these namespaces in using lines and uses nothing from them.
namespace UnityEngine.Assertions
{
    public static class Assert { }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility { }
}
