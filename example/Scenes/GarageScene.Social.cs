// The garage scene's social objects: the friend screen's GUI holder under the canvas root, and the friend list prefab it
// builds, with the list's, a header's and a row's templates (the row's labels, and its buttons joined to the row);
// the add-friend popup's holder with its fields set to children (an input for the name, a button for the invite, a label
// for the error).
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
        FriendListView list = SceneObjects.Prefab(ObfuscatedStrings.GetString(1517036341)).AddComponent<FriendListView>();
        list.friendListTemplate = SceneObjects.Child(list.gameObject, "FriendList");
        list.friendListHeaderTemplate = SceneObjects.Child(list.gameObject, "FriendListHeader");
        FriendListEntryView row = SceneObjects.Widget<FriendListEntryView>(list.gameObject, "FriendListItem");
        list.friendListItemTemplate = row.gameObject;
        row.nameLabel = SceneObjects.Widget<UILabel>(row.gameObject, "Name");
        row.statusLabel = SceneObjects.Widget<UILabel>(row.gameObject, "Status");
        foreach (string button in new[] { "btn_Invite", "btn_Accept", "btn_Cancel" })
            SceneObjects.Button(row.gameObject, button, row.OnButtonClicked);
        SceneObjects.Add<FriendMenuSectionTemplateMonoBehaviour>(canvasRoot, holder =>
        {
            holder.guiElementFactoryTypeName = typeof(AddFriendViewBuilder).AssemblyQualifiedName;
            AddFriendView view = holder.gameObject.AddComponent<AddFriendView>();
            view.inviteFriendButton = SceneObjects.Widget<UIButton>(holder.gameObject, "InviteFriendButton").gameObject;
            view.closeFriendInvitationButton = SceneObjects.Child(holder.gameObject, "CloseButton");
            view.dismissButton = SceneObjects.Child(holder.gameObject, "DismissButton");
            view.playerNameTextField = SceneObjects.Widget<UIInput>(holder.gameObject, "PlayerNameField").gameObject;
            view.errorLabel = SceneObjects.Widget<UILabel>(holder.gameObject, "ErrorLabel").gameObject;
        });
    }
}
