// The garage scene's clan objects: the clan screen's GUI holder under the canvas root, laid out like the friend screen,
// and the clan section prefabs its installer builds by name, each template field set to a blank child
// as the inspector sets it (a widget for the areas the lists anchor under, a button or an input for the button and text entry templates).
using System.Reflection;
using Mothership;
using UnityEngine;
using static SceneObjects;

public static class GarageSceneClans
{
    public static void Load(GameObject canvasRoot)
    {
        Add<FriendMenuSectionTemplateMonoBehaviour>(canvasRoot, holder =>
        {
            holder.guiElementFactoryTypeName = typeof(ClanSectionsBootstrapper).AssemblyQualifiedName;
            ClanScreen screen = holder.gameObject.AddComponent<ClanScreen>();
            screen.ClanMainContainer = Child(holder.gameObject, "ClanMainContainer");
            screen.mainPanel = Child(holder.gameObject, "MainPanel");
            screen.tabLabels = new[] { Widget<UILabel>(holder.gameObject, "Tab0"), Widget<UILabel>(holder.gameObject, "Tab1") };
        });
        Templates(Prefab(ObfuscatedStrings.GetString(1517033120)).AddComponent<CreateClanView>());
        GameObject yourClan = Prefab(ObfuscatedStrings.GetString(1517033103));
        Templates(yourClan.AddComponent<YourClanView>());
        yourClan.AddComponent<YourClanEditingView>();
        Templates(Prefab(ObfuscatedStrings.GetString(1517033069)).AddComponent<SearchClansView>());
        Templates(Prefab(ObfuscatedStrings.GetString(1517033041)).AddComponent<ClanInvitesView>());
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
