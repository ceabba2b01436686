/*
 * Starts a practice-mode session as soon as injection completes. The session's battle data holds
 * fixed identifiers, a zero value and the current UTC time.
 */
using System;
using Mothership;
using Svelto.Context;

internal sealed class PracticeModeStarter : SessionData, IInjectionListener
{
	public PracticeModeStarter()
	{
	}

    void IInjectionListener.OnDependenciesInjected()
    {
        PlayerDataResult battleData = new PlayerDataResult(ObfuscatedStrings.GetString(1517046069), 0, ObfuscatedStrings.GetString(1517134237), GameModeType.PraticeMode, DateTime.UtcNow, null);
        base.StartSession(battleData);
    }
}
