/*
 * Popup menu for one party member slot. A PartyPopupMenuEntry payload records the member name and
 * rebuilds the menu with only the flagged items. Clicks come back as generic messages whose
 * originator key picks which PartyMenuEntry is bubbled up towards the PartyGUIView. Showing pushes
 * a no-keyboard shortcut mode and hiding pops it, so the two must stay paired.
 */
using System.Collections.Generic;
using Robocraft.GUI;
using Simulation;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class PartyPopupMenu : PopupMenuBase
{
    string memberName;

    BubbleSignal<PartyGUIView> bubbleSignal;

    PartyMenuEntry leavePartyEntry;

    PartyMenuEntry changeAvatarEntry;

    ShortCutService shortCutService;

    [Inject]
    internal ShortCutService ShortcutManager
    {
        private get { return shortCutService; }

        set { shortCutService = value; }
    }

    /// <summary>
    /// Items are added in this fixed order whatever the flags are. Each item's second argument is
    /// the originator key that OnGenericMessage maps back to an action.
    /// </summary>
    void BuildMenu(UIWidget widget, PartyPopupMenuItems items)
    {
        // Anchors the menu at the x of the widget's third world corner and at the widget's
        // vertical centre.
        var position = new Vector3(widget.worldCorners[2].x, widget.worldCenter.y, 0);
        SetMenuPosition(position);
        ClearMenuItems();

        if (HasItem(PartyPopupMenuItems.CancelPendingInvitation, items))
        {
            AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042655)), ObfuscatedStrings.GetString(1517042626));
        }

        if (HasItem(PartyPopupMenuItems.RemoveFromParty, items))
        {
            AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042596)), ObfuscatedStrings.GetString(1517042575));
        }

        if (HasItem(PartyPopupMenuItems.ChangeAvatar, items))
        {
            AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042555)), ObfuscatedStrings.GetString(1517042529));
        }

        if (HasItem(PartyPopupMenuItems.LeaveParty, items))
        {
            AddMenuItem(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517042508)), ObfuscatedStrings.GetString(1517042490));
        }

        ShowPopupMenu();
    }

    internal override void OnViewCreated(Robocraft.GUI.GenericPopupMenuView view)
    {
        bubbleSignal = new BubbleSignal<PartyGUIView>(view.transform);
        base.OnViewCreated(view);
        // The menu starts hidden. Hide pops a shortcut mode only while the view is active, so this
        // call does not unbalance the stack.
        Hide();

        // These two entries carry no member name, so they are built once and reused for every
        // click.
        leavePartyEntry = new PartyMenuEntry(string.Empty, PartyPopupMenuItems.LeaveParty);
        changeAvatarEntry = new PartyMenuEntry(string.Empty, PartyPopupMenuItems.ChangeAvatar);
    }

    /// <summary>
    /// Static map from originator key to case index. It is built on the first message and shared by
    /// all instances; unknown keys do nothing.
    /// </summary>
    static Dictionary<string, int> messageSwitch;

    internal override void OnGenericMessage(Robocraft.GUI.GenericComponentMessage message)
    {
        string originator = message.Originator;

        if (originator != null)
        {
            if (messageSwitch == null)
            {
                messageSwitch = new Dictionary<string, int>(4)
                      {
                          { ObfuscatedStrings.GetString(1517042575), 0 }, { ObfuscatedStrings.GetString(1517042626), 1 }, { ObfuscatedStrings.GetString(1517042490), 2 },
                          { ObfuscatedStrings.GetString(1517042529), 3 }
                      };
            }

            int index;

            if (messageSwitch.TryGetValue(originator, out index))
            {
                switch (index)
                {
                    // Remove and cancel act on the member named by the last payload, so they build
                    // fresh entries from memberName.
                    case 0:

                        Hide();
                        bubbleSignal.TargetedDispatch<PartyMenuEntry>(new PartyMenuEntry(memberName, PartyPopupMenuItems.RemoveFromParty));

                        break;

                    case 1:

                        Hide();
                        bubbleSignal.TargetedDispatch<PartyMenuEntry>(new PartyMenuEntry(memberName, PartyPopupMenuItems.CancelPendingInvitation));

                        break;

                    case 2:

                        Hide();
                        bubbleSignal.TargetedDispatch<PartyMenuEntry>(leavePartyEntry);

                        break;

                    case 3:

                        Hide();
                        bubbleSignal.TargetedDispatch<PartyMenuEntry>(changeAvatarEntry);

                        break;
                }
            }
        }
    }

    /// <summary>
    /// Flag test that is true only when every bit of item is set in items. For example, items =
    /// RemoveFromParty | LeaveParty passes for either of those two values.
    /// </summary>
    bool HasItem(PartyPopupMenuItems item, PartyPopupMenuItems items)
    {
        return (items & item) == item;
    }

    internal override void OnPayloadReceived(object payload)
    {
        base.OnPayloadReceived(payload);

        // Exact type match, so subclasses of PartyPopupMenuEntry are ignored.
        if (payload.GetType() == typeof(PartyPopupMenuEntry))
        {
            var entry = ((PartyPopupMenuEntry) payload);

            this.memberName = entry.Label;

            BuildMenu(entry.Widget, entry.Items);
        }
    }

    protected override void ShowPopupMenu()
    {
        this.ShortcutManager.PushShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        base.ShowPopupMenu();
    }

    public override void Hide()
    {
        // Pops only while the view is visible, matching the push in ShowPopupMenu. Hiding an
        // already hidden menu leaves the shortcut stack unchanged.
        if (this.View.gameObject.activeSelf)
        {
            this.ShortcutManager.PopShortCutMode();
        }

        base.Hide();
    }

    internal override void OnBackPressed()
    {
        // Hides only when the looked-up button has just gone down.
        if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517081059)))
        {
            this.Hide();
        }
    }
}
