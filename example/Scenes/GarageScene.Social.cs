// The garage scene's social objects: the friend screen's GUI holder under the canvas root, and the prefab it builds;
// the add-friend popup's holder with its fields set to blank children (a label for the error).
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
        SceneObjects.Add<FriendMenuSectionTemplateMonoBehaviour>(canvasRoot, holder =>
        {
            holder.guiElementFactoryTypeName = typeof(AddFriendViewBuilder).AssemblyQualifiedName;
            AddFriendView view = holder.gameObject.AddComponent<AddFriendView>();
            view.inviteFriendButton = SceneObjects.Child(holder.gameObject, "InviteFriendButton");
            view.closeFriendInvitationButton = SceneObjects.Child(holder.gameObject, "CloseButton");
            view.dismissButton = SceneObjects.Child(holder.gameObject, "DismissButton");
            view.playerNameTextField = SceneObjects.Child(holder.gameObject, "PlayerNameField");
            view.errorLabel = SceneObjects.Widget<UILabel>(holder.gameObject, "ErrorLabel").gameObject;
        });
    }
}
