/*
 * Component view that sets a timer label in seconds and plays or stops the auto-regen animations.
 */
using Svelto.ES.Legacy;

interface IRegenView : IComponent
{
    void SetTimerLabel(int seconds, bool show);
    void PlayFirstAutoRegenAnimation();
    void PlaySecondAutoRegenAnimation();
    void StopSecondAutoRegenAnimation();
}
