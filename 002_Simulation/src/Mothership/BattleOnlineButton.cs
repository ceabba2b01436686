/*
 * Drives the normal-battle lobby button. Awake wraps the object's UIButton components and lock
 * visuals in an AvailabilityView, and outside callers push availability states through
 * SetButtonState. A click checks the injected NormalAvailability again before acting. Only an
 * Enabled result notifies OnButtonPressed listeners, selects the normal game mode and opens the
 * battle countdown screen.
 */
namespace Mothership
{
    using System.Runtime.CompilerServices;
    using Svelto.IoC;
    using System;
    using UnityEngine;
    internal class BattleOnlineButton : UnityEngine.MonoBehaviour
    {
        private string unlockedAtLevel = ObfuscatedStrings.GetString(1517032608);
        public UnityEngine.GameObject lockGameObject;
        public UnityEngine.GameObject unlockedGameObject;
        public UILabel lockInfoLabel;
        /// <summary>
        /// Because this starts as an empty handler, Invoke never meets a null delegate, even when
        /// nothing has subscribed.
        /// </summary>
        private System.Action<string> _onButtonPressed = new System.Action<string>((string buttonName) => { });
        private AvailabilityView _buttonStateManager;
        private GameSessionState _guiInputController;
        [Inject] internal GameSessionState guiInputController { private get { return _guiInputController; } set { _guiInputController = value; } }
        private GameModeSelector _desiredGameMode;
        [Inject] internal GameModeSelector desiredGameMode { private get { return _desiredGameMode; } set { _desiredGameMode = value; } }
        private NormalAvailability _normalBattleAvailability;
        [Inject] internal NormalAvailability normalBattleAvailability { private get { return _normalBattleAvailability; } set { _normalBattleAvailability = value; } }
        public event System.Action<string> OnButtonPressed { [MethodImpl(MethodImplOptions.Synchronized)]add { _onButtonPressed += value; } [MethodImpl(MethodImplOptions.Synchronized)]remove { _onButtonPressed -= value; } }
        /// <summary>
        /// The state is applied even while the object is inactive. This needs Awake to have run
        /// first, since the AvailabilityView is created there.
        /// </summary>
        public void SetButtonState(GameModeAvailabilityState state) { _buttonStateManager.Apply(state); }
        private void Awake() { _buttonStateManager = new AvailabilityView(base.GetComponents<UIButton>(), lockGameObject, unlockedGameObject, lockInfoLabel); _buttonStateManager.SetLabel(GameModeAvailabilityState.PlayerLevelTooLow, unlockedAtLevel); }
        /// <summary>
        /// Clicks made while availability reports any state other than Enabled do nothing.
        /// </summary>
        private void OnClick() { if (normalBattleAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) { _onButtonPressed.Invoke(ObfuscatedStrings.GetString(1517032581)); desiredGameMode.SetGameMode(GameModeType.Normal); guiInputController.ShowScreen(GuiScreens.BattleCountdown); } }
    }
}
