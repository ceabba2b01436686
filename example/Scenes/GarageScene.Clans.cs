// The garage scene's clan objects under the social view: the clan and friend buttons, the clan screen's GUI holder (its tabs and
// section container in its main panel, closed), and the clan section prefabs its installer builds by name, each template
// field set to a blank child as the inspector sets it (a widget for the areas the lists anchor under, a button or an input
// for the button and text entry templates); the search list's row and the buttons the your-clan section knows by hidden
// names (the key GetString returns for each id) click through their views.
using System;
using System.Reflection;
using Mothership;
using Mothership.GUI.Clan;
using UnityEngine;
using static SceneObjects;

public static class GarageSceneClans
{
    public static void Load(GameObject socialView)
    {
        NamedButton(socialView, 1517038110);
        NamedButton(socialView, 1517038081);
        Add<FriendMenuSectionTemplateMonoBehaviour>(socialView, holder =>
        {
            holder.guiElementFactoryTypeName = typeof(ClanSectionsBootstrapper).AssemblyQualifiedName;
            ClanScreen screen = holder.gameObject.AddComponent<ClanScreen>();
            screen.mainPanel = Child(holder.gameObject, "MainPanel");
            screen.mainPanel.SetActive(false);
            screen.ClanMainContainer = Child(screen.mainPanel, "ClanMainContainer");
            screen.tabLabels = new[]
            {
                Button(screen.mainPanel, "Tab0", screen.OnTab1Clicked).gameObject.AddComponent<UILabel>(),
                Button(screen.mainPanel, "Tab1", screen.OnTab2Clicked).gameObject.AddComponent<UILabel>()
            };
        });
        Templates(Prefab(ObfuscatedStrings.GetString(1517033120)).AddComponent<CreateClanView>());
        GameObject yourClan = Prefab(ObfuscatedStrings.GetString(1517033103));
        Templates(yourClan.AddComponent<YourClanView>());
        yourClan.AddComponent<YourClanEditingView>();
        foreach (int nameId in new[] { 1517048002, 1517047980, 1517047908 })
            NamedButton(yourClan, nameId);
        SearchClansView search = Prefab(ObfuscatedStrings.GetString(1517033069)).AddComponent<SearchClansView>();
        Templates(search);
        ClanListItemView item = search.ClanListItemTemplate.AddComponent<ClanListItemView>();
        item.clanNameLabel = Widget<UILabel>(item.gameObject, "ClanName");
        ClickTo(item);
        Templates(Prefab(ObfuscatedStrings.GetString(1517033041)).AddComponent<ClanInvitesView>());
    }

    static void NamedButton(GameObject parent, int nameId)
    {
        Add<FriendMenuSectionTemplateMonoBehaviour>(parent, holder =>
        {
            holder.gameObject.name = ObfuscatedStrings.GetString(nameId);
            holder.guiElementFactoryTypeName = typeof(ClanButtonInjector).AssemblyQualifiedName;
            ClickTo(holder.gameObject.AddComponent<ButtonView>());
        });
    }

    static void ClickTo(MonoBehaviour view)
    {
        view.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), view, "OnClick")));
    }

    static void Templates(Component view)
    {
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (field.FieldType == typeof(GameObject))
                field.SetValue(view, field.Name.EndsWith("ContainerArea") ? Widget<UIWidget>(view.gameObject, field.Name).gameObject
                    : field.Name.EndsWith("Label") ? Widget<UILabel>(view.gameObject, field.Name).gameObject
                    : field.Name.EndsWith("ButtonTemplate") ? Widget<UIButton>(view.gameObject, field.Name).gameObject
                    : field.Name.EndsWith("TextEntryTemplate") ? Widget<UIInput>(view.gameObject, field.Name).gameObject : Child(view.gameObject, field.Name));
    }
}
