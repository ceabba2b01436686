/*
 * Reports this game mode as available once the player's progress level reaches 5, so level 5
 * itself is available and levels 0 to 4 are locked.
 */
using Svelto.IoC;

    sealed class SuddenDeathAvailability
    {
        public GameModeAvailabilityState GetAvailability()
        {
            if (ProfileProvider.GetCurrentPlayerLevelInfo().First >= 5u)
            {
                return GameModeAvailabilityState.Enabled;
            }

            return GameModeAvailabilityState.PlayerLevelTooLow;
        }

        [Inject]
        public PlayerProgressSource ProfileProvider { private get; set; }
    }
