// The garage scene's social objects: the friend screen's and the chat's GUI holders under the canvas root, and the prefabs they build.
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

        var chatModule = new GameObject("ChatModule");
        chatModule.AddComponent<FriendMenuSectionTemplateMonoBehaviour>().guiElementFactoryTypeName = typeof(ChatModuleInstaller).AssemblyQualifiedName;
        var chatView = new GameObject("ChatView", typeof(ChatView));
        chatView.transform.SetParent(chatModule.transform);
        new GameObject("ChatFilter", typeof(ChatFilterView)).transform.SetParent(chatView.transform);
        var chatInput = new GameObject("ChatInput", typeof(UIInput));
        chatInput.AddComponent<ChatInputView>().input = chatInput.GetComponent<UIInput>();
        chatInput.transform.SetParent(chatView.transform);
        new GameObject("ChatHistory", typeof(ChatHistoryView)).transform.SetParent(chatView.transform);
        var channelTag = new GameObject("ChannelTag", typeof(UILabel));
        channelTag.AddComponent<ChatChannelTagView>().label = channelTag.GetComponent<UILabel>();
        channelTag.transform.SetParent(chatView.transform);
        chatModule.transform.SetParent(canvasRoot.transform);
    }
}
