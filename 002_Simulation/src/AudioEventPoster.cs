/*
 * Posts fixed Fabric sound events through the global EventManager: one event name per cue method,
 * and a pair chosen by the flag for the toggle cue.
 */
using Fabric;

internal sealed class AudioEventPoster
{
    public AudioEventPoster()
    {
    }

    public void PlayCueOne()
    {
        PostEvent(ObfuscatedStrings.GetString(1517072121));
    }

    public void PlayCueTwo()
    {
        PostEvent(ObfuscatedStrings.GetString(1517072098));
    }

    public void PlayCueThree()
    {
        PostEvent(ObfuscatedStrings.GetString(1517072074));
    }

    public void PlayToggleCue(bool a_interest)
    {
        if (a_interest == true)
            PostEvent(ObfuscatedStrings.GetString(1517072046));
        else
            PostEvent(ObfuscatedStrings.GetString(1517072007));
    }

    /// <summary>
    /// Every cue goes through here, so all events use the PlaySound action and pass no target
    /// object.
    /// </summary>
    private void PostEvent(string a_eventName)
    {
        EventManager.Instance.PostEvent(a_eventName, EventAction.PlaySound);
    }
}
