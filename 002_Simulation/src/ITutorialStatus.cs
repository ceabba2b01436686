using System.Collections;

internal interface ITutorialStatus
{
    bool IsTutorialComplete();
    bool IsActive();
    void OnSetup();
    IEnumerator LoadClockAndSettings();
}
