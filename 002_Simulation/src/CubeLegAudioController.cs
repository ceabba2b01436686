/*
 * Drives a machine's leg sound effects through Fabric events chosen by leg tier. Static tables map
 * tiers 7 to 10 to the event names for hit, buzz start, buzz loop, lock and unlock, so any tier
 * used must be one of those four keys. UpdateLegs takes the current leg list, folds the legs'
 * states into a few flags and an average tier, then plays the lock or unlock sound or toggles the
 * buzz loop. Buzz, lock and unlock sounds play on the MachineCenter object found at construction,
 * while hit sounds play on the leg's own object.
 */
using Simulation;
using System.Collections.Generic;
using UnityEngine;

internal sealed class CubeLegAudioController
{
    private GameObject buzzLoopPlayerGameObject;

    private static Dictionary<int, string> buzzStartEvents;

    private static Dictionary<int, string> legHitEvents;

    /// <summary>
    /// Rounded average tier from the last UpdateLegs. It is -1 until then, which StartBuzz treats
    /// as no tier.
    /// </summary>
    private int currentTier = -1;

    private static Dictionary<int, string> buzzLoopEvents;

    private static Dictionary<int, string> lockEvents;

    private static Dictionary<int, string> unlockEvents;

    /// <summary>
    /// Name of the loop event now playing, kept so StopBuzz stops exactly that event. It is null
    /// when no loop plays.
    /// </summary>
    private string currentLoopEvent;

    /// <summary>
    /// Last buzz state requested, so events are posted only when the wanted state changes.
    /// </summary>
    private bool isBuzzPlaying;

    private bool isLocked;

    static CubeLegAudioController()
    {
        buzzStartEvents = new Dictionary<int, string>
		{
			{
				7,
				ObfuscatedStrings.GetString(1517137650)
			},
			{
				8,
				ObfuscatedStrings.GetString(1517137616)
			},
			{
				9,
				ObfuscatedStrings.GetString(1517137590)
			},
			{
				10,
				ObfuscatedStrings.GetString(1517137556)
			}
		};
        legHitEvents = new Dictionary<int, string>
		{
			{
				7,
				ObfuscatedStrings.GetString(1517137531)
			},
			{
				8,
				ObfuscatedStrings.GetString(1517137503)
			},
			{
				9,
				ObfuscatedStrings.GetString(1517137475)
			},
			{
				10,
				ObfuscatedStrings.GetString(1517137447)
			}
		};
        buzzLoopEvents = new Dictionary<int, string>
		{
			{
				7,
				ObfuscatedStrings.GetString(1517137412)
			},
			{
				8,
				ObfuscatedStrings.GetString(1517138409)
			},
			{
				9,
				ObfuscatedStrings.GetString(1517138382)
			},
			{
				10,
				ObfuscatedStrings.GetString(1517138355)
			}
		};
        lockEvents = new Dictionary<int, string>
		{
			{
				7,
				ObfuscatedStrings.GetString(1517138321)
			},
			{
				8,
				ObfuscatedStrings.GetString(1517138297)
			},
			{
				9,
				ObfuscatedStrings.GetString(1517138273)
			},
			{
				10,
				ObfuscatedStrings.GetString(1517138249)
			}
		};
        unlockEvents = new Dictionary<int, string>
		{
			{
				7,
				ObfuscatedStrings.GetString(1517138226)
			},
			{
				8,
				ObfuscatedStrings.GetString(1517138202)
			},
			{
				9,
				ObfuscatedStrings.GetString(1517138178)
			},
			{
				10,
				ObfuscatedStrings.GetString(1517138154)
			}
		};
    }

    public CubeLegAudioController(GameObject machCenterRef)
    {
        this.buzzLoopPlayerGameObject = machCenterRef.GetComponentInChildren<MachineCenter>().gameObject;
    }

    public void OnLegAdded(CubeLeg cubeLeg)
    {
    }

    public void PlayLegHit(CubeLeg cubeLeg)
    {
        Fabric.EventManager.Instance.PostEvent(legHitEvents[cubeLeg.tier], Fabric.EventAction.PlaySound, null, cubeLeg.gameObject);
    }

    public void UpdateLegs(List<CubeLeg> cubeLegs)
    {
        var flag = false;
        var timerRunning = false;
        var flag2 = false;
        var num2 = 0f;
        // The loop sets three flags. flag is set if any leg is not ready or shows enabled,
        // unsuppressed graphics. flag2 is set if any leg is locked. timerRunning is set if any leg
        // timer runs. Legs whose T is null add nothing.
        for (var num = 0; num < cubeLegs.Count; num++)
        {
            var cubeLeg = cubeLegs[num];
            var cubeLegData = cubeLeg.legData;
            var legGraphics = cubeLeg.legGraphics;
            if (cubeLeg.T == null)
            {
                continue;
            }
            flag |= !cubeLegData.isReady || (legGraphics.isEnabled && !legGraphics.isSuppressed);
            flag2 |= cubeLegData.isLocked;
            timerRunning |= cubeLegData.IsTimerRunning();
            num2 += cubeLeg.tier;
        }
        // Divides by every leg in the list. For example, tiers 7 and 10 give 8.5, which
        // Mathf.RoundToInt rounds to the even 8.
        currentTier = Mathf.RoundToInt(num2 / cubeLegs.Count);
        // Lock wins over everything else. Unlock needs a running timer after a lock. The buzz
        // changes only while some timer runs, so it keeps its state when no timer is running.
        if (flag2)
        {
            PlayLock();
        }
        else if (isLocked && timerRunning)
        {
            PlayUnlock();
        }
        else if (timerRunning && isBuzzPlaying != flag)
        {
            isBuzzPlaying = flag;
            SetBuzz(flag);
        }
    }

    private void SetBuzz(bool isBuzz)
    {
        if (isBuzz)
        {
            StartBuzz();
        }
        else
        {
            StopBuzz();
        }
    }

    private void StartBuzz()
    {
        // Stopping first keeps at most one loop event playing.
        StopBuzz();
        if (currentTier >= 0)
        {
            currentLoopEvent = buzzLoopEvents[currentTier];
            Fabric.EventManager.Instance.PostEvent(buzzStartEvents[currentTier], Fabric.EventAction.PlaySound, null, buzzLoopPlayerGameObject);
            Fabric.EventManager.Instance.PostEvent(currentLoopEvent, Fabric.EventAction.PlaySound, null, buzzLoopPlayerGameObject);
        }
    }

    private void StopBuzz()
    {
        if (currentLoopEvent != null)
        {
            Fabric.EventManager.Instance.PostEvent(currentLoopEvent, Fabric.EventAction.StopSound, null, buzzLoopPlayerGameObject);
            currentLoopEvent = null;
        }
    }

    private void PlayLock()
    {
        if (!isLocked)
        {
            StopBuzz();
            // Resetting the buzz state lets the next buzz-on change after unlocking start the loop
            // again.
            isBuzzPlaying = false;
            isLocked = true;
            Fabric.EventManager.Instance.PostEvent(lockEvents[currentTier], Fabric.EventAction.PlaySound, null, buzzLoopPlayerGameObject);
        }
    }

    private void PlayUnlock()
    {
        if (isLocked)
        {
            isLocked = false;
            Fabric.EventManager.Instance.PostEvent(unlockEvents[currentTier], Fabric.EventAction.PlaySound, null, buzzLoopPlayerGameObject);
        }
    }
}
