/*
 * An empty marker component with no data or behaviour.
 */
using UnityEngine;

namespace Mothership
{
    internal sealed class GridSizeData : MonoBehaviour
    {
        public GridSizeData()
        {
        }
    }
}
