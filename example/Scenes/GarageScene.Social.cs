// The garage scene's social objects: the friend screen's GUI holder under the canvas root, and the prefab it builds.
using Mothership;
using UnityEngine;

public static class GarageSceneSocial
{
    public static void Load(GameObject canvasRoot)
    {
        var friendScreen = new GameObject("FriendScreen");
        friendScreen.AddComponent<FriendMenuSectionTemplateMonoBehaviour>().guiElementFactoryTypeName = typeof(FriendSectionInstaller).AssemblyQualifiedName;
        var friendMainContainer = new GameObject("FriendMainContainer");
        friendMainContainer.transform.SetParent(friendScreen.transform);
        friendScreen.AddComponent<FriendScreen>().FriendMainContainer = friendMainContainer;
        friendScreen.transform.SetParent(canvasRoot.transform);
        SceneObjects.Prefab(ObfuscatedStrings.GetString(1517036341)).AddComponent<FriendListView>();
    }
}
