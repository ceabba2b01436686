using Svelto.ES.Legacy;

internal interface ITeamDeathMatchHandler : IComponent, IEditingHandler
{
    void __ne4a902a95645c6fb8da81f18();
}
