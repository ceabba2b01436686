// The garage scene's build tool objects: the camera that looks down on the build grid, the ghost cube that the
// build cursor moves, the two cube launchers, the battle dialogue (EnterPlanetDialogue) with its
// battle button, and each cube selector's cube list (its cell's button sends the cell its click, as NGUI does) and category
// buttons, under the context so that its root injects them.
using Mothership.Inventory;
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
        SceneObjects.Add<Mothership.EnterPlanetDialogue>(context, dialogue => dialogue.battleOnlineButton = SceneObjects.Widget<UIButton>(dialogue.gameObject, "BattleOnline")).Hide();
        foreach (CubeSelector selector in context.GetComponentsInChildren<CubeSelector>(true))
        {
            SceneObjects.Add<CubeSelectorLayout>(selector.gameObject, layout =>
            {
                layout.cubeWidget = SceneObjects.Widget<SetCurrentCubeTypeCommand>(layout.gameObject, "CubeCell");
                layout.cubeWidget.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate((EventDelegate.Callback)System.Delegate.CreateDelegate(typeof(EventDelegate.Callback), layout.cubeWidget, "OnClick")));
            });
            foreach (CubeCategory category in new[] { CubeCategory.Chassis, CubeCategory.Driving, CubeCategory.Special, CubeCategory.Hardware, CubeCategory.Cosmetic })
            {
                UICubeCategoryButton button = SceneObjects.Widget<UICubeCategoryButton>(selector.gameObject, category.ToString());
                button.cubeCategory = category;
                button.listenerParent = selector.transform;
                button.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(button.OnClick));
            }
        }
    }
}
