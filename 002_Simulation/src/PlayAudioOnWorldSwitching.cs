/*
 * Reacts to a world switch by posting Fabric audio events: the configured sound is played first
 * when not fading in, then a second fixed event is always posted with either a fade-in or a
 * fade-out action.
 */
using UnityEngine;

sealed class PlayAudioOnWorldSwitching : MonoBehaviour, Svelto.ES.Legacy.IComponent, IWorldSwitchListener
{
	public bool FadeIn
	{
		get
		{
			return fadeIn;
		}
	}

	public int Priority
	{
		get
		{
			return priority;
		}
	}

	public float Duration
	{
		get
		{
			return duration;
		}
	} 

	public void Execute(WorldSwitchMode menuToLevel)
	{
		if(!FadeIn)
			Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(soundEvent), Fabric.EventAction.PlaySound);

		Fabric.EventAction action = fadeIn ? Fabric.EventAction.FadeInSound : Fabric.EventAction.FadeOutSound;
		Fabric.EventManager.Instance.PostEvent(ObfuscatedStrings.GetString(1517052767), action, ObfuscatedStrings.GetString(1517052746), null);
	}
	public bool fadeIn;
	public AudioFabricGameEvents soundEvent;
	public float duration;
	public int priority = 2;
}
