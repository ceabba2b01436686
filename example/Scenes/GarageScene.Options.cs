// The garage scene's settings screen: its sound panel, whose three volume sliders call the panel when they move; the
// party alert bar.
using Mothership;
using UnityEngine;
using static SceneObjects;

public static class GarageSceneOptions
{
    public static void Load(GameObject context)
    {
        GameObject settingsScreen = context.GetComponentInChildren<SettingsScreen>(true).gameObject;
        Add<AudioSettingsView>(settingsScreen, view =>
        {
            view.masterSlider = Slider(view.gameObject, "Master", view.OnMasterVolumeChanged);
            view.musicSlider = Slider(view.gameObject, "Music", view.OnMusicVolumeChanged);
            view.effectsSlider = Slider(view.gameObject, "Effects", view.OnEffectsVolumeChanged);
        });
        Add<PartyAlertBarView>(context, view => view.label = Widget<UILabel>(view.gameObject, "Label")).Hide();
    }

    static UISlider Slider(GameObject parent, string name, EventDelegate.Callback onChange)
    {
        UISlider slider = Widget<UISlider>(parent, name);
        slider.onChange.Add(new EventDelegate(onChange));
        return slider;
    }
}
