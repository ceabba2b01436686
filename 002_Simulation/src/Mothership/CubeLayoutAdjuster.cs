/*
 * Moves this object to a horizontal offset derived from the built or saved robot, and back to the
 * origin while a build runs or a full screen opens. Listeners for build start and finish, robot
 * saves and screen-state changes are registered once dependencies are injected and removed when
 * the framework is destroyed. The offset comes from a service request and is cached in
 * _machineOffset. Later screen changes reapply that cached value without a new request.
 */
using UnityEngine;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Context;

namespace Mothership
{
	internal sealed class CubeLayoutAdjuster : MonoBehaviour, IWaitForFrameworkDestruction, IDependenciesInjectedListener
	{
		[Inject]
		public GameSessionState guiInputController { get; private set; }
		[Inject]
		public ProfileStore garage { private get; set; }

		[Inject]
		public IServiceRequestFactory serviceFactory { private get; set; }

        [Inject]
        public MothershipSessionController autoSave { private get; set; }

        [Inject]
        public CubeWorld machineMap { private get; set; }

        /// <summary>
        /// Set from build start until build finish so that an overlay opening mid-build leaves the
        /// robot at the origin.
        /// </summary>
        bool _waitingForBuildToFinish;
        Vector3 _machineOffset = new Vector3 (0, 0, 0);

        void IInjectionListener.OnDependenciesInjected()
        {
            garage.AddStartBuildingListener(OnStartBuildingRobot);
            garage.AddFinishedBuildingListener(OnFinishedBuildingRobot);

            autoSave.AddMothershipListener(OnRobotSaved);

            guiInputController.AddScreenChangedListener(OnScreenStateChange);
        }

        void IWaitForFrameworkDestruction.OnFrameworkDestroyed() 
		{
			garage.RemoveStartBuildingListener(OnStartBuildingRobot);
			garage.RemoveFinishedBuildingListener(OnFinishedBuildingRobot);

			autoSave.RemoveMothershipListener(OnRobotSaved);

			guiInputController.RemoveScreenChangedListener(OnScreenStateChange);
        }

        void OnScreenStateChange()
        {
            // The two checks are independent: with both a full screen and an overlay open, the
            // reset is immediately replaced by the cached offset.
            if (guiInputController.IsFullScreenOpen())
            {
                ResetOffset();
            }

            if (guiInputController.IsOverlayOpen() && !_waitingForBuildToFinish)
            {
                ApplyOffset();
            }
        }

        void OnRobotSaved(uint id)
        {
            // Recomputes the cached offset for the saved robot; it is applied once it arrives only
            // when no full screen is open.
            if (!guiInputController.IsFullScreenOpen())
            {
                CalculateMachineOffsetAndApply(id);
            }
            else
            {
                CalculateMachineOffsetDontApply(id);
            }
        }

        void OnStartBuildingRobot()
        {
            _waitingForBuildToFinish = true;

            ResetOffset();
        }

        void OnFinishedBuildingRobot(uint id)
        {
            _waitingForBuildToFinish = false;

			if (guiInputController.IsOverlayOpen())
            {
				CalculateMachineOffsetAndApply(id);
            }
            else
            {
                ResetOffset();
            }
        }

        void ApplyOffset()
        {
			// Absolute placement, so repeated calls never accumulate offsets.
			this.gameObject.transform.position = _machineOffset;
        }

		void ResetOffset()
		{
			this.gameObject.transform.position = Vector3.zero;
		}

        void OnLoadFailed(ServiceBehaviour item)
        {
            ErrorReporter2.ShowError(item);
        }

		void CalculateMachineOffsetDontApply(uint id)
		{
			IServiceRequest request;
			request = serviceFactory.Create<LoadMachineMovementRequest, uint?>(id).SetAnswer(new ServiceAnswer<MachineMovementContext>(
			delegate(MachineMovementContext result) 
			{
				_machineOffset = machineMap.ComputeModelOffset(result.machineModel);
				// Only X and Z are scaled to a fifth while Y keeps the returned value, e.g. (10,
				// 4, 6) becomes (2, 4, 1.2).
				_machineOffset.x = _machineOffset.x * 0.2f;
				_machineOffset.z = _machineOffset.z * 0.2f;
			} ,
			OnLoadFailed
			));

			request.Execute();
		}

		void CalculateMachineOffsetAndApply(uint id)
		{
			IServiceRequest request;
			request = serviceFactory.Create<LoadMachineMovementRequest, uint?>(id).SetAnswer(new ServiceAnswer<MachineMovementContext>(
			delegate(MachineMovementContext result) 
			{
				_machineOffset = machineMap.ComputeModelOffset(result.machineModel);
				_machineOffset.x = _machineOffset.x * 0.2f;
				_machineOffset.z = _machineOffset.z * 0.2f;

				// Applied inside the answer so the robot moves only once the new offset has
				// arrived.
				ApplyOffset();
			} ,
			OnLoadFailed
			));

			request.Execute();
		}
	}
}
