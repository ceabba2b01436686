// The garage scene's robot shop, as the host holds it under the context: the shop's main view with its showroom
// and model views, its sort and search drop-downs, the grid its items go under and the item template, whose
// labels, stars and buy button the item view fills; the enter-code screen with its code field, submit button and
// confirm dialog; the league screen with its panels, stars and league badges; under each recycler screen, its cube
// grid with the cell template, its cart with the rarity totals and dialogs, and its recycle and confirm buttons; the
// forge screens with their cart rows, dialogs and forge and confirm buttons; the crate screen's state machine and
// collected list; the league rewards screen's blank clips.
using System.Collections.Generic;
using Mothership;
using Mothership.Forge;
using Mothership.Recycler;
using UnityEngine;

public static class GarageShopScene
{
    public static void Load(GameObject context)
    {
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
        foreach (CubeRecycler recycler in context.GetComponentsInChildren<CubeRecycler>(true))
            LoadRecycler(recycler.gameObject);
        foreach (ScreenType screenType in new[] { ScreenType.LibraryStandard, ScreenType.LibraryPrestige })
            SceneObjects.Add<CubeForge>(context, forge =>
            {
                forge.screenType = screenType;
                LoadForge(forge.gameObject);
            });
        LoadCrateScreen(context);
        foreach (LeagueRewardsScreen rewards in context.GetComponentsInChildren<LeagueRewardsScreen>(true))
            LoadLeagueRewardClips(rewards);
    }

    // The league rewards screen's clips, blank: its own transitions, the trend's and the star prefab's.
    static void LoadLeagueRewardClips(LeagueRewardsScreen rewards)
    {
        Clips(rewards.GetComponent<Animation>(), rewards.enterAnimationName, rewards.exitAnimationName, rewards.previousLeagueAppearAnim,
            rewards.previousLeagueDisappearGoodAnim, rewards.previousLeagueDisappearBadAnim, rewards.nextLeagueAppearGoodAnim,
            rewards.nextLeagueAppearBadAnim, rewards.nextLeagueDisappearAnim);
        Clips(rewards.eloTrendAnimation, rewards.eloTrendAnimationLargeDecrease, rewards.eloTrendAnimationLargeIncrease,
            rewards.eloTrendAnimationDecrease, rewards.eloTrendAnimationNeutral, rewards.eloTrendAnimationIncrease);
        LeagueRewardStar star = Resources.Load<GameObject>("LeagueRewardsStarBlank").GetComponent<LeagueRewardStar>();
        if (star != null)
            Clips(star.GetComponentInChildren<Animation>(true), star.starEnterAnimation, star.starAwardedAnimation, star.starLostAnimation, star.starExitAnimation);
    }

    static void Clips(Animation animation, params string[] names)
    {
        foreach (string name in names)
            animation.AddClip(new AnimationClip(), name);
    }

    // The crate screen, hidden until shown: its state machine asks whether crates are left, waits for the last crate's
    // flush, opens the next crate, reads its first cube's name, rarity and quantity and hands that cube to the collected
    // list, then asks again; when none are left it waits for the last flush. The collected list with its row template.
    static void LoadCrateScreen(GameObject context)
    {
        GameObject crates = Child(context, "OpenCrateScreen");
        crates.AddComponent<PlaymakerStateMachineIntegration>();
        HutongGames.PlayMaker.Fsm fsm = crates.AddComponent<PlayMakerFSM>().Fsm;
        var hasMore = new PlayMaker.HasMoreCratesToUnlockNode
        {
            trueEvent = new HutongGames.PlayMaker.FsmEvent("CratesLeft"),
            falseEvent = new HutongGames.PlayMaker.FsmEvent("NoCratesLeft"),
            numCratesRemaining = new HutongGames.PlayMaker.FsmInt()
        };
        fsm.AddState("HasMoreCratesToUnlock").AddAction(hasMore).AddTransition("CratesLeft", "CanProceed").AddTransition("NoCratesLeft", "Done");
        fsm.AddState("CanProceed").AddAction(new PlayMaker.CanProceedToNextCrateNode { trueEvent = new HutongGames.PlayMaker.FsmEvent("Proceed") })
            .AddTransition("Proceed", "OpenCrate");
        fsm.AddState("OpenCrate").AddAction(new PlayMaker.AdvanceToNextCrateNode()).AddTransition(HutongGames.PlayMaker.FsmEvent.FinishedName, "RevealCube");
        var slot = new HutongGames.PlayMaker.FsmInt();
        fsm.AddState("RevealCube")
            .AddAction(new PlayMaker.GetCrateTypeNode { crateEnum = new HutongGames.PlayMaker.FsmEnum() })
            .AddAction(new PlayMaker.GetCubeNameNode { cubeName = new HutongGames.PlayMaker.FsmString(), inputIndex = slot })
            .AddAction(new PlayMaker.GetCubeRarityNode { cubeRarity = new HutongGames.PlayMaker.FsmEnum(), inputIndex = slot })
            .AddAction(new PlayMaker.GetCubeQuantityNode { cubeQuantity = new HutongGames.PlayMaker.FsmInt(), inputIndex = slot })
            .AddAction(new PlayMaker.GetCubeIsPremiumNode { cubeIsPremium = new HutongGames.PlayMaker.FsmBool(), inputIndex = slot })
            .AddAction(new PlayMaker.ReceiveSingleCubeNode { cubeSlotIndex = slot })
            .AddTransition(HutongGames.PlayMaker.FsmEvent.FinishedName, "HasMoreCratesToUnlock");
        fsm.AddState("Done").AddAction(new PlayMaker.FinishedReachedStateNode());
        GameObject collected = Child(crates, "Collected");
        var list = collected.AddComponent<SalvageCrateCollectListDisplay>();
        list.panel = Child(collected, "Panel");
        list.panel.AddComponent<UISliderPanelMover>();
        list.slider = Child(collected, "Slider").AddComponent<UISlider>();
        GameObject row = Child(list.panel, "Row");
        row.AddComponent<UIWidget>();
        var item = row.AddComponent<SalvageCrateCollectListItem>();
        item.cubeName = Child(row, "Name").AddComponent<UILabel>();
        item.cubeAmount = Child(row, "Amount").AddComponent<UILabel>();
        item.backgrounds = new GameObject[5];
        for (int i = 0; i < item.backgrounds.Length; i++)
            item.backgrounds[i] = Child(row, "Background" + i);
        row.SetActive(false);
        list.listItemTemplate = row;
        crates.SetActive(false);
    }

    static void LoadForge(GameObject forge)
    {
        GameObject actions = Child(forge, "Actions");
        GameObject cart = Child(forge, "Cart");
        ForgeCartLayout layout = cart.AddComponent<ForgeCartLayout>();
        layout.notEnoughRobitsDialog = Child(actions, "NotEnoughRobits").AddComponent<NotEnoughRobitsDialog>();
        layout.notEnoughRobitsDialog.costLabel = Child(layout.notEnoughRobitsDialog.gameObject, "Cost").AddComponent<UILabel>();
        layout.confirmForgeItemsDialog = Child(actions, "ConfirmForge").AddComponent<ConfirmForgeItemsDialog>();
        layout.confirmForgeItemsDialog.totalRobitsCostLabel = Child(layout.confirmForgeItemsDialog.gameObject, "Total").AddComponent<UILabel>();
        layout.confirmForgeItemsDialog.numCubesLabel = Child(layout.confirmForgeItemsDialog.gameObject, "Count").AddComponent<UILabel>();
        Child(layout.confirmForgeItemsDialog.gameObject, "Confirm").AddComponent<ForgeDoActionButton>().actionType = ForgeActionType.ForgeItemsConfirmed;
        layout.confirmEmptyCartDialog = Child(actions, "ConfirmEmpty").AddComponent<ConfirmEmptyCartDialog>();
        Child(layout.confirmEmptyCartDialog.gameObject, "Confirm").AddComponent<ForgeDoActionButton>().actionType = ForgeActionType.RemoveAllItemsConfirmed;
        layout.cartSlider = Child(cart, "Slider").AddComponent<UISlider>();
        layout.panel = Child(cart, "Panel").transform;
        layout.panel.gameObject.AddComponent<UISliderPanelMover>();
        ForgeCartCubeWidget row = Child(layout.panel.gameObject, "Row").AddComponent<ForgeCartCubeWidget>();
        row.cubeSprite = Child(row.gameObject, "Sprite").AddComponent<UISprite>();
        row.cubeTotal = Child(row.gameObject, "Total").AddComponent<UILabel>();
        row.robitsCost = Child(row.gameObject, "Cost").AddComponent<UILabel>();
        row.cubeName = Child(row.gameObject, "Name").AddComponent<UILabel>();
        row.rarityBackgrounds = new GameObject[5];
        for (int i = 0; i < row.rarityBackgrounds.Length; i++)
            row.rarityBackgrounds[i] = Child(row.gameObject, "Background" + i);
        layout.cartWidget = row.gameObject;
        layout.forgeButton = Child(actions, "Forge").AddComponent<UIButton>();
        layout.forgeButton.gameObject.AddComponent<ForgeDoActionButton>().actionType = ForgeActionType.ForgeItemsInitiate;
        Child(actions, "Empty").AddComponent<ForgeDoActionButton>().actionType = ForgeActionType.RemoveAllItemsInitiated;
        cart.AddComponent<ForgeCartListener>();
    }

    static void LoadRecycler(GameObject recycler)
    {
        SceneObjects.Add<CubeRecyclerLayout>(recycler, grid =>
        {
            grid.panel = Child(grid.gameObject, "Panel");
            grid.panel.AddComponent<UIPanel>();
            grid.panel.AddComponent<UISliderPanelMover>();
            grid.slider = Child(grid.gameObject, "Slider").AddComponent<UISlider>();
            grid.cubeWidgetSize = new Vector2(100, 100);
            CubeCellWidget cell = Child(grid.panel, "Cell").AddComponent<CubeCellWidget>();
            cell.nameLabel = Child(cell.gameObject, "Name").AddComponent<UILabel>();
            cell.robitsCostLabel = Child(cell.gameObject, "Cost").AddComponent<UILabel>();
            cell.countOfCubesOwnedLabel = Child(cell.gameObject, "Owned").AddComponent<UILabel>();
            cell.cubeSprite = Child(cell.gameObject, "Sprite").AddComponent<UISprite>();
            cell.newCubeSpriteGobj = Child(cell.gameObject, "New");
            cell.backgroundsByRarity = new GameObject[5];
            for (int i = 0; i < cell.backgroundsByRarity.Length; i++)
                cell.backgroundsByRarity[i] = Child(cell.gameObject, "Background" + i);
            cell.subtractButton = Child(cell.gameObject, "Subtract");
            cell.subtractButton.AddComponent<RecyclerAddOrRemoveItemButton>();
            cell.disabledSubtractButton = Child(cell.gameObject, "SubtractDisabled");
            Child(cell.gameObject, "Add").AddComponent<RecyclerAddOrRemoveItemButton>().isAddButton = true;
            grid.cubeWidget = cell.gameObject;
        });
        GameObject actions = Child(recycler, "Actions");
        SceneObjects.Add<RecyclerCartLayout>(recycler, cart =>
        {
            cart.rarityRobitTotals = new UILabel[5];
            cart.rarityCPUTotals = new UILabel[5];
            cart.animationNames = new string[5];
            for (int i = 0; i < 5; i++)
            {
                cart.rarityRobitTotals[i] = Child(cart.gameObject, "Total" + i).AddComponent<UILabel>();
                cart.rarityCPUTotals[i] = Child(cart.gameObject, "Cpu" + i).AddComponent<UILabel>();
                cart.animationNames[i] = "Highlight" + i;
            }
            cart.highlightAnimation = cart.gameObject.AddComponent<Animation>();
            cart.confirmRecycleItemsDialog = Child(actions, "ConfirmRecycle").AddComponent<ConfirmRecycleItemsDialog>();
            cart.confirmRecycleItemsDialog.numCubesLabel = Child(cart.confirmRecycleItemsDialog.gameObject, "Message").AddComponent<UILabel>();
            cart.confirmRecycleItemsDialog.totalRobitsCostLabel = Child(cart.confirmRecycleItemsDialog.gameObject, "Total").AddComponent<UILabel>();
            ActionButton(cart.confirmRecycleItemsDialog.gameObject, "Confirm", RecyclerActionType.RecycleItemsConfirmed);
            cart.confirmEmptyCartDialog = Child(actions, "ConfirmEmpty").AddComponent<ConfirmEmptyCartDialog>();
            ActionButton(cart.confirmEmptyCartDialog.gameObject, "Confirm", RecyclerActionType.RemoveAllItemsConfirmed);
            cart.recycleInfoDialog = Child(actions, "Info").AddComponent<RecyclerInfoDialog>();
            cart.recycleInfoDialog.headerLabel = Child(cart.recycleInfoDialog.gameObject, "Header").AddComponent<UILabel>();
            cart.recycleInfoDialog.infoLabel = Child(cart.recycleInfoDialog.gameObject, "Info").AddComponent<UILabel>();
            cart.gameObject.AddComponent<RecyclerCartListener>();
            ActionButton(actions, "Recycle", RecyclerActionType.RecycleItemsInitiate);
            ActionButton(actions, "Empty", RecyclerActionType.RemoveAllItemsInitiated);
        });
    }

    static void ActionButton(GameObject parent, string name, RecyclerActionType action)
    {
        Child(parent, name).AddComponent<RecyclerDoActionButton>().actionType = action;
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
