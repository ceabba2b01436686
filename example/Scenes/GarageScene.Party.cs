// The garage scene's party objects: the party bar under the canvas root (a click forwarder per member slot, the invite
// and invitation dialogs), the party view on the party menu prefab, which its menu entries bubble up to, and the
// preset avatar map with a blank texture for each avatar.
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
        Add<InvitePlayerToPartyGuiView>(party, view => view.errorLabel = Widget<UILabel>(view.gameObject, "Error")).gameObject.SetActive(false);
        Add<PartyInvitationDialogView>(party, view => view.inviterName = Widget<UILabel>(view.gameObject, "InviterName"));
    }
}
