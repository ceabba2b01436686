/*
 * Drives a robot control settings panel. Once injected, the presenter fills a control-type
 * dropdown and a vertical-strafing checkbox. Each widget writes its current choice into
 * controlTypeSelection or verticalStrafingSelection. A Confirm button signal from the chain makes
 * the presenter save the settings. Whenever the dropdown changes, the checkbox button, its label
 * and its check mark are enabled or greyed out, depending on whether the chosen control type
 * contains a particular localized string.
 */
using System;
using System.Collections.Generic;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
    internal sealed class RobotSettingsView : MonoBehaviour, IDependenciesInjectedListener, IChainListener
    {
        void IInjectionListener.OnDependenciesInjected()
        {
            robotSettingsPresenter.SetSettingsView(this);
        }

        void IChainListener.Listen(object info)
        {
            if (info is ButtonType bType)
            {
                switch (bType)
                {
                    // Only Confirm is handled; any other button type that reaches this view is
                    // ignored.
                    case ButtonType.Confirm:
                        robotSettingsPresenter.SaveSettings();
                        break;
                }
            }
        }

        [Inject]
        RobotControlSettingsPresenter robotSettingsPresenter { set; get; }

        public string controlTypeSelection { get; private set; }
        public bool verticalStrafingSelection { get; private set; }

        public GameObject settingsPanel;
        public UIPopupList popupList;
        public UIToggle verticalStrafingCheckbox;
        public UIButton checkBoxButton;
        public UILabel checkBoxText;
        public UISprite checkMarkSprite;

        /// <summary>
        /// Captured in Awake so the checkbox label and check mark can return to their inspector-set
        /// look after being greyed out.
        /// </summary>
        Color _disabledColor;
        Color _enabledTextColor;

        void Awake()
        {
            _disabledColor = checkBoxButton.disabledColor;
            _enabledTextColor = checkBoxText.color;
        }

        void Start()
        {
            // SetButtonsStates reads controlTypeSelection, so it runs after population; if nothing
            // has set that value, the Contains call there throws on null.
            if(null != robotSettingsPresenter)
                robotSettingsPresenter.PopulateSettingsMenu();

            SetButtonsStates();
        }

        void OnEnable()
        {
            NGUITools.BringForward(this.gameObject);
        }

        public void ShowSettingsMenu(ControlSettings controls)
        {
            settingsPanel.SetActive(true);

            // The controlType enum value is used as an index into the dropdown items, so the enum
            // order must match the item order.
            popupList.value = popupList.items[(int)controls.controlType];
            controlTypeSelection = popupList.items[(int)controls.controlType];

            verticalStrafingCheckbox.value = controls.verticalStrafing; 
            verticalStrafingSelection = controls.verticalStrafing;
        }

        public void HideSettingsMenu()
        {
            settingsPanel.SetActive(false);
        }

        public void InitialiseControlDropDownSettings(List<string> controlTypes, ControlType controlType)
        {
            popupList.items = controlTypes;
            popupList.value = controlTypes[(int)controlType];

            controlTypeSelection = controlTypes[(int)controlType];

            popupList.onChange.Add(new EventDelegate(OnPopupListValueChanged));
        }

        void OnPopupListValueChanged()
        {
            controlTypeSelection = popupList.value;
            SetButtonsStates();
        }

        void SetButtonsStates()
        {
            // The checkbox is usable only when the selected control type does not contain the
            // localized string. Otherwise the label, and a ticked check mark, take the button's
            // disabled colour.
            bool toggleButtonsState = !controlTypeSelection.Contains(ObfuscatedStrings.GetString(1517044025));
            checkBoxText.color = toggleButtonsState ? _enabledTextColor : _disabledColor;

            // The check mark is recoloured only while vertical strafing is selected.
            if(verticalStrafingSelection)
                checkMarkSprite.color = toggleButtonsState ? _enabledTextColor : _disabledColor; 
            
            checkBoxButton.isEnabled = toggleButtonsState;
        }

        public void InitialiseVerticalStrafingCheckbox(bool isEnabled)
        {
            verticalStrafingCheckbox.value = isEnabled;
            verticalStrafingSelection = isEnabled;
            // Keeps verticalStrafingSelection in step with later user toggles; unlike a dropdown
            // change, a toggle does not refresh the button states.
            verticalStrafingCheckbox.onChange.Add(new EventDelegate(() => verticalStrafingSelection = verticalStrafingCheckbox.value));

        }
    }
}
