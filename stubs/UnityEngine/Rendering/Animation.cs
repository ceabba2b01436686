// Stand-in for the Unity engine's Animation.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        private List<AnimationState> m_States = new List<AnimationState>();

        public AnimationClip clip { get; set; }

        public WrapMode wrapMode { get; set; }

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

        public void AddClip(AnimationClip clip, string newName)
        {
            List<AnimationState> states = new List<AnimationState>(m_States);
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState(newName, clip, wrapMode));
            m_States = states;
            if (this.clip == null)
            {
                this.clip = clip;
            }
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

        public void Blend(string animation, float targetWeight, float fadeLength)
        {
            AnimationState state = Find(animation);
            if (state == null)
            {
                return;
            }
            state.weight = targetWeight;
            if (!state.enabled)
            {
                state.Play();
            }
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

        internal override void OnCloned()
        {
            List<AnimationState> states = new List<AnimationState>();
            foreach (AnimationState state in m_States)
            {
                states.Add(new AnimationState(state.name, state.clip, state.wrapMode));
            }
            m_States = states;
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
