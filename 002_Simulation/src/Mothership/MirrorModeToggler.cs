/*
 * Shows its game object only while mirror mode is on, following toggle events from the injected
 * build mode provider.
 */
using System;
using Fabric;
using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	class MirrorModeToggler : MonoBehaviour, IInjectionListener
	{
	    [Inject]
	    internal BuildModeProvider mirrorMode { private get; set; }

	    /// <summary>
	    /// Runs after injection, so the provider exists for subscribing, and the object starts
	    /// inactive whatever the provider's current state.
	    /// </summary>
	    void IInjectionListener.OnDependenciesInjected()
	    {
	        //subscribe to state changes
	        mirrorMode.AddMirrorToggleListener(HandleOnMirrorModeChanged);
            //set the state immediately
	        HandleOnMirrorModeChanged(false);
	    }

	    //respond to an update to the mirror mode status
	    void HandleOnMirrorModeChanged(Boolean value)
	    {
	        gameObject.SetActive(value);
	    }
	}
}
