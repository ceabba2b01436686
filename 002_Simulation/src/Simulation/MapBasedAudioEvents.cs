/*
 * Exposes an inspector-set audio event name, GameStart, for a map.
 */
namespace Simulation {
	using UnityEngine;

	class MapBasedAudioEvents : MonoBehaviour {

		[SerializeField]
		string gameStart;

		public string GameStart {
			get {
				return this.gameStart;
			}
		}

		void Start() {
		}
	}
}
