/*
 * Reports whether an identity is set, plus a dispatcher for changes to that state.
 */
using UnityEngine;
using Svelto.Command;
using Svelto.ECS;
using Svelto.ECS.Legacy;

internal interface ActorIdentity
{
    bool IsSet();
    DispatcherOnChange<bool> OnSetChanged();
}
