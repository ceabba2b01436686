/*
 * Component and editing handler offering one parameterless Balance call.
 */
using Svelto.ES.Legacy;

internal interface ISuddenDeathHandler : IComponent, IEditingHandler
{
    void __nd1b23ffd53683dd2fb834d40();
}
