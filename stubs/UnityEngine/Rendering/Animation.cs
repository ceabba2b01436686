// Stand-in for the Unity engine's Animation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour, IEnumerable
    {
        private List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        public bool playAutomatically { get; set; } = true;

        public WrapMode wrapMode { get; set; }

        public bool animatePhysics { get; set; }

        public AnimationState this[string name]
        {
            get { return Find(name); }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in m_States)
                {
                    if (state.isPlaying)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public int GetClipCount()
        {
            return m_States.Count;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = Find(name);
            return state != null ? state.clip : null;
        }

        public void AddClip(AnimationClip clip, string newName)
        {
            RemoveClip(newName);
            List<AnimationState> states = new List<AnimationState>(m_States);
            states.Add(new AnimationState(newName, clip, wrapMode));
            m_States = states;
            if (this.clip == null)
            {
                this.clip = clip;
            }
        }

        public void RemoveClip(string clipName)
        {
            List<AnimationState> states = new List<AnimationState>(m_States);
            states.RemoveAll(s => s.name == clipName);
            m_States = states;
        }

        public bool IsPlaying(string name)
        {
            AnimationState state = Find(name);
            return state != null && state.isPlaying;
        }

        public bool Play()
        {
            return clip != null && Play(ClipStateName(clip), PlayMode.StopSameLayer);
        }

        public bool Play(string animation)
        {
            return Play(animation, PlayMode.StopSameLayer);
        }

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState target = Find(animation);
            if (target == null)
            {
                return false;
            }
            foreach (AnimationState state in m_States)
            {
                if (state != target && (mode == PlayMode.StopAll || state.layer == target.layer))
                {
                    state.Stop();
                }
            }
            target.Play();
            return true;
        }

        public void CrossFade(string animation)
        {
            Play(animation);
        }

        public void CrossFade(string animation, float fadeLength)
        {
            Play(animation);
        }

        public void Stop()
        {
            foreach (AnimationState state in m_States)
            {
                state.Stop();
            }
        }

        public void Stop(string name)
        {
            AnimationState state = Find(name);
            if (state != null)
            {
                state.Stop();
            }
        }

        public void Rewind()
        {
            foreach (AnimationState state in m_States)
            {
                state.time = 0f;
            }
        }

        public void Rewind(string name)
        {
            AnimationState state = Find(name);
            if (state != null)
            {
                state.time = 0f;
            }
        }

        public void Sample()
        {
        }

        public IEnumerator GetEnumerator()
        {
            return m_States.GetEnumerator();
        }

        private string ClipStateName(AnimationClip animationClip)
        {
            foreach (AnimationState state in m_States)
            {
                if (state.clip == animationClip)
                {
                    return state.name;
                }
            }
            AddClip(animationClip, animationClip.name);
            return animationClip.name;
        }

        private AnimationState Find(string name)
        {
            foreach (AnimationState state in m_States)
            {
                if (state.name == name)
                {
                    return state;
                }
            }
            return null;
        }
    }
}
