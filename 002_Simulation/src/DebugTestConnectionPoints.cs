/*
 * Each frame while displayConnectedCubes is set, draws debug lines for the cube cell under this
 * object. It finds the cell by mapping the object's layer to a target type, converting its
 * position to a grid index and reading that cell from the injected machineMap. Magenta lines are
 * drawn for the outputs of the cube's graph node. Green lines are drawn for its connection points,
 * rotated by the cube's stored orientation.
 */
using Simulation.Hardware.Weapons;
using Svelto.IoC;
using UnityEngine;

sealed class DebugTestConnectionPoints : MonoBehaviour
{
    [Inject]
    internal CubeWorld machineMap { private get; set; }

    public bool displayConnectedCubes;

    /// <summary>
    /// Cached in Awake so Update reads the position without going through transform each frame.
    /// </summary>
    Transform T;

    void Awake()
    {
        T = transform;
    }

    void Update()
    {
        if (displayConnectedCubes)
        {
            Vector3 position = T.position;
            TargetType targetType = LayerTargetMapper.GetTargetType(T.gameObject.layer);
            Int3 cellIndex = GridConversion.ToCellIndex(position, targetType);
            CubeCell cubes = machineMap.GetCubeEntry(cellIndex);
            Quaternion orientationMatrix = CubeCellState.GetOrientation(cubes.GetBlock().Orientation);
        
            var faces = cubes.GetBlock().GetGraphNode().GetOutputs();
            for (var index = 0; index < faces.Count; index++)
            {
                var tuple = faces[index];
                // Neighbour offset in cells, scaled to world units with Player cell size, then
                // shifted by half a cell.
                Vector3 direction = GridConversion.ScaleIndexByCellSize(tuple.GetNodeData().neighbourOffset, TargetType.Player);
                direction += GridConversion.ScaleVectorByCellSize(Vector3.one * 0.5f, TargetType.Player);
                
                // The end point is added to position, so the line runs from the cube to the
                // neighbour cell. A duration of 0 shows it for one frame, and false
                // skips depth testing.
                Debug.DrawLine(position, position + direction, Color.magenta, 0f, false);
            }

            var cpoints = cubes.GetBlock().GetGraphNode().GetConnectionPoints();
            for (var index = 0; index < cpoints.Count; index++)
            {
                var cpoint = cpoints[index];
                // Rotating before scaling puts both offset and direction into world space,
                // matching the cube's orientation.
                Vector3 offset = GridConversion.ScaleVectorByCellSize(orientationMatrix * cpoint.offset, TargetType.Player);
                Vector3 direction = GridConversion.ScaleVectorByCellSize(orientationMatrix * cpoint.direction, TargetType.Player);
                
                // The first segment runs from the cell position to the connection point, and the
                // second from the point along its direction.
                Debug.DrawLine(position, position + offset, Color.green, 0f, false);
                Debug.DrawLine(position + offset, position + offset + direction, Color.green, 0f, false);
            }
        }
    }
}
