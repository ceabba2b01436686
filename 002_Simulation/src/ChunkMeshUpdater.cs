using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

internal sealed class ChunkMeshUpdater : MonoBehaviour
{
	public GameObject rendererGO;

	public Dictionary<int, List<ChunkMeshBuilder.CubeMeshEntry>> CubeVertices;

	public Dictionary<int, ChunkMeshBuilder.AtlasTextures> CombinedMeshesData;

	public List<Object> ResourcesToRelease;

	private readonly HashSet<int> _hiddenCubes = new HashSet<int>();

	private readonly HashSet<int> _dirtyTransforms = new HashSet<int>();

	private readonly HashSet<int> _dirtyIndices = new HashSet<int>();

	public void UpdateDestroyTexture(FasterList<Block> destroyed, FasterList<Block> destroyedAndDamaged)
	{
		HideCubes(destroyed);
		HideCubes(destroyedAndDamaged);
		ApplyTextures();
	}

	public void UpdateDamageTexture(FasterList<Block> damaged, FasterList<Block> destroyedAndDamaged)
	{
		UpdateExposedFaces(damaged);
		UpdateExposedFaces(destroyedAndDamaged);
		ApplyTextures();
	}

	private void HideCubes(FasterList<Block> blocks)
	{
		for (int i = 0; i < blocks.Count; i++)
		{
			int cubeKey = blocks[i].position.GetHashCode();
			List<ChunkMeshBuilder.CubeMeshEntry> entries;
			if (!_hiddenCubes.Add(cubeKey) || !CubeVertices.TryGetValue(cubeKey, out entries))
			{
				continue;
			}
			for (int j = 0; j < entries.Count; j++)
			{
				ChunkMeshBuilder.CubeMeshEntry entry = entries[j];
				Color32[] transformPixels = CombinedMeshesData[entry.MeshInstanceId].TransformPixels;
				transformPixels[entry.AtlasOffset / AtlasConstants.hrz()].a = 0;
				_dirtyTransforms.Add(entry.MeshInstanceId);
				if (entry.MeshBatch != null)
				{
					entry.MeshBatch.Tick();
				}
			}
		}
	}

	private void UpdateExposedFaces(FasterList<Block> blocks)
	{
		for (int i = 0; i < blocks.Count; i++)
		{
			Block block = blocks[i];
			List<ChunkMeshBuilder.CubeMeshEntry> entries;
			if (!CubeVertices.TryGetValue(block.position.GetHashCode(), out entries))
			{
				continue;
			}
			GraphNode node = block.GetGraphNode();
			FasterList<GraphNode> outputs = node.GetOutputs();
			Quaternion orientation = CubeCellState.GetOrientation(block.Orientation);
			for (int j = 0; j < outputs.Count; j++)
			{
				GraphNode output = outputs[j];
				if (!output.isMarked)
				{
					continue;
				}
				ConnectionPoint connectionPoint = node.GetConnectionPoint(output);
				int face = (int)CubeFaceHelper.GetNearestFace(orientation * connectionPoint.direction);
				for (int k = 0; k < entries.Count; k++)
				{
					ChunkMeshBuilder.CubeMeshEntry entry = entries[k];
					CombinedMeshesData[entry.MeshInstanceId].IndexPixels[entry.AtlasOffset + face].a = 0;
					_dirtyIndices.Add(entry.MeshInstanceId);
				}
			}
		}
	}

	private void ApplyTextures()
	{
		foreach (int meshInstanceId in _dirtyTransforms)
		{
			ChunkMeshBuilder.AtlasTextures textures = CombinedMeshesData[meshInstanceId];
			textures.TransformTexture.SetPixels32(textures.TransformPixels);
			textures.TransformTexture.Apply(false, false);
		}
		foreach (int meshInstanceId in _dirtyIndices)
		{
			ChunkMeshBuilder.AtlasTextures textures = CombinedMeshesData[meshInstanceId];
			textures.IndexTexture.SetPixels32(textures.IndexPixels);
			textures.IndexTexture.Apply(false, false);
		}
		_dirtyTransforms.Clear();
		_dirtyIndices.Clear();
	}

	private void OnDestroy()
	{
		if (ResourcesToRelease != null)
		{
			for (int i = 0; i < ResourcesToRelease.Count; i++)
			{
				Object.Destroy(ResourcesToRelease[i]);
			}
			ResourcesToRelease.Clear();
		}
	}
}
