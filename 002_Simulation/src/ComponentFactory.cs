/// <summary>
/// Creates objects by reflection through Activator.CreateInstance, using either the parameterless
/// constructor or the one that matches the given arguments. Any result that implements the legacy
/// entity-system IComponent is registered with the context held by the injected weak reference, and
/// other results are returned without registration. The context property must be injected before
/// either overload runs.
/// </summary>
sealed class ComponentFactory
{
    Svelto.DataStructures.WeakReference<Svelto.ES.Legacy.IEntitySystemContext> _context;

    public ComponentFactory(){}

    [Svelto.IoC.Inject]
    public Svelto.DataStructures.WeakReference<Svelto.ES.Legacy.IEntitySystemContext> ContextReference
    {
        private get { return _context; }
        set { this._context = value; }
    }

    public object CreateComponent(System.Type componentType, object [] paramsList)
    {
        var component = System.Activator.CreateInstance(componentType, paramsList);

        var svtComponent = component as Svelto.ES.Legacy.IComponent;
        if (svtComponent != null)
            ContextReference.Target.AddComponent(svtComponent);

        return component;
    }

    public object CreateComponent(System.Type componentType)
    {
        var component = System.Activator.CreateInstance(componentType);

        var svtComponent = component as Svelto.ES.Legacy.IComponent;
        if (svtComponent != null)
            ContextReference.Target.AddComponent(svtComponent);

        return component;
    }
}
