/*
 * Displays the player's league and star count, or a warning message when no games have been
 * played. When dependencies are injected, the screen binds itself to the presenter and hides
 * itself. The presenter then sets its state through SetHasPlayed, SetLeague and SetStars and opens
 * it with Show.
 */
using System;
using Fabric;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
    sealed class LeagueScreen : MonoBehaviour, IInjectionListener
    {
        bool _isActive;

        public GameObject panelStars;
        public GameObject panelLeague;
        public GameObject panelWarningMessage;

        public GameObject[] stars;
        public GameObject[] leagues;

        [Inject] internal LeagueScreenPresenter leagueScreenController { private get; set; }

        void IInjectionListener.OnDependenciesInjected()
        {
            leagueScreenController.BindLeagueScreen(this);
            Hide();
        }

        public void SetLeague(UInt32 index)
        {
            UInt32 counter = 0;
            // Exactly one league object stays active, the one at position index; an index past the
            // end, e.g. 4 with four leagues, leaves them all hidden.
            foreach (var league in leagues)
            {
                if (counter == index)
                {
                    league.SetActive(true);
                }
                else
                {
                    league.SetActive(false);
                }

                counter += 1;
            }
        }

        public void SetHasPlayed(Boolean hasPlayed)
        {
            // The stars and league panels are always shown together, with the warning message as
            // their opposite.
            if (hasPlayed)
            {
                panelStars.SetActive(true);
                panelLeague.SetActive(true);
                panelWarningMessage.SetActive(false);
            }
            else
            {
                panelStars.SetActive(false);
                panelLeague.SetActive(false);
                panelWarningMessage.SetActive(true);
            }
        }

        public void SetStars(UInt32 index)
        {
            UInt32 counter = 0;
            foreach (var star in stars)
            {
                // Stars fill cumulatively: with index 2 and five stars, stars 0 and 1 are on and
                // stars 2 to 4 are off, while 0 turns them all off.
                if (counter < index)
                {
                    star.SetActive(true);
                }
                else
                {
                    star.SetActive(false);
                }

                counter += 1;
            }
        }

        public void Show()
        {
            _isActive = true;
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            _isActive = false;
            gameObject.SetActive(false);
        }

        public Boolean IsActive()
        {
            return _isActive;
        }
    }
}
