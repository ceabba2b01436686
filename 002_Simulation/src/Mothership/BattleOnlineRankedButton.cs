/*
 * Follows the same flow as the normal-battle button, but for ranked play. Availability comes from
 * the injected PlayerLevelGate. A click made while it reports Enabled notifies listeners, selects
 * the ranked game mode and opens the battle countdown screen.
 */
namespace Mothership
{
    using System.Runtime.CompilerServices;
    using Svelto.IoC;
    using System;
    using UnityEngine;
    internal class BattleOnlineRankedButton : UnityEngine.MonoBehaviour
    {
        public string robotCPUTooLowKey = ObfuscatedStrings.GetString(1517032558);
        /// <summary>
        /// The no-op initial handler keeps Invoke from ever meeting a null delegate.
        /// </summary>
        private System.Action<string> _onButtonPressed = new System.Action<string>((string buttonName) => { });
        private AvailabilityView _buttonStateManager;
        public UnityEngine.GameObject lockGameObject;
        public UnityEngine.GameObject unlockedGameObject;
        public UILabel lockInfoLabel;
        private GameSessionState _guiInputController;
        [Inject] internal GameSessionState guiInputController { private get { return _guiInputController; } set { _guiInputController = value; } }
        private GameModeSelector _desiredGameMode;
        [Inject] internal GameModeSelector desiredGameMode { private get { return _desiredGameMode; } set { _desiredGameMode = value; } }
        private PlayerLevelGate _rankedBattleAvailability;
        [Inject] internal PlayerLevelGate rankedBattleAvailability { private get { return _rankedBattleAvailability; } set { _rankedBattleAvailability = value; } }
        public event System.Action<string> OnButtonPressed { [MethodImpl(MethodImplOptions.Synchronized)]add { _onButtonPressed += value; } [MethodImpl(MethodImplOptions.Synchronized)]remove { _onButtonPressed -= value; } }
        /// <summary>
        /// States sent while the object is inactive in the hierarchy are dropped, not queued. The
        /// visuals keep the last state applied while the object was active until a later call
        /// arrives.
        /// </summary>
        public void SetButtonState(GameModeAvailabilityState state) { if (base.gameObject.activeInHierarchy) { _buttonStateManager.Apply(state); } }
        /// <summary>
        /// Only the PlayerLevelTooLow state is given a label text here.
        /// </summary>
        private void Awake() { _buttonStateManager = new AvailabilityView(base.GetComponents<UIButton>(), lockGameObject, unlockedGameObject, lockInfoLabel); _buttonStateManager.SetLabel(GameModeAvailabilityState.PlayerLevelTooLow, ObfuscatedStrings.GetString(1517032534)); }
        /// <summary>
        /// The gate is queried on every click, so a stale visual state cannot start a battle. Any
        /// result other than Enabled ignores the click.
        /// </summary>
        private void OnClick() { if (rankedBattleAvailability.GetAvailability() == GameModeAvailabilityState.Enabled) { _onButtonPressed.Invoke(ObfuscatedStrings.GetString(1517032506)); desiredGameMode.SetGameMode(GameModeType.Ranked); guiInputController.ShowScreen(GuiScreens.BattleCountdown); } }
    }
}
