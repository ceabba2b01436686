/*
 * On a thread-pool thread, counts elapsed time in 300-second steps, each one a five-minute sleep.
 * It calls the timeout handlers once at 3300 seconds and ends the process with exit code 0 at 3600
 * seconds, unless disposed first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;

sealed class ExitWatchdog : IDisposable
{
    bool _disposed;
    float _elapsedSeconds;
    Action _onTimeout;

    public ExitWatchdog()
    {
        _elapsedSeconds = 0f;
        ThreadPool.QueueUserWorkItem(Run);
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddTimeoutHandler(Action handler)
    {
        _onTimeout += handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveTimeoutHandler(Action handler)
    {
        _onTimeout -= handler;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void ResetTimer()
    {
        // This also drops every handler. If the 3300-second point has already passed, the second
        // loop restarts from 0, so the process exits 3600 seconds later without another timeout
        // call.
        _elapsedSeconds = 0f;
        _onTimeout = null;
    }

    public void Dispose()
    {
        // Only sets a flag; the worker sees it after its current sleep, which can last up to five
        // minutes.
        _disposed = true;
    }

    void Run(object state)
    {
        while (!_disposed && _elapsedSeconds < 3300f)
        {
            Wait();
        }

        if (!_disposed && _onTimeout != null)
        {
            _onTimeout();
        }

        while (!_disposed && _elapsedSeconds < 3600f)
        {
            Wait();
        }

        if (!_disposed)
        {
            Utility.Console.Log(ObfuscatedStrings.GetString(1517054166) + _elapsedSeconds);
            Quit();
        }
    }

    void Wait()
    {
        Utility.Console.Log(string.Concat(ObfuscatedStrings.GetString(1517054126), _elapsedSeconds, ObfuscatedStrings.GetString(1517054099)));
        Thread.Sleep(300000);
        lock (this)
        {
            _elapsedSeconds += 300f;
        }
    }

    void Quit()
    {
        Utility.Console.Log(ObfuscatedStrings.GetString(1517054082));
        Environment.Exit(0);
    }
}
