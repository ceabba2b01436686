/*
 * Component with ProcessMouseInput plus add and remove calls for IEditingHandler instances.
 */
using Svelto.ES.Legacy;
using Type = System.Type;

internal interface IInputHandler2:IComponent
{
    void ProcessMouseInput();
    void AddComponent(IEditingHandler handler);
    void RemoveComponent(IEditingHandler handler);
}
