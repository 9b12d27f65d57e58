// Working replacement of the Chronos time-control library (namespace Chronos), written from its
// callers: global clocks kept by a Timekeeper under a root clock, and timelines that run on them.
using UnityEngine;

namespace Chronos
{
    public abstract class Clock : MonoBehaviour
    {
        public float localTimeScale = 1f;
        public abstract float timeScale { get; }
    }

    /// <summary>A clock found by key; its scale is its own local scale times its parent's.</summary>
    public class GlobalClock : Clock
    {
        public string key;
        public string parentKey;

        public GlobalClock parent
        {
            get { return string.IsNullOrEmpty(parentKey) || !Timekeeper.instance ? null : Timekeeper.instance.Clock(parentKey); }
        }

        public override float timeScale { get { return localTimeScale * (parent ? parent.timeScale : 1f); } }
    }

    /// <summary>Holds the global clocks on its object.</summary>
    public class Timekeeper : MonoBehaviour
    {
        public static Timekeeper instance { get; private set; }

        void Awake()
        {
            instance = this;
        }

        public GlobalClock Clock(string key)
        {
            foreach (GlobalClock clock in GetComponents<GlobalClock>())
                if (clock.key == key) return clock;
            throw new System.ArgumentException("Unknown global clock '" + key + "'.");
        }
    }

    /// <summary>
    /// The object's own time on a global clock: it advances each frame by the frame's delta times
    /// the clock's scale. It runs before the scripts that read it.
    /// </summary>
    [DefaultExecutionOrder(-1000)]
    public class Timeline : MonoBehaviour
    {
        public string globalClockKey = "Root";
        RigidbodyTimeline2D body;

        public float time { get; private set; }
        public float deltaTime { get; private set; }

        public Clock clock { get { return Timekeeper.instance ? Timekeeper.instance.Clock(globalClockKey) : null; } }
        public float timeScale { get { Clock c = clock; return c ? c.timeScale : 1f; } }

        public RigidbodyTimeline2D rigidbody2D
        {
            get { return body ?? (body = new RigidbodyTimeline2D(GetComponent<Rigidbody2D>(), this)); }
        }

        void Update()
        {
            deltaTime = Time.deltaTime * timeScale;
            time += deltaTime;
        }
    }

    /// <summary>The object's Rigidbody2D on its timeline: forces are scaled by the timeline's scale.</summary>
    public class RigidbodyTimeline2D
    {
        readonly Rigidbody2D component;
        readonly Timeline timeline;

        public RigidbodyTimeline2D(Rigidbody2D component, Timeline timeline)
        {
            this.component = component;
            this.timeline = timeline;
        }

        public Vector2 velocity { get { return component.velocity; } set { component.velocity = value; } }
        public float gravityScale { get { return component.gravityScale; } set { component.gravityScale = value; } }
        public bool isKinematic { get { return component.isKinematic; } set { component.isKinematic = value; } }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            component.AddForce(force * timeline.timeScale, mode);
        }
    }
}
