internal enum ChatScreenMode
{
	Garage,
	BuildMode,
	BattleQueue,
	InBattle,
	EndBattle
}
