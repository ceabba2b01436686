public enum TowerOwnership
{
	Neutral,
	Friend,
	Ally,
	Enemy
}
