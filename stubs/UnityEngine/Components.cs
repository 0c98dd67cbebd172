// Stand-in for the Unity engine: the components the game uses (camera, animator, audio, sprites,
// particles, 2D colliders and physics, the UI raycaster). Nothing is drawn; what a player would see
// or hear is reported.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float aspect;

        /// <summary>The first active camera.</summary>
        public static Camera main
        {
            // Unity looks for an enabled camera tagged MainCamera, but this takes the first camera
            // on any active object, tagged or not.
            get { return Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }

        /// <summary>A plain screen: one screen unit is one world unit.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    /// <summary>Plays named states; the host gives each its length and its animation events, which
    /// are sent to the object as their time comes while the animator is enabled.</summary>
    public class Animator : Behaviour
    {
        private class State
        {
            public string name;
            public float length;
            public (string function, float time)[] events;
        }

        private readonly Dictionary<int, State> states = new Dictionary<int, State>();
        private State playing;
        private float time;
        private int nextEvent;

        /// <summary>
        /// Unity's Animator has no AddState; its states come from an animator controller asset.
        /// </summary>
        public void AddState(string name, float length, params (string function, float time)[] events)
        {
            states[StringToHash(name)] = new State { name = name, length = length, events = events.OrderBy(e => e.time).ToArray() };
        }

        public static int StringToHash(string name)
        {
            int hash = 17;
            foreach (char c in name ?? "") hash = hash * 31 + c;
            return hash;
        }

        public void Play(int stateNameHash)
        {
            if (!states.TryGetValue(stateNameHash, out playing))
            {
                Debug.LogError("Animator on " + name + ": state could not be found");
                return;
            }
            time = 0;
            nextEvent = 0;
            Engine.Report("animate " + name + ": " + playing.name);
        }

        internal override void Tick()
        {
            State state = playing;
            if (state == null) return;
            time += Time.deltaTime;
            while (playing == state && enabled && gameObject.activeInHierarchy && nextEvent < state.events.Length && state.events[nextEvent].time <= time)
                Engine.Broadcast(gameObject, state.events[nextEvent++].function, null);
            if (playing == state && time >= state.length && nextEvent == state.events.Length) playing = null;
        }
    }

    public class AudioClip : Object { }

    public class AudioListener
    {
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool mute;
        private float delay = -1;

        public void Play()
        {
            delay = -1;
            if (!enabled || !gameObject.activeInHierarchy)
            {
                Engine.Report("sound " + name + ": can not play a disabled audio source");
                return;
            }
            Engine.Report("sound " + name + ": play " + (clip == null ? "nothing" : clip.name) + (loop ? ", looping" : "") + (mute ? ", muted" : "") + (AudioListener.pause ? ", paused" : ""));
        }

        public void PlayDelayed(float delay) { this.delay = delay; }

        internal override void Tick()
        {
            if (delay >= 0 && (delay -= Time.deltaTime) <= 0) Play();
        }
    }

    public class Texture2D : Object
    {
        public int width;
        public int height;

        /// <summary>Reads the size from PNG bytes; other bytes give Unity's 8x8 error texture.</summary>
        internal Texture2D(byte[] png, string name)
        {
            this.name = name;
            bool isPng = png != null && png.Length >= 24 && png[1] == 'P' && png[2] == 'N' && png[3] == 'G';
            width = isPng ? png[16] << 24 | png[17] << 16 | png[18] << 8 | png[19] : 8;
            height = isPng ? png[20] << 24 | png[21] << 16 | png[22] << 8 | png[23] : 8;
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // Rect and pivot are ignored, and the sprite holds only the texture's name, whereas
            // Unity's sprite keeps both.
            return new Sprite { name = texture.name };
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing here; in Unity, Clear removes the system's live particles.
        /// </summary>
        public void Clear() { }
    }

    /// <summary>Centred on its object.</summary>
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>An enabled collider on an active object within radius of the point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius)
        {
            return Live().FirstOrDefault(c => Near(c, point, radius));
        }

        private static List<Collider2D> Live()
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        private static bool Near(Collider2D c, Vector3 point, float radius)
        {
            Vector3 p = c.transform.position;
            CircleCollider2D circle = c as CircleCollider2D;
            if (circle != null) return Vector3.Distance(new Vector3(p.x, p.y, 0), new Vector3(point.x, point.y, 0)) <= circle.radius + radius;
            Vector2 size = ((BoxCollider2D)c).size;
            float dx = Math.Max(Math.Abs(point.x - p.x) - size.x / 2, 0);
            float dy = Math.Max(Math.Abs(point.y - p.y) - size.y / 2, 0);
            return dx * dx + dy * dy <= radius * radius;
        }

        private static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D) return Near(b, a.transform.position, ((CircleCollider2D)a).radius);
            if (b is CircleCollider2D) return Near(a, b.transform.position, ((CircleCollider2D)b).radius);
            Vector3 pa = a.transform.position, pb = b.transform.position;
            Vector2 sa = ((BoxCollider2D)a).size, sb = ((BoxCollider2D)b).size;
            return Math.Abs(pa.x - pb.x) <= (sa.x + sb.x) / 2 && Math.Abs(pa.y - pb.y) <= (sa.y + sb.y) / 2;
        }

        /// <summary>Sends OnTriggerEnter2D to both objects of each pair that began to overlap.</summary>
        internal static void Step()
        {
            // Unity sends OnTriggerEnter2D only when a trigger collider and a Rigidbody2D are
            // involved. Here, any two enabled colliders on different active objects that begin to
            // overlap qualify.
            List<Collider2D> live = Live();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                    if (live[i].gameObject != live[j].gameObject && Overlap(live[i], live[j]) && now.Add((live[i], live[j])) && !touching.Contains((live[i], live[j])))
                        entered.Add((live[i], live[j]));
            touching = now;
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                Engine.Broadcast(a.gameObject, "OnTriggerEnter2D", b);
                Engine.Broadcast(b.gameObject, "OnTriggerEnter2D", a);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class GraphicRaycaster : Behaviour
    {
        public enum BlockingObjects { None, TwoD, ThreeD, All }

        /// <summary>
        /// Only a field here; Unity's raycaster hit-tests UI graphics, which this never does.
        /// </summary>
        public BlockingObjects blockingObjects;
    }
}
