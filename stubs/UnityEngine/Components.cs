// Stand-in for the Unity engine (written for this project, not Unity's code): sound, animation, 2D
// collision and drawing. Nothing is drawn or played: each change a player would see or hear is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder: a name and no data.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) : base(name) { }
    }

    /// <summary>A blank placeholder: a name and no data.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) : base(name) { }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Material(string name) : base(name) { }
        public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;
        public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(name, out var v) ? v : Vector2.zero;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float level = 1;

        public float volume { get => level; set => level = Math.Clamp(value, 0, 1); }
        public void Play() => Host.Print($"{gameObject.name} music {clip.name}");
        public void PlayOneShot(AudioClip clip) => Host.Print($"{gameObject.name} sound {clip.name}");
    }

    /// <summary>
    /// A state's animation events (a time and a method name, given by the scene with
    /// Host.AnimationEvent) call that method on the scripts of this object when the state's time,
    /// which runs at speed, reaches them.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1;
        internal readonly List<(string state, float time, string method)> events = new List<(string, float, string)>();
        string state;
        float played;

        public void Play(string stateName)
        {
            state = stateName;
            played = 0;
            Host.Print($"{gameObject.name} plays {stateName}");
        }

        internal void Advance()
        {
            float was = played;
            played += Time.deltaTime * speed;
            foreach (var e in events)
                if (e.state == state && e.time >= was && e.time < played) Host.SendAll(gameObject, e.method);
        }
    }

    public class Collider2D : Behaviour { }

    /// <summary>A box of size centred on the position plus offset.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset, size;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x + offset.x - b.x - other.offset.x) * 2 < size.x + other.size.x
                && Math.Abs(a.y + offset.y - b.y - other.offset.y) * 2 < size.y + other.size.y;
        }
    }

    /// <summary>A marker: boxes collide only where one of the two objects has one.</summary>
    public class Rigidbody2D : Component { }

    public class Collision2D
    {
        public Collider2D collider;
    }

    public class SpriteRenderer : Behaviour
    {
        Sprite shown;

        public Sprite sprite { get => shown; set { shown = value; Host.Print($"{gameObject.name} sprite {value.name}"); } }
        public Color color = new Color(1, 1, 1, 1);
        public int sortingOrder;
    }
}
