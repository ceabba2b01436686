/*
 * Holds success, error, accept and cancel callbacks, each defaulting to a no-op; the two-argument
 * constructor replaces only onError and onSuccess.
 */
using System;

sealed class CallbackHolder
{
    public Action onSuccess = DoNothing;
    public Action<string> onError = (error) => { };
    public Action<string> Accept = (input) => { };
    public Action Cancel = DoNothing;

    public CallbackHolder(Action<string> onError, Action onSuccess)
    {
        this.onError = onError;
        this.onSuccess = onSuccess;
    }

    public CallbackHolder()
    {
    }

    static void DoNothing()
    {
    }
}
