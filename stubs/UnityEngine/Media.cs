// Stand-in for the game engine's assets and media components (UnityEngine): blank sprites and
// clips with a name, audio sources, animations, particles and 2D colliders. Nothing is drawn or
// heard; each keeps the state that a person would see or hear.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public AudioClip lastOneShot { get; private set; }

        public void Play() => isPlaying = clip != null;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip shot, float volume) => lastOneShot = shot;
    }

    public class AnimationState
    {
        public string name { get; internal set; }
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();
        public string playing { get; private set; }

        public void AddClip(string clipName) => states.Add(new AnimationState { name = clipName });

        public AnimationState this[string clipName] => states.Find(s => s.name == clipName);

        /// <summary>Plays the first clip; with none there is nothing to play.</summary>
        public bool Play() => states.Count > 0 && Play(states[0].name);

        public bool Play(string clipName)
        {
            if (this[clipName] == null) return false;
            playing = clipName;
            return true;
        }

        public void Stop() => playing = null;

        internal override Component CloneFor(GameObject owner)
        {
            var copy = (Animation)base.CloneFor(owner);
            copy.states = new List<AnimationState>(states);
            return copy;
        }
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class Collider2D : Behaviour
    {
    }

    public class BoxCollider2D : Collider2D
    {
    }
}
