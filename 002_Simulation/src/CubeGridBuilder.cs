/*
 * Turns a list of saved cube cells into a live machine. CollectBlocks makes a Block and graph node
 * for each configured cell, InstantiateBlocks creates or reuses each cube's GameObject and picks
 * the block nearest the cells' average offset as root, BuildGraph walks outward from that root
 * over matching connection points, BuildConnections hands the found links to a
 * ConnectionGraphBuilder, and ComputeBounds discards unreached blocks while growing the bounds.
 * BuildGrid must run these steps in that order, because each one reads the dictionaries, root or
 * flags that the previous one left in the instance fields.
 */
using System;
using Simulation;
using System.Collections.Generic;
using Simulation.Hardware;
using Simulation.Hardware.Physics;
using Simulation.Hardware.Weapons;
using UnityEngine;
using Utility;
using Svelto.DataStructures;
using Svelto.ServiceLayer;
using Svelto.Utilities;

internal sealed class CubeGridBuilder
{
	public CubeGridBuilder(GameConfiguration gameConfiguration, IServiceRequestFactory serviceFactory, ConfigProvider configProvider, Dictionary<CubeTypeID, GameObject> reusedObjects, BoxColliderPool colliderPool, ICubeService cubeService)
	{
		this.gameConfiguration = gameConfiguration;
		this.serviceFactory = serviceFactory;
		this.configProvider = configProvider;
		this.reusedObjects = reusedObjects;
		this.colliderPool = colliderPool;
		this.cubeService = cubeService;
	}

	/// <summary>
	/// Fills the caller's blocks list with each block reached from the root, root first, and writes
	/// the machine's world-space bounds into placement. Only a Player target activates the world
	/// grid.
	/// </summary>
	public BotControllers BuildGrid(KeyedItemList cells, CubeWorld world, TargetPlacement placement, FasterList<Block> blocks, TargetType targetType)
	{
		this.CollectBlocks(cells);
		world.SetGridActive(targetType == TargetType.Player);
		this.InstantiateBlocks(cells, world, targetType);
		BotControllers structure = this.BuildGraph(world, blocks);
		this.BuildConnections(structure);
		Bounds bounds = this.ComputeBounds(world, structure, targetType);
		placement.BoundsSize = bounds.size;
		placement.BoundsCenter = bounds.center;
		return structure;
	}

	/// <summary>
	/// Looks a block up by the hash of its grid position, as stored by CollectBlocks. An unknown
	/// hash gives null instead of throwing.
	/// </summary>
	public Block GetCube(int hash)
	{
		if (this.blocksByHash.ContainsKey(hash))
		{
			return this.blocksByHash[hash];
		}
		return null;
	}

	private Bounds ComputeBounds(CubeWorld world, BotControllers structure, TargetType targetType)
	{
		// The bounds start from the root's first collider, so the root needs at least one
		// collider; FillCells only grows them from there.
		Bounds bounds = this.rootBlock.loi[0].uoi;
		Dictionary<int, Block>.Enumerator enumerator = this.blocksByHash.GetEnumerator();
		while (enumerator.MoveNext())
		{
			Block block = enumerator.Current.Value;
			CubeCell cell = world.GetCubeEntry(block.position);
			// log is set only by BuildGraph, so false means the walk never reached this block and
			// it is removed from the world.
			if (!block.log)
			{
				// A reused GameObject is shared by every block of its type, so it has to survive
				// even when one of those blocks is dropped.
				if (!block.GetPersistentCubeData().isGoReused)
				{
					UnityEngine.Object.DestroyImmediate(cell.GetGameObject());
				}
				world.AddCube(block.position, null, null);
				world.RemovePendingCube(block);
			}
			else
			{
				this.FillCells(cell, world, ref bounds, targetType);
			}
		}
		return bounds;
	}

	private void BuildConnections(BotControllers structure)
	{
		this.graphBuilder = new ConnectionGraphBuilder(this.colliderPool);
		// When no links were found, for example a lone root or neighbours whose shield count is
		// zero, the root is joined to itself so Build still receives its colliders.
		if (this.connections.Count == 0)
		{
			int hashCode = this.rootBlock.GetHashCode();
			ColliderInfo[] colliders = this.rootBlock.loi;
			this.graphBuilder.AddConnection(hashCode, colliders, hashCode, colliders);
		}
		for (int i = this.connections.Count - 1; i >= 0; i--)
		{
			// Each entry packs two position hashes: the low 32 bits hold the block the walk came
			// from and the high 32 bits hold the neighbour. For example, hashes 5 and 9 pack to
			// 0x0000000900000005 and split back into 5 and 9 here.
			ulong num = this.connections[i];
			int num2 = (int)(num & 0xFFFFFFFFUL);
			int num3 = (int)(num >> 32);
			ColliderInfo[] colliders2 = this.blocksByHash[num2].loi;
			ColliderInfo[] colliders3 = this.blocksByHash[num3].loi;
			this.graphBuilder.AddConnection(num2, colliders2, num3, colliders3);
		}
		structure.abvf = this.graphBuilder.Build();
		// The wheel colliders that SetupColliders gathered during this build are handed to the
		// proximity trigger.
		structure.abvg = new ProximityTrigger(this.serviceFactory, this.cubeService, this.wheelColliders);
	}

	private void CollectBlocks(KeyedItemList cells)
	{
		// Results of a previous build are cleared first, so one builder can be reused.
		this.blocksByHash.Clear();
		this.cellsByPosition.Clear();
		this.centre = Vector3.zero;
		for (int i = 0; i < cells.AsReadOnly().Count; i++)
		{
			CubeCellState cell = cells.AsReadOnly()[i];
			// Every cell counts toward the centre, even one whose type is not configured and gets
			// no Block. The sum is divided by the full cell count below.
			this.centre += cell.Offset.ToVector3();
			this.cellsByPosition[cell.Offset] = cell;
			uint sequence = cell.Sequence;
			if (this.configProvider.TryGetCubeTypeData((CubeTypeID)sequence) != null)
			{
				GraphNode node = new GraphNode();
				Block block = new Block(node, this.configProvider.TryGetCubeTypeData((CubeTypeID)sequence).cubeData, cell.Offset, (int)cell.Face);
				block.health = this.configProvider.GetHealth(sequence);
				block.maxHealth = this.configProvider.GetHealth(sequence);
				block.RotationIndex = cell.RotationIndex;
				node.SetNodeData(block);
				node.isMarked = cell.IsActive;
				// Blocks are keyed by the hash of their grid offset, so two cells at the same
				// offset would make Add throw.
				int hashCode = block.position.GetHashCode();
				this.blocksByHash.Add(hashCode, block);
				// Each connection point's offset is rotated by the cell's face orientation and
				// registered as another position of this cell. This lets TryGetConnectedCell find
				// a multi-cell cube from any of its points. A later cell overwrites an earlier one
				// at the same position.
				List<ConnectionPoint> connectionPoints = node.GetConnectionPoints();
				for (int j = 0; j < connectionPoints.Count; j++)
				{
					ConnectionPoint connectionPoint = connectionPoints[j];
					if (connectionPoint != null)
					{
						Vector3 a = CubeCellState.GetOrientation(cell.Face) * connectionPoint.offset;
						Byte3 key = cell.Offset + new Byte3(a);
						this.cellsByPosition[key] = cell;
					}
				}
			}
		}
		this.centre = this.centre / (float)cells.GetCount();
	}

	private void InstantiateBlocks(KeyedItemList cells, CubeWorld world, TargetType targetType)
	{
		if (targetType != TargetType.Player)
		{
			// For non-player targets the reference point drops to y = 0, so blocks nearer the grid
			// floor are favoured as root.
			this.centre.y = 0f;
		}
		this.wheelColliders.Clear();
		FasterReadOnlyList<CubeCellState> fasterReadOnlyList = cells.AsReadOnly();
		// Starting at float.MaxValue makes the first configured block root at once, and the strict
		// < keeps the earliest block on ties. Example: cells at x = 0, 2 and 4 give centre x = 2,
		// and the block at x = 2 is chosen.
		float num = 3.40282347E+38f;
		for (int i = 0; i < fasterReadOnlyList.Count; i++)
		{
			CubeCellState cell = fasterReadOnlyList[i];
			GameObject x = null;
			int key = cell.Offset.GetHashCode();
			uint sequence = cell.Sequence;
			if (this.configProvider.TryGetCubeTypeData((CubeTypeID)sequence) != null)
			{
				Block block = this.blocksByHash[key];
				GameObject original = null;
				bool isGoReused = this.configProvider.TryGetCubeTypeData((CubeTypeID)sequence).cubeData.isGoReused;
				// A new GameObject is made unless the type is reused and already has a stored
				// instance. The first instance of a reused type is stored with its rotation reset
				// to identity.
				if (!isGoReused || !this.reusedObjects.TryGetValue((CubeTypeID)sequence, out original))
				{
					x = this.gameConfiguration.CreateCube((CubeTypeID)sequence, GridConversion.ByteToWorldPosition(cell.Offset, targetType), CubeCellState.GetOrientation(cell.Face), targetType);
					if (isGoReused)
					{
						this.reusedObjects.Add((CubeTypeID)sequence, x);
						x.transform.localRotation = Quaternion.identity;
					}
					else
					{
						// Only non-reused objects get a CubeGridLocation, because a reused object
						// stands in for many positions.
						this.AddGridLocation(block, x);
					}
				}
				else
				{
					x = original;
				}
				block.lou(x.GetComponent<CubeInstance>());
				this.SetupColliders(block, x, targetType);
				if (block.GetPersistentCubeData().itemDescriptor != null)
				{
					this.AssignDescriptor(x, block);
				}
				// The block is registered at its own cell only. Cells covered by its other
				// colliders are added later by FillCells, and only if the walk reached it.
				world.AddCube(cell.Offset, block, x);
				world.AddPendingCube(block);
				float sqrMagnitude = (block.position.ToVector3() - this.centre).sqrMagnitude;
				if (sqrMagnitude < num)
				{
					this.rootBlock = block;
					num = sqrMagnitude;
				}
			}
		}
	}

	/// <summary>
	/// Passes the block's descriptor to the behaviour that matches its runtime type. The first
	/// matching type wins, and a descriptor of none of these types is left unassigned.
	/// </summary>
	private void AssignDescriptor(GameObject gameObject, Block block)
	{
		PersistentCubeData persistentCubeData = block.GetPersistentCubeData();
		ItemDescriptor apip = persistentCubeData.itemDescriptor;
		if (apip is BoosterDescriptor)
		{
			BaseBoosterMonobehaviour component = gameObject.GetComponent<BaseBoosterMonobehaviour>();
			component.SetBoosterDescriptor(persistentCubeData.itemDescriptor);
		}
		else if (apip is BaseModule)
		{
			BaseModuleMonoBehaviour component2 = gameObject.GetComponent<BaseModuleMonoBehaviour>();
			component2.SetModuleDescriptor(persistentCubeData.itemDescriptor);
		}
		else if (apip is GenericItemDescriptor)
		{
			BaseWeaponMonoBehaviour component3 = gameObject.GetComponent<BaseWeaponMonoBehaviour>();
			component3.SetModuleDescriptor(persistentCubeData.itemDescriptor);
		}
	}

	private void SetupColliders(Block block, GameObject gameObject, TargetType targetType)
	{
		Collider[] componentsInChildren = gameObject.GetComponentsInChildren<Collider>(true);
		block.loi = new ColliderInfo[componentsInChildren.Length];
		bool isGoReused = block.GetPersistentCubeData().isGoReused;
		// A reused object is shared, so it is moved and rotated to this block's cell before its
		// collider bounds are read. Its rotation is reset to identity at the end.
		if (isGoReused)
		{
			gameObject.transform.position = GridConversion.ByteToWorldPosition(block.position, targetType);
			gameObject.transform.localRotation = CubeCellState.GetOrientation(block.Orientation);
		}
		Vector3 b = Vector3.zero;
		for (int i = 0; i < componentsInChildren.Length; i++)
		{
			ColliderInfo colliderInfo = new ColliderInfo();
			Collider collider = componentsInChildren[i];
			// The three flags come from tag checks, and uof is also set for any WheelCollider.
			colliderInfo.uoe = collider.CompareTag(ObfuscatedStrings.GetString(1517138769));
			colliderInfo.uof = (collider is WheelCollider || collider.CompareTag(ObfuscatedStrings.GetString(1517138725)));
			colliderInfo.uog = collider.CompareTag(ObfuscatedStrings.GetString(1517138680));
			colliderInfo.uod = collider.isTrigger;
			// uoi stores world-space bounds at the object's current pose, and ComputeBounds and
			// FillCells read them later.
			colliderInfo.uoi = collider.bounds;
			colliderInfo.uoh = this.CreateBounds(collider);
			block.loi[i] = colliderInfo;
			if (colliderInfo.uof)
			{
				this.wheelColliders.Add(collider);
			}
			// Solid colliders on a non-reused object are removed after their bounds are captured.
			// If the collider's hierarchy holds only two components (its Transform and the
			// collider), the whole GameObject goes; otherwise only the collider goes.
			if (!colliderInfo.uod && !colliderInfo.uof && !colliderInfo.uog && !isGoReused)
			{
				if (collider.gameObject.GetComponentsInChildren<Component>(true).Length == 2)
				{
					UnityEngine.Object.Destroy(collider.gameObject);
				}
				else
				{
					UnityEngine.Object.Destroy(collider);
				}
			}
			else if (isGoReused)
			{
				collider.gameObject.layer = LayerMasks.MarkerLayerIndex;
			}
			// When loa is false, lob becomes each collider's centre offset weighted by its size
			// magnitude, divided by the collider count rather than by the weight sum. Example:
			// offsets (1,0,0) and (0,0,0) with magnitudes 2 and 4 give (2,0,0) / 2 = (1,0,0).
			if (!block.loa)
			{
				b += colliderInfo.uoh.GetCenterOffset() * colliderInfo.uoh.GetSize().magnitude;
			}
		}
		if (!block.loa)
		{
			// A block with no colliders keeps b at zero instead of dividing by zero.
			if (componentsInChildren.Length > 0)
			{
				b /= (float)componentsInChildren.Length;
			}
			block.lob = b;
		}
		if (isGoReused)
		{
			gameObject.transform.localRotation = Quaternion.identity;
		}
	}

	private void AddGridLocation(Block block, GameObject gameObject)
	{
		CubeGridLocation cubeGridLocation = gameObject.AddComponent<CubeGridLocation>();
		cubeGridLocation.gridLocation = block.position;
	}

	private BotControllers BuildGraph(CubeWorld world, FasterList<Block> blocks)
	{
		// This is a breadth-first walk from the root. Each reached block is marked log and
		// appended to blocks once, and every link is recorded both on the graph nodes and in
		// connections.
		this.connections.Clear();
		this.visitedNodes.Clear();
		this.pendingNodes.Clear();
		BotControllers structure = new BotControllers();
		int num = 0;
		int hashCode = this.rootBlock.position.GetHashCode();
		this.rootBlock.log = true;
		// The root's shield count is set from its type even if it is zero, whereas neighbours
		// below are linked only when their count is above zero.
		int num2 = this.configProvider.GetShields(this.rootBlock.GetPersistentCubeData().cubeType.ID);
		this.rootBlock.lnp = num2;
		this.rootBlock.lnq = num2;
		structure.abve = this.GetNode(hashCode);
		this.visitedNodes.Add(hashCode, structure.abve);
		this.pendingNodes.Enqueue(structure.abve);
		blocks.Add(structure.abve.GetNodeData());
		while (this.pendingNodes.Count > 0)
		{
			GraphNode node = this.pendingNodes.Dequeue();
			if (node == null || node.GetNodeData() == null)
			{
				ErrorReporter.Report(ObfuscatedStrings.GetString(1517138640), string.Empty, string.Empty, null);
			}
			int hashCode2 = node.GetNodeData().position.GetHashCode();
			List<ConnectionPoint> list = node.GetConnectionPoints();
			for (int i = 0; i < list.Count; i++)
			{
				ConnectionPoint connPoint = list[i];
				CubeCellState cell;
				bool flag = this.TryGetConnectedCell(node, connPoint, out cell);
				if (flag && this.configProvider.ContainsCubeTypeId((CubeTypeID)cell.Sequence))
				{
					int key = cell.Offset.GetHashCode();
					num = this.configProvider.GetShields(cell.Sequence);
					// A neighbour whose type has no shields is never visited or linked, so it
					// stays unreached and ComputeBounds removes it.
					if (num > 0)
					{
						GraphNode node2 = null;
						// The visited check enqueues each block only once. A block reached again
						// is still linked again, and its shield values are rewritten.
						if (!this.visitedNodes.ContainsKey(key))
						{
							node2 = this.GetNode(key);
							this.pendingNodes.Enqueue(node2);
							node2.SetParent(node);
							this.visitedNodes.Add(key, node2);
							node2.GetNodeData().log = true;
							blocks.Add(node2.GetNodeData());
						}
						else
						{
							node2 = this.visitedNodes[key];
						}
						node2.GetNodeData().lnp = num;
						node2.GetNodeData().lnq = num;
						BotControllers.ConnectNodes(node, node2, connPoint);
						// Packs the current block's hash into the low 32 bits and the neighbour's
						// hash into the high 32 bits for BuildConnections.
						ulong item = (ulong)hashCode2 | (ulong)key << 32;
						this.connections.Add(item);
					}
				}
			}
		}
		return structure;
	}

	private void FillCells(CubeCell cell, CubeWorld world, ref Bounds bounds, TargetType targetType)
	{
		Block block = cell.GetBlock();
		ColliderInfo[] colliders = block.loi;
		foreach (ColliderInfo colliderInfo in colliders)
		{
			// Every collider grows the bounds, but only colliders with uog false claim grid cells.
			bounds.Encapsulate(colliderInfo.uoi);
			if (!colliderInfo.uog)
			{
				Int3 min;
				Int3 max;
				// Walks every grid cell that the collider's bounds overlap. Cells outside the
				// world, the block's own cell and cells already owned are left alone, so the first
				// block to claim a cell keeps it.
				GridConversion.GetBoundsCellRange(colliderInfo.uoi, targetType, out min, out max);
				for (int i = min.x; i <= max.x; i++)
				{
					for (int j = min.y; j <= max.y; j++)
					{
						for (int k = min.z; k <= max.z; k++)
						{
							Byte3 item = new Byte3((byte)i, (byte)j, (byte)k);
							if (world.IsInBounds(new Int3(i, j, k)))
							{
								if (item != cell.GetBlock().position)
								{
									CubeCell existing = world.GetCubeEntry(item);
									if (existing == null)
									{
										world.AddCubeSilently(item, cell.GetBlock(), cell.GetGameObject());
										cell.GetBlock().OccupiedCells.Add(item);
									}
								}
							}
						}
					}
				}
			}
		}
	}

	private GraphNode GetNode(int hash)
	{
		return this.blocksByHash[hash].GetGraphNode();
	}

	private bool TryGetConnectedCell(GraphNode node, ConnectionPoint connectionPoint, out CubeCellState connected)
	{
		connected = null;
		Block block = node.GetNodeData();
		// The point is checked first in the block's local frame, then rotated by the block's
		// orientation to find the world cell just beyond it.
		if (block.HasConnectionPoint(Quaternion.identity, connectionPoint.direction, connectionPoint.offset))
		{
			Vector3 vector = CubeCellState.GetOrientation(block.Orientation) * connectionPoint.direction;
			Vector3 vector2 = CubeCellState.GetOrientation(block.Orientation) * connectionPoint.offset;
			// Example: a block at (3,3,3) with identity orientation, direction (1,0,0) and a zero
			// offset probes (4,3,3).
			Vector3 v = block.position.ToVector3() + vector + vector2;
			Byte3 key = new Byte3(v);
			CubeCellState cell;
			if (this.cellsByPosition.TryGetValue(key, out cell))
			{
				Quaternion rhs = CubeCellState.GetOrientation(cell.Face);
				// The probe point is moved into the neighbour's local frame. The link holds only
				// if the neighbour has a point there facing the opposite direction.
				Vector3 point = Quaternion.Inverse(rhs) * (v - cell.Offset.ToVector3());
				PersistentCubeData persistentCubeData = this.configProvider.TryGetCubeTypeData((CubeTypeID)cell.Sequence).cubeData;
				if (CubeExtensions.HasConnectionPointFacing(persistentCubeData, rhs, -vector, point))
				{
					connected = cell;
					return true;
				}
			}
		}
		return false;
	}

	private BoundsBase CreateBounds(Collider collider)
	{
		if (collider is SphereCollider)
		{
			return new SphereShape(collider);
		}
		if (collider is CapsuleCollider)
		{
			return new ColliderBounds(collider);
		}
		if (collider is BoxCollider)
		{
			return new BoxShape(collider);
		}
		if (collider is WheelCollider)
		{
			return new ColliderBounds3(collider);
		}
		// Colliders of any other type, such as MeshCollider, fall back to ColliderBounds2.
		return new ColliderBounds2(collider);
	}

	/// <summary>
	/// Wheel colliders found during the current build. The list is cleared in InstantiateBlocks and
	/// handed to ProximityTrigger.
	/// </summary>
	private FasterList<Collider> wheelColliders = new FasterList<Collider>(25);

	/// <summary>
	/// Maps a grid position to its cell, covering each cell's own offset and its connection-point
	/// positions.
	/// </summary>
	private Dictionary<Byte3, CubeCellState> cellsByPosition = new Dictionary<Byte3, CubeCellState>();

	private Dictionary<int, Block> blocksByHash = new Dictionary<int, Block>();

	private Queue<GraphNode> pendingNodes = new Queue<GraphNode>();

	/// <summary>
	/// Maps a position hash to its graph node for blocks that BuildGraph has already reached.
	/// </summary>
	private Dictionary<int, GraphNode> visitedNodes = new Dictionary<int, GraphNode>();

	/// <summary>
	/// Packed pairs of position hashes, one for each link that BuildGraph finds.
	/// </summary>
	private FasterList<ulong> connections = new FasterList<ulong>();

	private GameConfiguration gameConfiguration;

	private ConfigProvider configProvider;

	private ConnectionGraphBuilder graphBuilder;

	/// <summary>
	/// The block closest to the cells' centre, chosen in InstantiateBlocks and used as the start of
	/// the walk.
	/// </summary>
	private Block rootBlock;

	private IServiceRequestFactory serviceFactory;

	/// <summary>
	/// Shared instances for reused cube types, owned by the caller and kept across builds.
	/// </summary>
	private Dictionary<CubeTypeID, GameObject> reusedObjects;

	private BoxColliderPool colliderPool;

	private ICubeService cubeService;

	private Vector3 centre = Vector3.zero;
}
