/*
 * Base for the crate-screen actions. Entering the state fetches the request router and command
 * dispatcher from the PlaymakerStateMachineIntegration component on the FSM's GameObject. It then
 * calls the subclass's OnBegin, which uses them to send requests or commands.
 */
using HutongGames.PlayMaker;
using Loot;
using UnityEngine;

namespace PlayMaker
{
	public abstract class PlayMakerCustomNodeBase : FsmStateAction
	{
        private PlayMakerRequestRouter requestSystem;

        private MessageDispatcher commandSystem;

        /// <summary>
        /// killing OnEnter method, now please use OnBegin.
        /// </summary>
        public sealed override void OnEnter()
        {
            // The modules load before OnBegin on every entry, so GetRequestsSetup and
            // GetCommandsSetup return null only before the first entry.
            this.LoadPlaymakerIntegrationSetupModules();
            this.OnBegin();
        }

		/// <summary>
		/// Replaces OnEnter method.
		/// </summary>
		public abstract void OnBegin();

		protected PlayMakerCustomNodeBase()
			: base()
		{

		}

        internal PlayMakerRequestRouter GetRequestsSetup()
        {
            return requestSystem;
        }

        internal MessageDispatcher GetCommandsSetup()
        {
            return commandSystem;
        }

        private void LoadPlaymakerIntegrationSetupModules()
        {
            GameObject currentlyRunningGameObject = this.Fsm.GameObject;
            // If the GameObject lacks this component, GetComponent returns null and the next line
            // throws.
            PlaymakerStateMachineIntegration integration = currentlyRunningGameObject.GetComponent<PlaymakerStateMachineIntegration>();

            this.requestSystem = integration.GetRequestsSetup();
            this.commandSystem = integration.GetCommandsSetup();
        }

    }

}
