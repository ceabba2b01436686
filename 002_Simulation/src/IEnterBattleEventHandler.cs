internal interface IEnterBattleEventHandler : cmb
{
}
