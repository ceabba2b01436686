/*
 * Boolean value with a Svelto.ECS change dispatcher for observers.
 */
using System;
using Svelto.ECS;

internal interface IObservableFlag
{
    Boolean GetValue();

    void SetValue(Boolean value);
    DispatcherOnChange<Boolean> GetOnChanged();
}
