using UnityEngine;

internal sealed class CubeInstance : MonoBehaviour
{
    public GameObject editorCube;
    public GameObject simulationCube;
    public PersistentCubeData cubeData = new PersistentCubeData();

    public void Init(CubeInstance template)
    {
        editorCube = template.editorCube;
        simulationCube = template.simulationCube;
    }
}
