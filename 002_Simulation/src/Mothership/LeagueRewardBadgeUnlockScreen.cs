/*
 * Pops up one league reward badge with an opening animation and an audio event, and closes it with
 * a closing animation and a second audio event before calling back the owner. Once dependencies
 * are injected, the screen hands itself to the badge awards controller, which then drives Show and
 * PlayHideAnimation. Show activates the object, leaves only the chosen badge panel visible and
 * plays the opening clip. The close path polls the animation every frame until the closing clip
 * stops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Fabric;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    class LeagueRewardBadgeUnlockScreen : MonoBehaviour, IInjectionListener
    {
        public GameObject[] panelsLeagueAwardBadges;

        public String openingAnimationName = ObfuscatedStrings.GetString(1517087646);
        public String closingAnimationName = ObfuscatedStrings.GetString(1517087646);

        bool _isActive;
        Animation _animation;

        [Inject] internal LeagueBadgeAwardsController leagueBadgeAwardsController { private get; set; }

        void IInjectionListener.OnDependenciesInjected()
        {
            this.leagueBadgeAwardsController.SetLeagueRewardBadgeUnlockScreen(this);
        }

        void PlayShowAnimation()
        {
            // Fetched lazily because Show activates the object and calls this at once, before
            // Start has had a chance to cache the component.
            if (_animation == null) _animation = GetComponent<Animation>();
            _isActive = true;
            Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517039887));
            _animation.Play(openingAnimationName);
        }

        public void PlayHideAnimation(Action onHideFinish)
        {
            // If the opening clip is still running, it is jumped to its last frame and the close
            // is not started.
            if(_animation.IsPlaying(openingAnimationName))
                _animation[openingAnimationName].time = _animation[openingAnimationName].length;
            else
            {
                Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517039854));
                _animation.Play(closingAnimationName);
                StartCoroutine(CloseAnimationEndMonitor(onHideFinish));
            }
        }

        public void Show(int badgeIndex)
        {
            gameObject.SetActive(true);
            SetBadgeVisibility(badgeIndex);
            PlayShowAnimation();
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            _isActive = false;
            
        }

        public bool IsActive()
        {
            return _isActive;
        }

        void Start()
        {
            _animation = GetComponent<Animation>();
            // Deactivated at startup, unless Show already ran, so the screen stays hidden until Show is called.
            if (!_isActive) gameObject.SetActive(false);
        }

        void SetBadgeVisibility(int index)
        {
            for (uint i = 0; i < panelsLeagueAwardBadges.Length; i++)
            {
                // Compares the int index against a uint counter; an index outside the array, e.g.
                // -1 or 5 with three panels, hides every panel.
                if (index == i)
                    panelsLeagueAwardBadges[i].SetActive(true);
                else
                    panelsLeagueAwardBadges[i].SetActive(false);
            }
        }

        IEnumerator CloseAnimationEndMonitor(Action onHideFinish)
        {
            while (_animation.IsPlaying(closingAnimationName))
                yield return null;
            onHideFinish();
        }
    }
}
