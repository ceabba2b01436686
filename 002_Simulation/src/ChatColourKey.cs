public enum ChatColourKey
{
	None,
	Private,
	Public,
	Battle,
	BattleTeam,
	Platoon,
	Custom,
	Clan
}
