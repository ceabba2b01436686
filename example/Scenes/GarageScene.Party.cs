// The garage scene's party objects: the party bar under the canvas root (a click forwarder per member slot, the invite
// dialog with its name entry and invite button, named as its presenter knows them, and the invitation dialog with its
// accept button), the party view on the popup menu prefab, which its menu entries bubble up to, the prefab's entry
// template and the friend menu's confirm and cancel buttons, each joined to the menu, and the preset avatar map with a
// blank texture for each avatar.
using Mothership;
using Mothership.GUI.Party;
using UnityEngine;
using static SceneObjects;

public static class GarageSceneParty
{
    public static void Load(GameObject canvasRoot, GameObject partyMenu)
    {
        PresetAvatarMap avatars = ScriptableObject.CreateInstance<PresetAvatarMap>();
        for (int i = 0; i < avatars.PresetAvatars.Length; i++)
            avatars.PresetAvatars[i] = new PresetAvatarMap.PresetAvatar { Texture = new Texture2D(1, 1) };
        Resources.Register("PresetAvatarMap", avatars);
        partyMenu.AddComponent<PartyGUIView>();
        GameObject party = Child(canvasRoot, "Party");
        party.AddComponent<PartyGUIView>();
        for (int i = 0; i < 4; i++)
        {
            int index = i;
            Add<PartyMemberClickForwarder>(party, slot =>
            {
                slot.button = slot.gameObject.AddComponent<UIWidget>();
                slot.index = index;
            });
        }
        Add<InvitePlayerToPartyGuiView>(party, view =>
        {
            view.errorLabel = Widget<UILabel>(view.gameObject, "Error");
            Widget<UIInput>(view.gameObject, ObfuscatedStrings.GetString(1517030448)).gameObject.AddComponent<GenericTextEntryComponentView>();
            Widget<UIButton>(view.gameObject, ObfuscatedStrings.GetString(1517038367)).gameObject.AddComponent<Robocraft.GUI.GenericButtonComponentView>();
        }).gameObject.SetActive(false);
        Add<PartyInvitationDialogView>(party, view =>
        {
            view.inviterName = Widget<UILabel>(view.gameObject, "InviterName");
            GarageScene.SignalButton(view.gameObject, "Accept", view.transform, ButtonType.AcceptPlatoonInvite);
        });
        Robocraft.GUI.GenericPopupMenuView menu = partyMenu.GetComponent<Robocraft.GUI.GenericPopupMenuView>();
        menu.itemTemplate = Button(partyMenu, "Item", menu.OnButtonClicked).gameObject;
        Widget<UILabel>(menu.itemTemplate, "Label");
        menu.itemTemplate.SetActive(false);
        Button(partyMenu, ObfuscatedStrings.GetString(1517033524), menu.OnButtonClicked);
        Button(partyMenu, ObfuscatedStrings.GetString(1517033492), menu.OnButtonClicked);
    }
}
