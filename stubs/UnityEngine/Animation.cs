// Plain stand-in for the Unity engine (which can't run here): animation, audio and particles without sampling
// or sound. Animation keeps clips and states on a simple clock, Animator keeps its parameters, AudioSource plays
// for its clip's length, ParticleSystem keeps a playing flag.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        /// <summary>Seconds (settable here so that the host can make placeholder clips).</summary>
        public float length { get; set; }
    }

    public sealed class AnimationState
    {
        internal AnimationState(AnimationClip clip, string name)
        {
            this.clip = clip;
            this.name = name;
        }

        public AnimationClip clip { get; private set; }
        public string name { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        public float length { get { return ReferenceEquals(clip, null) ? 0f : clip.length; } }
        public bool enabled { get; set; }
    }

    public sealed class Animation : Behaviour
    {
        List<AnimationState> m_States = new List<AnimationState>();

        /// <summary>The default clip (the first one added, unless set).</summary>
        public AnimationClip clip { get; set; }

        public AnimationState this[string name]
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (s.name == name)
                        return s;
                }
                return null;
            }
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            if (ReferenceEquals(clip, null))
            {
                Debug.LogError("AddClip: the clip is null.");
                return;
            }
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(clip, newName));
            if (ReferenceEquals(this.clip, null))
                this.clip = clip;
        }

        public bool Play()
        {
            if (ReferenceEquals(clip, null))
                return false;
            foreach (AnimationState s in m_States)
            {
                if (ReferenceEquals(s.clip, clip))
                    return Play(s.name);
            }
            return Play(clip.name);
        }

        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null)
            {
                Debug.LogWarning("The AnimationState '" + animation + "' could not be played because it couldn't be found!");
                return false;
            }
            foreach (AnimationState s in m_States)
            {
                if (s != state && s.enabled)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
            state.enabled = true;
            return true;
        }

        public void Rewind()
        {
            foreach (AnimationState s in m_States)
                s.time = 0f;
        }

        public void Stop()
        {
            foreach (AnimationState s in m_States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState s in m_States)
                {
                    if (s.enabled)
                        return true;
                }
                return false;
            }
        }

        // A playing state runs time += speed * dt and stops (rewound) when it leaves [0, length].
        internal override void EngineTick(float deltaTime)
        {
            foreach (AnimationState s in m_States)
            {
                if (!s.enabled)
                    continue;
                s.time += s.speed * deltaTime;
                // Every state stops and rewinds once it leaves its clip, because wrap modes are
                // not modelled here. In Unity, a clip whose wrapMode is Loop keeps playing
                // instead.
                if (s.time > s.length || s.time < 0f)
                {
                    s.enabled = false;
                    s.time = 0f;
                }
            }
        }

        internal override void OnCloned(Component original)
        {
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationState s in ((Animation)original).m_States)
                states.Add(new AnimationState(s.clip, s.name));
            m_States = states;
        }
    }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        Dictionary<string, int> m_Ints = new Dictionary<string, int>();

        /// <summary>
        /// Parameters are only stored and nothing ever reads them back, so setting them has no
        /// effect. In Unity they drive the Animator's state machine transitions.
        /// </summary>
        public void SetBool(string name, bool value) { m_Bools[name] = value; }

        public void SetInteger(string name, int value) { m_Ints[name] = value; }
    }

    public sealed class AudioClip : Object
    {
        AudioClip() { }

        int m_Samples;
        int m_Frequency;

        public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, m_Samples = lengthSamples, m_Frequency = frequency };
        }
    }

    /// <summary>Plays silently: isPlaying stays true for the clip's length (forever when looping).</summary>
    public sealed class AudioSource : Behaviour
    {
        float m_PlayTime;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            m_PlayTime = 0f;
            isPlaying = !ReferenceEquals(clip, null);
        }

        public void Stop()
        {
            isPlaying = false;
            m_PlayTime = 0f;
        }

        internal override void EngineTick(float deltaTime)
        {
            if (!isPlaying || loop || ReferenceEquals(clip, null))
                return;
            m_PlayTime += Time.unscaledDeltaTime * Mathf.Abs(pitch);
            if (m_PlayTime >= clip.length)
                Stop();
        }
    }

    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true once set, because nothing here ever clears it. In Unity, a
        /// non-looping system stops playing after its duration.
        /// </summary>
        public void Play() { isPlaying = true; }
    }
}
