/*
 * Dispatches PlayMaker data requests by their exact runtime type. Initialize must run first: the
 * registrar registers one handler per type through the callback, and a later registration for the
 * same type replaces the earlier one. Route calls the matching handler and silently drops any
 * request with no handler for its exact type, including subclasses of registered types.
 */
using System;
using System.Collections.Generic;
using PlayMaker;

internal sealed class PlayMakerRequestRouter
{
    IPlayMakerRegistrar _service;
    
    Dictionary<Type, Action<IPlayMakerDataRequest>> _delegateDictionary = new Dictionary<Type, Action<IPlayMakerDataRequest>>();

    public void Initialize(IPlayMakerRegistrar plugin)
    {
        _service = plugin;
        
        _service.RegisterRequests((type, del) =>
        {
            _delegateDictionary[type] = del;
        });
    }

    public void Route(IPlayMakerDataRequest evt)
    {
        var type = evt.GetType();

        if (_delegateDictionary.ContainsKey(type) == true)
        {
            _delegateDictionary[type](evt);
        }
    }
}
