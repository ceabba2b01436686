using System;
using System.Collections.Generic;

internal interface BindingModuleBase2
{
    Dictionary<Type, IEventListener> CreateInstances();
}
