/*
 * Component with Initialize plus register and unregister calls for IEditingHandler instances.
 */
using Svelto.ES.Legacy;
using Type = System.Type;

internal interface IInputHandler2:IComponent
{
    void Initialize();
    void Register(IEditingHandler handler);
    void Unregister(IEditingHandler handler);
}
