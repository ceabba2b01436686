/*
 * Component and editing handler offering one parameterless Balance call.
 */
using Svelto.ES.Legacy;

internal interface ISuddenDeathHandler : IComponent, IEditingHandler
{
    void StartSuddenDeath();
}
