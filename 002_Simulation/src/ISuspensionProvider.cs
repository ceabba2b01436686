/*
 * Read-only array of TrackSuspensionItem entries for suspension.
 */
using UnityEngine;
using Simulation;

interface ISuspensionProvider
{
    TrackSuspensionItem[] suspensionItems { get; }
}
