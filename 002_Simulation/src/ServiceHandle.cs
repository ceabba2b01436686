using System;

internal sealed class ServiceHandle
{
    public readonly Type type;
    public readonly object service;

    public ServiceHandle(Type type, object service)
    {
        this.type = type;
        this.service = service;
    }
}
