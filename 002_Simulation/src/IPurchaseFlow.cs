/*
 * Mode-reporting flow with listener registration and Enter, Exit, Pause, Resume and Reset
 * controls.
 */
using System;

internal interface IPurchaseFlow
{
    void AddModeListener(Action<Mode> listener);
    void RemoveModeListener(Action<Mode> listener);
    Mode GetMode();
    void Enter();
    void Exit();
    void Pause();
    void Resume();
    void Reset();
}
