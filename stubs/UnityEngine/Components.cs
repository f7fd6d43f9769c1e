// Stand-in for Unity's built-in components: physics bodies and box colliders with raycasts, rendering and sound holders, Animation and Animator.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints { None = 0, FreezePosition = 14, FreezeRotation = 112 }

    /// <summary>
    /// No physics runs in this stub: velocity and gravity move nothing, unlike Unity, whose
    /// simulation moves a non-kinematic body each physics step.
    /// </summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;
        public Vector3 position { get { return transform.position; } set { transform.position = value; } }
        public void MovePosition(Vector3 position) { transform.position = position; }
        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float nearest = float.MaxValue;
            // Boxes are tested axis-aligned with only their own localScale, ignoring rotation and
            // parents' scale; Unity's BoxCollider turns and scales with its whole transform.
            foreach (BoxCollider box in Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<BoxCollider>())
            {
                if (!box.enabled) continue;
                Vector3 half = Vector3.Scale(box.size, box.transform.localScale) * 0.5f, c = box.transform.position + box.center;
                float enter = float.MinValue, exit = float.MaxValue;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, h = { half.x, half.y, half.z };
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(d[i]) < 1e-8f) { if (Math.Abs(o[i]) > h[i]) exit = -1; continue; }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (enter > 0 && enter <= exit && enter < nearest) nearest = enter;
            }
            if (nearest == float.MaxValue) return false;
            hit.distance = nearest;
            hit.point = origin + dir * nearest;
            return true;
        }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
    }

    public class Renderer : Behaviour { }

    public class ParticleEmitter : Behaviour
    {
        public bool emit;
    }

    public class Camera : Behaviour
    {
        public float depth;
        public float farClipPlane = 1000;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class Texture : Object { }
    public class Material : Object { }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Never stops on its own here; in Unity isPlaying turns false when a non-looping clip
        /// ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class AnimationState
    {
        public float speed = 1, time, length;
        internal bool playing;
    }

    public class Animation : Behaviour
    {
        readonly List<(string name, AnimationState state)> states = new List<(string, AnimationState)>();
        public AnimationClip clip;
        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name).state; } }
        public bool isPlaying { get { return states.Any(s => s.state.playing); } }

        public void AddClip(AnimationClip clip, string newName)
        {
            states.Add((newName, new AnimationState { length = clip.length }));
            if (this.clip == null) this.clip = clip;
        }

        public void Play() { Play(states[0].name); }

        public void Play(string animation)
        {
            foreach (var s in states) s.state.playing = s.name == animation;
        }

        /// <summary>
        /// Switches at once in this stub, while Unity's CrossFade blends over 0.3 seconds by
        /// default.
        /// </summary>
        public void CrossFade(string animation) { Play(animation); }

        internal override void Tick()
        {
            foreach (var s in states.Where(s => s.state.playing && enabled))
            {
                s.state.time += s.state.speed * Time.deltaTime;
                if (s.state.time > s.state.length || s.state.time < 0) { s.state.playing = false; s.state.time = 0; }
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public bool applyRootMotion;
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && (bool)v; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
    }
}
