/*
 * Quits the application when the task registry has been empty for 60 seconds' worth of ticks and a
 * particular file exists at that check.
 */
using System.IO;
using Svelto.IoC;
using Svelto.Ticker;
using UnityEngine;

internal sealed class IdleQuitTicker : ITickable, ITickableBase
{
    float _elapsed;
    ITaskRegistry _registry;
    float _checkInterval = 60f;

    [Inject]
    internal ITaskRegistry Registry { private get { return _registry; } set { _registry = value; } }

    public void Tick(float deltaSec)
    {
        // Ticks while tasks are registered return without resetting _elapsed, so idle time adds up
        // across busy periods.
        if (!IsIdle())
        {
            return;
        }

        _elapsed += deltaSec;

        if (_elapsed >= _checkInterval)
        {
            if (IsQuitRequested())
            {
                Quit();
            }

            // Reset after every check, so the file is looked for at most once per 60 idle seconds.
            _elapsed = 0f;
        }
    }

    bool IsIdle()
    {
        return Registry.GetIds().Count == 0;
    }

    bool IsQuitRequested()
    {
        return File.Exists(ObfuscatedStrings.GetString(1517054320));
    }

    void Quit()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517054285));
        Application.Quit();
    }
}
