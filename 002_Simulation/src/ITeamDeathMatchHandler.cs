using Svelto.ES.Legacy;

internal interface ITeamDeathMatchHandler : IComponent, IEditingHandler
{
    void StartTeamDeathMatch();
}
