/*
 * Observable specialised for TutorialMessageData that adds no members of its own.
 */
using Svelto.ECS;
using Svelto.Observer;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class TutorialObservable : Observable<TutorialMessageData>
{
}
