// The garage scene's robot shop, as the host holds it under the context: the shop's main view with its showroom
// and model views, its sort and search drop-downs, the grid its items go under and the item template, whose
// labels, stars and buy button the item view fills; the enter-code screen with its code field, submit button and
// confirm dialog; the league screen with its panels, stars and league badges.
using System.Collections.Generic;
using Mothership;
using UnityEngine;

public static class GarageShopScene
{
    public static void Load(GameObject context)
    {
        if (context.name != "EditorContext")
            return;
        var shop = new GameObject("RobotShop");
        shop.transform.SetParent(context.transform);
        var view = shop.AddComponent<RobotShopMainView>();
        view.showroomView = Child(shop, "Showroom");
        view.modelView = Child(shop, "Model");
        view.sortByFilter = Filter(view.showroomView, "SortBy");
        view.searchFieldFilter = Filter(view.showroomView, "SearchField");
        view.searchModeFilter = Filter(view.showroomView, "SearchMode");
        view.itemGrid = Child(view.showroomView, "Grid").transform;
        view.itemTemplate = ItemTemplate(shop);
        shop.SetActive(false);
        LoadEnterCode(context);
        LoadLeague(context);
    }

    static void LoadLeague(GameObject context)
    {
        GameObject league = Child(context, "League");
        var screen = league.AddComponent<LeagueScreen>();
        screen.panelStars = Child(league, "Stars");
        screen.panelLeague = Child(league, "Leagues");
        screen.panelWarningMessage = Child(league, "NotPlayed");
        screen.stars = new GameObject[5];
        for (int i = 0; i < screen.stars.Length; i++)
            screen.stars[i] = Child(screen.panelStars, "Star" + i);
        screen.leagues = new GameObject[6];
        for (int i = 0; i < screen.leagues.Length; i++)
            screen.leagues[i] = Child(screen.panelLeague, "League" + i);
    }

    static void LoadEnterCode(GameObject context)
    {
        GameObject enterCode = Child(context, "EnterCode");
        var screen = enterCode.AddComponent<EnterCodeScreen>();
        screen.codeInput = Child(enterCode, "Code").AddComponent<UIInput>();
        Child(enterCode, "Submit").AddComponent<UIButton>().onClick.Add(new EventDelegate(screen.OnSubmitClicked));
        screen.confirmDialog = Child(enterCode, "Confirm");
        screen.confirmDetailLabel = Child(screen.confirmDialog, "Detail").AddComponent<UILabel>();
        Child(screen.confirmDialog, "Ok").AddComponent<UIButton>().onClick.Add(new EventDelegate(screen.OnConfirmClicked));
        enterCode.SetActive(false);
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        return child;
    }

    static RobotShopFilterView Filter(GameObject parent, string name)
    {
        GameObject filter = Child(parent, name);
        filter.AddComponent<UIPopupList>();
        return filter.AddComponent<RobotShopFilterView>();
    }

    static RobotShopCommunityItemView ItemTemplate(GameObject parent)
    {
        GameObject template = Child(parent, "ItemTemplate");
        var item = template.AddComponent<RobotShopCommunityItemView>();
        item.robotName = Child(template, "Name").AddComponent<UILabel>();
        item.creatorName = Child(template, "Creator").AddComponent<UILabel>();
        item.rating = Child(template, "Rating").AddComponent<RobotShopRating>();
        item.rating.Stars = new List<UISprite>();
        for (int i = 0; i < 5; i++)
            item.rating.Stars.Add(Child(item.rating.gameObject, "Star").AddComponent<UISprite>());
        item.buyButton = Child(template, "Buy").AddComponent<RobotShopItemBroadcaster>();
        item.buyButton.messageType = ItemAction.Buy;
        template.SetActive(false);
        return item;
    }
}
