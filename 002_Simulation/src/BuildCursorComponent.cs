using Mothership;
using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

internal sealed class BuildCursorComponent : IComponent, ICubeCaster
{
	private const float MaxDistance = 100f;
	private const float Step = 0.02f;

	[Inject]
	internal CubeWorld cubeWorld { private get; set; }

	public Int3 targetCell { get; private set; }

	public Int3 adjacentCell { get; private set; }

	public bool canPlace
	{
		get { return !this.outSideTheGrid && this.isAdjacentSuitableCube && this.isEnoughSpace && !this.ghostIntersectsCubes && !this.ghostIntersectsGhost; }
	}

	public bool isAdjacentSuitableCube { get; private set; }

	public bool isEnoughSpace { get; private set; }

	public bool ghostIntersectsFloor { get; private set; }

	public bool outSideTheGrid { get; private set; }

	public bool axisAlligned { get; private set; }

	public Int3 displacement { get; private set; }

	public bool changingCube { get; set; }

	public bool requiresMirrorMode { get; set; }

	public bool ghostIntersectsCubes { get; private set; }

	public bool ghostIntersectsGhost { get; private set; }

	public void SetGhostIntersects(bool intersectsCubes, bool intersectsGhost, bool intersectsFloor)
	{
		this.ghostIntersectsCubes = intersectsCubes;
		this.ghostIntersectsGhost = intersectsGhost;
		this.ghostIntersectsFloor = intersectsFloor;
	}

	public bool Aim(GhostCube ghost, Vector3 screenPosition)
	{
		Camera camera = Camera.main;
		if (camera == null)
			return false;
		Ray ray = camera.ScreenPointToRay(screenPosition);
		Int3 previous = GridConversion.ToCellIndex(ray.origin, TargetType.Player);
		for (float distance = Step; distance < MaxDistance; distance += Step)
		{
			Int3 cell = GridConversion.ToCellIndex(ray.origin + ray.direction * distance, TargetType.Player);
			if (cell == previous)
				continue;
			if (cell.y < 0 || this.cubeWorld.HasCube(cell))
			{
				this.Target(ghost, previous, cell);
				return true;
			}
			previous = cell;
		}
		return false;
	}

	private void Target(GhostCube ghost, Int3 target, Int3 adjacent)
	{
		this.targetCell = target;
		this.adjacentCell = adjacent;
		Int3 normal = target - adjacent;
		this.axisAlligned = Mathf.Abs(normal.x) + Mathf.Abs(normal.y) + Mathf.Abs(normal.z) == 1;
		this.outSideTheGrid = !this.cubeWorld.IsInBounds(target);
		this.isEnoughSpace = !this.cubeWorld.HasCube(target);
		this.isAdjacentSuitableCube = this.axisAlligned && (this.cubeWorld.HasCube(adjacent) || (adjacent.y < 0 && this.cubeWorld.GetActiveCount() == 0));
		this.SetGhostIntersects(false, false, target.y < 0);
		ghost.cubeCaster = this;
		ghost.cubeUp = normal.ToVector3();
		if (!this.outSideTheGrid)
		{
			ghost.finalGridPos = (Byte3)target;
			ghost.transform.position = GridConversion.IndexToWorldPosition(target, TargetType.Player);
		}
	}
}
