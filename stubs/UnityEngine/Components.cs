// Stand-ins for Unity's built-in components that the game touches: cameras, colliders, rigidbodies, animations and particles.
// Nothing is rendered or simulated: they keep the values the code sets and answer what it asks.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 1f;
        public float depth;
        // The camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject root in Engine.roots_.ToArray())
                    foreach (GameObject g in root.Walk(false))
                        if (g.tag == "MainCamera" && g.GetComponent<Camera>() != null) return g.GetComponent<Camera>();
                return null;
            }
        }
        // An orthographic view along the camera's forward axis, orthographicSize half the screen's height.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float unit = Screen.height / (2f * orthographicSize);
            Vector3 v = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(v.x * unit + Screen.width / 2f, v.y * unit + Screen.height / 2f, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = Screen.height / (2f * orthographicSize);
            Vector3 v = new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, p.z);
            return transform.position + transform.rotation * v;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f, height = 2f;
        public int direction = 1;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public enum WrapMode { Once = 1, Loop = 2 }

    public sealed class AnimationState
    {
        public string name;
        public float length = 1f;
        public float normalizedTime;
        public float speed = 1f;
        public WrapMode wrapMode;
    }

    // Clips play over their length in game time (a second, or the length that the prefab's view gives the clip) divided
    // by their state's speed; the stand-in has no curves to apply.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states_ = new Dictionary<string, AnimationState>();
        [SerializeField] Dictionary<string, float> lengths_ = new Dictionary<string, float>();
        string playing_;
        float startedAt_;
        public WrapMode wrapMode;

        public AnimationState this[string name]
        {
            get
            {
                if (!states_.TryGetValue(name, out AnimationState s))
                    states_[name] = s = new AnimationState { name = name, wrapMode = wrapMode, length = lengths_.TryGetValue(name, out float l) ? l : 1f };
                return s;
            }
        }
        public bool Play(string animation) { playing_ = animation; startedAt_ = Time.time; this[animation].normalizedTime = 0; return true; }
        public void CrossFade(string animation) { Play(animation); }
        public bool IsPlaying(string name)
        {
            if (playing_ != name) return false;
            AnimationState s = this[name];
            WrapMode mode = s.wrapMode == 0 ? wrapMode : s.wrapMode;
            return mode == WrapMode.Loop || Time.time - startedAt_ < s.length / (s.speed > 0f ? s.speed : 1f);
        }
        public void Sample() { }
        internal void SetClipLength(string clip, float seconds) { lengths_[clip] = seconds; }
    }

    public class ParticleSystem : Component
    {
        bool playing_;
        public bool loop = true, playOnAwake = true;
        public float startDelay, time;
        public bool isStopped { get { return !playing_; } }
        public void Play() { playing_ = true; }
        public void Stop() { playing_ = false; }
    }

    public class ParticleSystemRenderer : Component
    {
        public float lengthScale = 2f;
    }
}
