/*
 * Turns presses on a cube cell's plus or minus button into cart requests that bubble up the signal
 * chain. A click adds or removes one, or ten while the configured action is held. Holding the
 * button starts repeats after timeBeforeAutomaticallyChangingCount, and the gap between repeats
 * shrinks with each step. Update drives the repeats from state set by OnPress, and
 * DispatchAddOrRemoveMessage builds each request for the cube type of the parent CubeCellWidget.
 */
using Svelto.SignalChain;
using UnityEngine;

// ReSharper disable once CheckNamespace
namespace Mothership.Recycler
{
    //This class handles what happens when a user clicks one of the recycler +/- buttons

    internal sealed class RecyclerAddOrRemoveItemButton : MonoBehaviour
    {
        public float timeBeforeAutomaticallyChangingCount = 1.0f;
        public float initialTimeBetweenCountChanges = 1.0f;
        public float smallestTimeBetweenCountChanges = 0.05f;

		public bool isAddButton;
		
        private CubeCellWidget _cubeCellData;
        private BubbleSignal<IChainRoot> _bubbleSignal;
        float _referenceHoldingMouseTime;
        bool _cubesWereAddedOrRemovedDueToHolding;
        bool _isHoldingButton = false;
        int _iterationCounter;

        void Start()
        {
            _isHoldingButton = false;
            _referenceHoldingMouseTime = 0.0f;
            _cubesWereAddedOrRemovedDueToHolding = false;
            _iterationCounter = 0;
            // The button must sit directly under a CubeCellWidget. Without one, requests go out
            // with the default cube type.
            _cubeCellData = transform.parent.gameObject.GetComponent<CubeCellWidget>();
            _bubbleSignal = new BubbleSignal<IChainRoot>(transform);
        }

        /// <summary>
        /// Disabling is treated as a release, so a hold does not resume when the button is enabled
        /// again.
        /// </summary>
        public void OnDisable()
        {
            OnPress(false);
        }

        public void Update()
        {
            if (_isHoldingButton)
            {
                // The first repeat fires once the hold outlasts
                // timeBeforeAutomaticallyChangingCount, and it resets the reference time to now.
                if (Time.time > _referenceHoldingMouseTime + timeBeforeAutomaticallyChangingCount && _iterationCounter == 0)
                {
                    _cubesWereAddedOrRemovedDueToHolding = true;
                    _referenceHoldingMouseTime = Time.time;

                    uint amountChanged = 1;

                    if (UserSettingsService.GetInstance().IsActionPressed(ObfuscatedStrings.GetString(1517080690)))
                    {
                        amountChanged = 10;
                    }

                    DispatchAddOrRemoveMessage(amountChanged, isAddButton);
                    _iterationCounter++;
                }

                if (Time.time > _referenceHoldingMouseTime + initialTimeBetweenCountChanges && _iterationCounter > 0)
                {
                    // Each later repeat moves the reference back by the iteration count / 10
                    // seconds, capped at initial minus smallest. With the defaults of 1 and 0.05,
                    // the gaps run 0.9, 0.8 and so on down to 0.1 s, then stay at 0.05 s from the
                    // tenth repeat onward.
                    float decayTimerSetting = _iterationCounter / 10.0f;
                    if (decayTimerSetting > initialTimeBetweenCountChanges - smallestTimeBetweenCountChanges)
                    {
                        decayTimerSetting = initialTimeBetweenCountChanges - smallestTimeBetweenCountChanges;
                    }

                    _referenceHoldingMouseTime = Time.time - decayTimerSetting;

                    uint amountChanged = 1;

                    if (UserSettingsService.GetInstance().IsActionPressed(ObfuscatedStrings.GetString(1517080690)))
                    {
                        amountChanged = 10;
                    }

                    DispatchAddOrRemoveMessage(amountChanged, isAddButton);
                    _iterationCounter++;
                }
            }
        }
        
        public void OnPress(bool pressed)
        {
            if (pressed)
            {
                _cubesWereAddedOrRemovedDueToHolding = false;
                _referenceHoldingMouseTime = Time.time;
                _isHoldingButton = true;
                _iterationCounter = 0;
            }

            if (!pressed) // releasing
            {
                _isHoldingButton = false;
            }
        }

        /// <summary>
        /// Sends a single step only while no hold repeat has been flagged.
        /// </summary>
        public void OnClick()
        {
            if (!_cubesWereAddedOrRemovedDueToHolding)
            {
                uint amountChanged = 1;

                if (UserSettingsService.GetInstance().IsActionPressed(ObfuscatedStrings.GetString(1517080690)))
                {
                    amountChanged = 10;
                }

                DispatchAddOrRemoveMessage(amountChanged, isAddButton);
            }
        }
        
        /// <summary>
        /// buttonPress selects add or remove. For removal, the amount travels in the request's
        /// CubeId field, which RecyclerCartListener passes to RemoveCubes as the count.
        /// </summary>
        private void DispatchAddOrRemoveMessage(uint amount, bool buttonPress)
        {
            // ReSharper disable once ArrangeStaticMemberQualifier
            if (buttonPress)
            {
                AddCubesToCartRequest message = new AddCubesToCartRequest();
                message.quantity = amount;
                if (_cubeCellData != null)
                {
                    message.CubeType = _cubeCellData.type;
                }
                // Bubbles up to the IChainRoot, and CubeRecycler.Listen rebroadcasts these request
                // types down to RecyclerCartListener.
                _bubbleSignal.Dispatch(message);
            }
            else
            {
                RemoveCubesFromCartRequest message = new RemoveCubesFromCartRequest();
                message.CubeId = amount;
                if (_cubeCellData != null)
                {
                    message.CubeType = _cubeCellData.type;
                }
                _bubbleSignal.Dispatch(message);
            }
        }
    }
}
