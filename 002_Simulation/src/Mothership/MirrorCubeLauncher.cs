/*
 * Completes a cube launch in mirror mode. It asks the machine builder to place the mirrored object
 * at the launcher's destination and, when a cube comes back, queues it for collision checks and
 * starts its launch tween.
 */
using Fabric;
using UnityEngine;

namespace Mothership
{
    class MirrorCubeLauncher : CubeLauncher
    {
        protected override void ActuallyFireCubeLauncher()
        {
            // The destination fields inherited from CubeLauncher go into the placement call, along
            // with the ghost cube's up direction, current cube, rotation and caster.
            Int3 targetPosition = _destinationCubeGridPos;
            Int3 targetAdjacentPosition = _destinationAdjacentGridPos;
            Quaternion targetRotation = _destinationCubeRotation;

            GameObject cube = machineBuilder.PlaceMirrorModeObject(targetPosition,
                                                               targetAdjacentPosition, _ghostCube.cubeUp,
                                                              _ghostCube.currentCube, _ghostCube.rotation,
                                                               _ghostCube.cubeCaster,
                                                              targetRotation);

            // A null result means nothing was placed, so no collision or tween setup follows.
            if (cube != null)
            {
                var cubeComp = cube.GetComponent<CubeCollisionCheckerComponent>();
                if (cubeComp == null)
                {
                    cubeComp = cube.AddComponent<CubeCollisionCheckerComponent>();
                }

                cubeComp.machineCollisionChecker = machineCollisionChecker;
                cubeComp.MoveToQueueCheckCollisionLayer();
                machineCollisionChecker.QueueForCheck(cube);

                AddCubeLaunchTweener(cube);
            }
        }
    }
}
