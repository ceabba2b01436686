/*
 * Identifies each UI button action by a fixed integer, spanning panels, purchases, settings,
 * platoon invites, weapon reordering, video playback, shop filters and battle actions. The System
 * import supplies the Obsolete attribute used on one member.
 */
using System;

/// <summary>
/// Each member carries an explicit number, so values stay the same if members are reordered or new
/// ones are placed between them.
/// </summary>
public enum ButtonType
{
    Close = 0,
    ShowAPanel = 1,
    GetGCYes = 2,
    GetGCNo = 3,
    ResetSlider = 4,
    HideAPanel = 5,
    UnlockTechTreeNode = 6,
    UpdatePanel = 7,
    QuitGame = 8,
    Confirm = 9,
    Cancel = 10,
    Purchase = 11,
    SelectRobot = 12,
    BuyGCPayPal = 13,
    BuyGCSuperRewards = 14,
    Teleport = 15,
    EnteBattle = 16,
    BuyRobotWithSunkCubes = 17,
    BuyRP = 18,
    SettingsOk = 19,
    SettingsCancel = 20,
    SettingsConfirmOk = 21,
    SettingsConfirmCancel = 22,
    InviteUser = 23,
    LeavePlatoon = 24,
    ZoomInHexTechMap = 25,
    ZoomOutHexTechMap = 26,
    OpenAllCrates = 27,
    PauseOpenAllCrates = 28,
    TechPointExchange = 29,
    BuyGCSteam = 30,
    BeginBuyRobot = 31,
    ConfirmBuyRobot = 32,
    SelectFeature = 33,
    AcceptPlatoonInvite = 34,
    DeclinePlatoonInvite = 35,
    /// <summary>
    /// Marked Obsolete, so code that references it gets a compiler warning, while the value 36
    /// stays reserved.
    /// </summary>
    [Obsolete]
    DeclineAllPlatoonInvites = 36,
    WeaponReorderDelete = 37,
    WeaponReorderMoveLeft = 38,
    PreviewRobot = 39,
    TutorialVideo = 40,
    ShowTutorialVideoOne = 41,
    StopVideo = 42,
    PlayVideo = 43,
    PauseVideo = 44,
    CloseVideo = 45,
    ReJoinBattleFromAFKBlockScreen = 46,
    Surrender = 47,
    /// <summary>
    /// Values are not grouped by feature: move right is 48, while move left is 38 and delete is 37.
    /// </summary>
    WeaponReorderMoveRight = 48,
    BeginBuyCommunityItem = 49,
    WeaponReorderSelect = 50,
    RobotShopShowMyBots = 51,
    ShowMoreRobot = 52,
    RobotShopHideLockedBots = 53,
    ClaimCommunityShopEarnings = 54,
    RobotShopClearFilter = 55,
    RemovePlayerShopSubmission = 56,
    StartReportAbuse = 57,
    ConfirmReportAbuse = 58,
    SelectColor = 59,
    FromGarageToShop = 60,
    CRFFilterShowFeatured = 61,
    DevOnlyCRFFilterShowHidden = 62,
    DevOnlyCRFSetFeatured = 63,
    DevOnlyCRFHideFeatured = 64,
    DevOnlyCRFRestoreFeatured = 65,
    WeaponReorderDeleteCancel = 66,
    WeaponReorderDeleteConfirm = 67,
    PurchaseCrate = 68,
    PurchasePremium = 69,
    ResumeGame = 70,
    Upload = 71,
    SelectCustomAvatar = 72,
    ControlSettings = 73,
    Dismantle = 74,
    MoveGarageSlotLeft = 75,
    MoveGarageSlotRight = 76,
    Reset = 77,
    SkipTutorial = 78,
    SelfDestructConfirm = 79,
    Collect = 80
}
