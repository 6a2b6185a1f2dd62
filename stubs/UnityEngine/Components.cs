// Stand-in for the Unity engine's animation, sound, particle and asset types: they only hold their
// values. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }
    }

    /// <summary>
    /// Plays nothing: a clip counts as playing from Play until Pause or Stop.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        private bool paused;

        public void Play()
        {
            isPlaying = true;
            paused = false;
        }

        public void Pause()
        {
            paused = isPlaying;
            isPlaying = false;
        }

        public void UnPause()
        {
            isPlaying |= paused;
            paused = false;
        }

        public void Stop()
        {
            isPlaying = paused = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class ParticleSystem : Component
    {
    }

    public class MeshRenderer : Behaviour
    {
    }

    public class Sprite : Object
    {
    }

    public class Material : Object
    {
    }
}
