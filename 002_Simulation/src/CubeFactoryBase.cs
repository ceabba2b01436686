/*
 * Builds cube GameObjects from registered cube type data. CreateCubeInternal picks the editor or
 * simulation variant of the type's prefab through the subclass's UseEditorCube and builds it
 * through the injected factory or with a direct Instantiate. It then parents the cube under the
 * layout root at zero local offset and adds a fresh CubeInstance initialized from the prefab's
 * template. Both public overloads use the factory path; one also places, rotates and names the
 * cube.
 */
using Simulation.Hardware.Weapons;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal abstract class CubeFactoryBase : GameConfiguration
{
	protected abstract bool UseEditorCube();

	[Inject]
	internal ConfigProvider CubeTypeRegistry { get; set; }

	[Inject]
	internal IGameObjectFactory GameObjectFactory { get; set; }

	public GameObject CreateCube(CubeTypeID cubeType, Vector3 position, Quaternion rotation, TargetType targetType)
	{
		GameObject cube = CreateCubeInternal(cubeType, false);
		Transform cubeTransform = cube.transform;
		// Position and rotation are set after parenting, as world values, so they replace the
		// zeroed local position.
		cubeTransform.position = position;
		cubeTransform.rotation = rotation;
		cube.name = cubeType.ID.ToString();
		return cube;
	}

	public GameObject CreateCube(CubeTypeID cubeType)
	{
		return CreateCubeInternal(cubeType, false);
	}

	protected GameObject CreateCubeInternal(CubeTypeID cubeType, bool instantiateDirectly)
	{
		CubeTypeData typeData = CubeTypeRegistry.TryGetCubeTypeData(cubeType);
		CubeInstance template = typeData.prefab.GetComponent<CubeInstance>();
		GameObject prefab = UseEditorCube() ? template.editorCube : template.simulationCube;

		GameObject cube;
		if (!instantiateDirectly)
			cube = GameObjectFactory.Build(prefab);
		else
			cube = Object.Instantiate<GameObject>(prefab);

		cube.transform.parent = CubeLayoutRoot.GetInstance().GetRoot();
		cube.transform.localPosition = Vector3.zero;
		// The added component is initialized from the CubeInstance on typeData.prefab, not from
		// the chosen variant.
		CubeInstance instance = cube.AddComponent<CubeInstance>();
		instance.Init(template);
		return cube;
	}
}
