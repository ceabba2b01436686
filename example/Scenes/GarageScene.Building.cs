// The garage scene's build tool objects: the camera that looks down on the build grid, the ghost cube that the
// build cursor moves, the two cube launchers and the HUD's CPU gauge, under the context so that its root injects them.
using UnityEngine;

public static class GarageSceneBuilding
{
    public static void Load(GameObject context)
    {
        var camera = new GameObject("Main Camera", typeof(Camera));
        camera.tag = "MainCamera";
        camera.GetComponent<Camera>().orthographic = true;
        camera.transform.position = new Vector3(5f, 20f, 5f);
        camera.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
        new GameObject("GhostCube", typeof(Mothership.GhostCube)).transform.SetParent(context.transform);
        new GameObject("CubeLauncher", typeof(Mothership.StandardCubeLauncher)).transform.SetParent(context.transform);
        new GameObject("MirrorCubeLauncher", typeof(Mothership.MirrorCubeLauncher)).transform.SetParent(context.transform);
        var gauge = new GameObject("CPUPowerGauge").AddComponent<Mothership.GUI.HUDCPUPowerGauge>();
        gauge.CurrentCpuLabel = gauge.gameObject.AddComponent<UILabel>();
        gauge.CurrentCpuSlider = new GameObject("CurrentCpuSlider").AddComponent<UISprite>();
        gauge.CpuAfterPlacementSlider = new GameObject("CpuAfterPlacementSlider").AddComponent<UISprite>();
        gauge.transform.SetParent(context.transform);
    }
}
