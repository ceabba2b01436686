// The garage scene's robot objects under the context: the robot control settings panel with its widgets, and the robot thumbnail creator.
using Mothership;
using UnityEngine;

public static partial class GarageScene
{
    public static void LoadRobotObjects(GameObject context)
    {
        var settings = new GameObject("RobotSettings");
        settings.SetActive(false);
        RobotSettingsView view = settings.AddComponent<RobotSettingsView>();
        view.settingsPanel = new GameObject("SettingsPanel");
        view.popupList = Widget<UIPopupList>(settings, "ControlType");
        view.verticalStrafingCheckbox = Widget<UIToggle>(settings, "VerticalStrafing");
        view.checkBoxButton = Widget<UIButton>(settings, "CheckBox");
        view.checkBoxText = Widget<UILabel>(settings, "CheckBoxText");
        view.checkMarkSprite = Widget<UISprite>(settings, "CheckMark");
        settings.transform.SetParent(context.transform);
        settings.SetActive(true);
        new GameObject("ThumbnailCreator", typeof(ThumbnailCreator)).transform.SetParent(context.transform);
    }

    static T Widget<T>(GameObject parent, string name) where T : Component
    {
        var widget = new GameObject(name);
        widget.transform.SetParent(parent.transform);
        return widget.AddComponent<T>();
    }
}
