/*
 * Registers callbacks for start, stop, pause and resume through add and remove pairs, and offers
 * StartWhiteOut, StopWhiteOut, elapsed time and the InsteadOfFadeTo_WhiteOut check.
 */
using System;

internal interface GameStateService2
{
    void AddOnStart(Action callback);

    void RemoveOnStart(Action callback);

    void AddOnStop(Action callback);

    void RemoveOnStop(Action callback);

    void AddOnPause(Action callback);

    void RemoveOnPause(Action callback);

    void AddOnResume(Action callback);

    void RemoveOnResume(Action callback);
    float GetElapsedTime();

    bool InsteadOfFadeTo_WhiteOut { get; }

    void StartWhiteOut();

    void StopWhiteOut();
}
