/*
 * Network payload naming a player and whether their teleport has started.
 */
namespace Simulation {
	public struct NetworkPlayerBlinkedData {
		public bool teleportStarted;
		public int playerId;

		public NetworkPlayerBlinkedData(bool _teleportStarted, int _playerId) {
			this.teleportStarted = _teleportStarted;
			this.playerId = _playerId;
		}
		
		/// <summary>
		/// Fills an existing value in place instead of building a new one.
		/// </summary>
		public void SetValues(bool _teleportStarted, int _playerId) {
			this.teleportStarted = _teleportStarted;
			this.playerId = _playerId;
		}
	}
}
