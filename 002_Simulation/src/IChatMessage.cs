/*
 * Provides a single string label through GetLabel.
 */
using UnityEngine;

internal interface IChatMessage
{
    string DisplayName();
}
