using UnityEngine;

namespace Mothership
{
    class StandardCubeLauncher : CubeLauncher
    {
        protected override void ActuallyFireCubeLauncher()
        {
            GameObject cube = machineBuilder.SpawnPlayerCubeAt(_destinationCubeGridPos, _destinationAdjacentGridPos, _ghostCube.cubeUp,
                                                               _ghostCube.currentCube, 0, _ghostCube.cubeCaster, _destinationCubeRotation);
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
