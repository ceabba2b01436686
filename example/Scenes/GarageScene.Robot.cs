// The garage scene's robot bar: the garage view with its slot row, arrows, slider, add and buy objects and the slot
// template it builds its slots from (each slot's button sends its robot, its name field's submit sends the new name).
using Mothership;
using UnityEngine;
using static SceneObjects;

public static class GarageSceneRobot
{
    public static void Load(GameObject context)
    {
        Add<GarageView>(context, view =>
        {
            view.garageSlotParent = Child(view.gameObject, "Slots").transform;
            view.garageSlotPosition = Child(view.garageSlotParent.gameObject, "FirstSlot").transform;
            view.garageSlotWidthSpriteHelper = Widget<UIWidget>(view.gameObject, "SlotWidth");
            view.arrowSprite = Widget<UISprite>(view.gameObject, "Arrow");
            view.Margin = 10;
            view.slider = Widget<UISlider>(view.gameObject, "Slider");
            view.leftArrowButton = Widget<UIButton>(view.gameObject, "Left");
            view.rightArrowButton = Widget<UIButton>(view.gameObject, "Right");
            view.addNewGarageSlotObject = Child(view.garageSlotParent.gameObject, "AddSlot");
            view.buyNewRobotSlotObject = Child(view.garageSlotParent.gameObject, "BuySlot");
            Button(view.buyNewRobotSlotObject, "Buy", view.OnBuySlotClicked);
            view.slotLimitLabel = Widget<UILabel>(view.buyNewRobotSlotObject, "Limit");
            view.garageSlotPrefab = SlotTemplate(view.gameObject);
        });
    }

    static GameObject SlotTemplate(GameObject parent)
    {
        GameObject template = Child(parent, "SlotTemplate");
        template.SetActive(false);
        GarageSlot slot = template.AddComponent<GarageSlot>();
        slot.buttonBroadcaster = template.AddComponent<UIButtonBroadcasterInt>();
        slot.toggleButtonBroadcaster = template.AddComponent<UIToggleButtonBroadcaster>();
        slot.robotNameLabel = Widget<UILabel>(template, "Name");
        slot.robotNameInput = Widget<UIInput>(template, "NameInput");
        slot.robotNameInput.onSubmit.Add(new EventDelegate(slot.OnNameSubmitted));
        slot.selectedHighlight = Child(template, "Selected");
        slot.lockedOverlay = Child(template, "Locked");
        slot.thumbnailTexture = Widget<UITexture>(template, "Thumbnail");
        return template;
    }
}
