// Stand-in for the Unity engine's built-in components, not the engine: animation, audio, particles,
// colliders and a character controller over one flat ground at y = 0, and the UI's Text and Image. Only the
// members that the project's scripts, its tests and its example call.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationState
    {
        public float speed = 1;
        internal float length, time;
    }

    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();
        string playing;

        // Host: adds a clip; one with a length stops once it has played through, one without loops.
        public void AddClip(string name, float length = 0) => clips[name] = new AnimationState { length = length };

        public AnimationState this[string name] => clips.TryGetValue(name, out AnimationState state) ? state : null;

        // Makes the clip the one playing; the clip already playing goes on.
        public void CrossFade(string name)
        {
            if (name == playing || !clips.ContainsKey(name)) return;
            playing = name;
            clips[name].time = 0;
        }

        public bool IsPlaying(string name) => playing == name;

        void Update()
        {
            if (playing == null) return;
            AnimationState state = clips[playing];
            state.time += Time.deltaTime * state.speed;
            if (state.length > 0 && state.time >= state.length) playing = null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public class ParticleSystem : Component
    {
        public void Play() { }

        public void Stop() { }
    }

    public struct Bounds
    {
        public Vector3 center;
    }

    public class Collider : Component
    {
        public Bounds bounds => new Bounds { center = transform.position };
    }

    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        public float height = 2;
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }

        // Moves by motion, stopped by the ground.
        public void Move(Vector3 motion)
        {
            Vector3 start = transform.position;
            Vector3 end = start + motion;
            isGrounded = end.y <= 0;
            if (isGrounded) end.y = 0;
            transform.position = end;
            velocity = Time.deltaTime > 0 ? (end - start) / Time.deltaTime : Vector3.zero;
        }
    }

    public struct RaycastHit { }

    public static class Physics
    {
        // Casts against the ground, the plane y = 0.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float distance = -origin.y / d.y;
            return distance >= 0 && distance <= maxDistance;
        }
    }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
