/*
 * Internal byte codes for lobby events. They are numbered implicitly from DuplicateLogin at 0 to
 * BrawlVersionOutdated at 8.
 */
using LobbyServiceLayer;

namespace LobbyServiceLayer.Photon
{
	internal enum LobbyEventCode : byte
	{
		DuplicateLogin,
		ErrorJoiningQueue,
		StartConnectionTest,
		BattleFound,
		BattleCancelled,
		EnterBattle,
		ErrorJoiningBattle,
		ErrorInQueue,
		BrawlVersionOutdated
	}
}
