/*
 * Holds one tutorial message's text, how long to show it, and whether it only hides messages
 * already showing.
 */
using UnityEngine;

public class TutorialMessageData
{
    public readonly bool justHideExistingMessages;

    public readonly string text;

    public readonly float timeToShow;

    /// <summary>
    /// The arguments come in the order text, display time, hide flag, and the readonly fields stay
    /// fixed after this.
    /// </summary>
    public TutorialMessageData(string a, float b, bool c)
    {
        justHideExistingMessages = c;
        text = a;
        timeToShow = b;
    }
}
