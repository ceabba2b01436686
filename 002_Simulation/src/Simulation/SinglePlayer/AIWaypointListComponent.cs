/*
 * Gives the AI a team id set in the inspector and the PathNode waypoints under this object, which
 * are gathered from its children on first access and then cached.
 */
using UnityEngine;

namespace Simulation.SinglePlayer
{
    public class AIWaypointListComponent : MonoBehaviour, IAIWaypointList
    {
        [SerializeField]
        int          _ownTeamId;
        PathNode[]   _nodes;

        int IAIWaypointList.ownTeamId
        {
            get { return _ownTeamId; }
        }

        PathNode[] IAIWaypointList.nodes
        {
            get
            {
                // Only the first read searches the hierarchy, so PathNodes added later are never
                // seen; passing true includes inactive children.
                if (_nodes == null)
                {
                    _nodes = GetComponentsInChildren<PathNode>(true);
                }

                return _nodes;
            }
        }

        int yf.GetOwnTeamId()
        {
            return _ownTeamId;
        }

        PathNode[] yf.GetPathNodes()
        {
            return ((IAIWaypointList)this).nodes;
        }
    }
}
