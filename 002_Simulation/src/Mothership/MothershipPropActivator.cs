/*
 * Switches the hub scene between the mothership props, the garage prop and the robot shop prop,
 * toggling avatars and resetting the main camera's local position as it goes, and fills the robot
 * name, bay and premium labels. Once dependencies are injected, the serialized props are copied
 * into the _active fields that every activate and deactivate method uses, and a bay number format
 * string is built. The world switch tick handler runs once: it shows the garage or the mothership
 * for the new mode, then unsubscribes itself. The handler is also removed on framework destruction
 * and in OnDestroy, so a destroyed object never receives a tick.
 */
using UnityEngine;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

namespace Mothership
{
    sealed class MothershipPropActivator:MonoBehaviour, IWaitForFrameworkDestruction, IDependenciesInjectedListener
    {
        public GameObject                                   defaultProp;
        public GameObject[]                                 mothershipProp;
        public GameObject                                   garageProp;
        public GameObject                                   robotShopProp;
        public GameObject                                   mothershipFloor;
        public GameObject                                   mothershipBuildFloor;
        public Transform                                    cameraTarget;
        public UILabel[]                                    BayNumberLabels;
        public UILabel[]                                    RobotNameLabels;
        public UILabel[]                                    PremiumLabels;
        /// <summary>
        /// Count of zero-padded digits in the bay label; 2 gives the format "d2", so bay index 4 is
        /// shown as "05".
        /// </summary>
        public int                                          numberDigits = 2;
        string                          _bayStringFormat;
        /// <summary>
        /// Props that the activate and deactivate calls act on. The mothership and garage entries
        /// are never reassigned after injection; the robot shop entry is reassigned only in
        /// SwitchRobotShopProp.
        /// </summary>
        GameObject[]                    _activeMothershipProp;
        GameObject                      _activeGarageProp;
        GameObject                      _activeRobotShopProp;        
        [Inject]
        internal ProfileStore                   garage {private get; set;}
        [Inject]
        internal RobotShopController            robotShop { private get; set; }
        [Inject]
        internal BuildController                build { private get; set; }
        [Inject]
        internal CameraController               cameraController { private get; set; }
        [Inject]
        internal AvatarVisibilityController     avatarHider { private get; set; }
        [Inject]
        internal WorldSwitchService             worldSwitching { private get; set; }
        
        [Inject]
        internal IServiceRequestFactory serviceFactory {private get; set; }

        /// <summary>
        /// Must run before any Activate, Deactivate or Is call, because the _active fields stay
        /// null until it does.
        /// </summary>
        void IInjectionListener.OnDependenciesInjected()
        {
            _activeMothershipProp   = mothershipProp;
            _activeGarageProp       = garageProp;
            _activeRobotShopProp    = robotShopProp;
            
            // OnWorldJustSwitched removes this subscription after the first tick.
            worldSwitching.TickDispatcher += OnWorldJustSwitched;
            
            garage.subscribe(this);
            //Just creates this once here instead of every time it's needed
            _bayStringFormat = "d" + numberDigits.ToString();
            robotShop.SetPropActivator(this);
            build.subscribe(this);
        }

        void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
        {
            worldSwitching.TickDispatcher -= OnWorldJustSwitched;
        }
        
        public void ActivateMothership()
        {
            ResetCameraPosition();
            
            avatarHider.ShowAvatars();
            
            // An empty mothershipProp array makes this loop do nothing.
            for(int i = 0; i < _activeMothershipProp.Length; ++i)
            {
                _activeMothershipProp[i].SetActive(true);
            }
        }

        void ResetCameraPosition()
        {
            // Reset position of camera for non-garage mode
            if(Camera.main != null)
            {
                // When no camera is tagged main, the reset is skipped.
                Camera.main.transform.localPosition = Vector3.zero;
            }
        }
        
        public void DeactivateMothership()
        {
            // Hiding avatars is skipped when avatarHider has not been injected; the camera reset
            // and prop hiding still run.
            if (avatarHider != null)
            {
                avatarHider.HideAvatars();
            }

            ResetCameraPosition();
            
            for(int i = 0; i < _activeMothershipProp.Length; ++i)
            {
                _activeMothershipProp[i].SetActive(false);
            }
        }
        

        public void ActivateGarage()
        {
            // Unlike ActivateRoboshop, this does not reset the camera's local position first.
            cameraController.agin(cameraTarget.position);
            avatarHider.HideAvatars();
            _activeGarageProp.SetActive(true);
        }

        public bool IsGarageActive()
        {
            // activeSelf is the object's own flag, so this can return true while an inactive
            // parent keeps the prop hidden.
            return _activeGarageProp.activeSelf;
        }

        /// <summary>
        /// only used for robot thumbnail creation
        /// </summary>
        public void ActivateGarageForThumbnail()
        {
            _activeGarageProp.SetActive(true);
        }

        /// <summary>
        /// only used for robot thumbnail creation
        /// </summary>
        public void MoveGarage(int currentNum)
        {
            // Translate works in local space and adds to the current position, so calls with 1 and
            // then 2 leave the prop 3 units up.
            _activeGarageProp.transform.Translate(new Vector3(0, currentNum, 0));
        }

        public void DeactivateGarage()
        {
            _activeGarageProp.SetActive(false);
        }

        public void ActivateRoboshop()
        {
            ResetCameraPosition();
            
            cameraController.agin(cameraTarget.position);
            _activeRobotShopProp.SetActive(true);
            avatarHider.HideAvatars();
            cameraController.agis();
        }

        public void SwitchRobotShopProp()
        {
            DeactivateGarage();
            
            // The old prop's active state carries over, so a visible shop stays visible after the
            // swap.
            bool bWasActive = _activeRobotShopProp.activeSelf;
            
            _activeRobotShopProp.SetActive(false);
            
            _activeRobotShopProp = robotShopProp;
            
            _activeRobotShopProp.SetActive(bWasActive);
        }

        public void DeactivateRoboshop()
        {
            _activeRobotShopProp.SetActive(false);
        }
        
        public void SetGarageNameAndBay(string robotName, uint bayNumber)
        {
            foreach(UILabel name in RobotNameLabels)
            {
                name.text = robotName;
            }
            foreach(UILabel number in BayNumberLabels)
		    {
                // The bay number is zero-based, so it is shown plus one, e.g. bayNumber 0 with
                // numberDigits 2 gives the localized bay text, a newline, then "01".
                number.text = StringTable.Instance.GetString("NAVIGATION_GARAGES_BAY") + "\n" + (bayNumber+1).ToString(_bayStringFormat);
            }
            foreach(UILabel label in PremiumLabels)
            {
               // Every premium label gets the same localized text, whatever the bay number.
               label.text = StringTable.Instance.GetString("GARAGEVIEW_UI_PREMIUM_BAY");
            }
        }

        public void SetRobotName(string robotName)
        {
            foreach(UILabel name in RobotNameLabels)
            {
                name.text = robotName;
            }
        }

        public bool IsMothershipActive()
        {
            // Reads only the first mothership prop, so mothershipProp must hold at least one
            // entry.
            return _activeMothershipProp[0].activeSelf;
        }

        void OnWorldJustSwitched(WorldSwitchMode newMode)
        {
            // Every mode other than GarageMode shows the mothership.
            if(newMode == WorldSwitchMode.GarageMode)
                ActivateGarage();
            else
                ActivateMothership();
            
            worldSwitching.TickDispatcher -= OnWorldJustSwitched;
        }
        
        void OnDestroy()
        {
            // Guards the case where injection never set worldSwitching; removing a handler that is
            // no longer attached does nothing.
            if (worldSwitching != null)
            {
                worldSwitching.TickDispatcher -= OnWorldJustSwitched;
            }
        }
    }
}
