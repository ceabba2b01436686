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

    void __n1265fbd3d9add3d845e9766b() { Enter(); }
    void __n677dcb552f78cc7d41c22245() { Exit(); }
    void __nf6d3bf40231c914a2fde937f() { Reset(); }
}
