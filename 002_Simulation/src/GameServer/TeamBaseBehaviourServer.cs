/*
 * Server-side team base holding a team id and a threat-zone sphere collider.
 */
using UnityEngine;

namespace GameServer
{
	public sealed class TeamBaseBehaviourServer:MonoBehaviour
	{
		public int teamId;
		public SphereCollider ThreatZoneRadius;
		
		public TeamBaseBehaviourServer()
		{
		
		}
	}
}
