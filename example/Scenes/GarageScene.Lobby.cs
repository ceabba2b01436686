// The garage scene's premium time indicator and brawl objects: the indicator's two labels, the brawl button with its
// name label, locked and unlocked objects, collider, its details button (joined to OnDetailsClicked) and bonus objects, and the
// brawl details screen, hidden until opened, whose first two labels show the brawl's name and description.
using UnityEngine;
using static SceneObjects;

public static class GarageSceneLobby
{
    public static void Load(GameObject context)
    {
        Add<PremiumAccountIndicator>(context, indicator =>
        {
            indicator.accountType = Widget<UILabel>(indicator.gameObject, "AccountType");
            indicator.accountTime = Widget<UILabel>(indicator.gameObject, "AccountTime");
        });
        Add<BrawlButton>(context, button =>
        {
            button.gameObject.AddComponent<BoxCollider>();
            Widget<UILabel>(button.gameObject, "Name");
            button.lockedGameObject = Child(button.gameObject, "Locked");
            button.unlockedGameObject = Child(button.gameObject, "Unlocked");
            button.detailsButton = Widget<UIWidget>(button.gameObject, "Details");
            button.detailsButton.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(button.OnDetailsClicked));
            button.bonusAdviceLabels = new[] { Child(button.unlockedGameObject, "BonusAdvice") };
            button.bonusCrateImage = Child(button.unlockedGameObject, "BonusCrate");
            button.bonusCrateQuantity = Child(button.unlockedGameObject, "BonusCrateQuantity");
            button.bonusSeasonXP = Child(button.unlockedGameObject, "BonusSeasonXP");
        });
        Add<BrawlDetailsView>(context, view =>
        {
            Widget<UILabel>(view.gameObject, "Name");
            Widget<UILabel>(view.gameObject, "Description");
        }).gameObject.SetActive(false);
    }
}
