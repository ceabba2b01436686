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

    DispatcherOnChange<bool> IsActive { get { return OnSetChanged(); } }
    DispatcherOnChange<bool> GetOverheatState() { return OnSetChanged(); }
    bool isDestroyed { get { return IsSet(); } }
    DispatcherOnChange<bool> isSpinning { get { return OnSetChanged(); } }
}
