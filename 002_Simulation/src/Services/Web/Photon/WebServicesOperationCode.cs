/*
 * Numbers each request sent to the web service. The byte base type caps values at 255. Each
 * implicit member takes the previous value plus one, so inserting or reordering a member renumbers
 * everything after it up to the next explicit value.
 */
namespace Services.Web.Photon
{
	public enum WebServicesOperationCode : byte
	{
		GetTechTreeLayout,
		GetShopItemList,
		GetCubeList,
		GetPlayerLevelData,
		GetCubeDepotCatalogue,
		GetIncomeScales,
		GetSpecialItemList,
		GetSinglePlayerCrateScoreboard,
		GetDevMessage,
		GetTierClassDependencies,
		/// <summary>
		/// GetTierClassDependencies is 9, so the explicit 14 leaves 10 to 13 unassigned.
		/// </summary>
		GetAccountRights = 14,
		GetPremiumTimespan,
		GetCubesInventory,
		RecycleCubes,
		GetChatSettings,
		SaveChatSettings,
		GetMaintenanceMode,
		/// <summary>
		/// GetMaintenanceMode is 20, so this block restarts at 30.
		/// </summary>
		ValidateGarages = 30,
		GetDefaultColorPalette,
		SetRobotColorData,
		GetRobotColorData,
		GetGameClientSettings,
		GetAutoRegenHealthSettings,
		GetMutiplePlayerRobotColorData,
		ValidateEACRequest,
		AddNewGarageSlotRequest,
		DeleteGarageSlotRequest,
		GetGarageSlotsRequest,
		SaveRobotRequest,
		/// <summary>
		/// SaveRobotRequest is 41, so 42 is skipped here.
		/// </summary>
		LoadMachineRequest = 43,
		SetSelectedRobotRequest,
		UpdateThumbnailVersionRequest,
		SetRobotNameRequest,
		GetWeaponStats,
		/// <summary>
		/// GetWeaponStats is 47, so 48 to 50 are skipped.
		/// </summary>
		GetPowerBarSettingsData = 51,
		CheckPromotions,
		GetOverclockerLevelData,
		LoadOverclockerAdvancementData,
		LoadFusionTowerUpgradeData,
		LoadRespawnTimeData,
		LoadLeagueBattleParameters,
		LoadCurrentLeagueAndStars,
		LoadLastGameLeagueChange,
		LoadGarageSlotLimit,
		UpdateLeagueBadgesAwarded,
		LoadNumGamesPlayedNewUser,
		LoadSignupDate,
		ForgeCubes,
		/// <summary>
		/// ForgeCubes is 64, so 65 is skipped; the next explicit value skips 67.
		/// </summary>
		LoadWallet = 66,
		UNUSED_1 = 68,
		UNUSED_2,
		LoadPlayerLevelUpRequest,
		ResetDemoAccount,
		/// <summary>
		/// ResetDemoAccount is 71, so 72 is skipped.
		/// </summary>
		LoadBoosterStatsData = 73,
		DebugAwardLootCrates,
		Unused3,
		Unused4,
		GetLootCrateCount,
		GetLootBatch,
		CubeRarityData,
		GetDailyLoginBonus,
		LoadPendingPurchases,
		LoadPlayerLevel,
		LoadPlayerXp,
		/// <summary>
		/// LoadPlayerXp is 83, so 84 and 85 are skipped.
		/// </summary>
		RetrieveCrfItemList = 86,
		RetrieveCrfItemData,
		RetrieveCrfEarnings,
		ClaimCrfEarnings,
		SubmitCrfRating,
		RemoveCrfShopSubmission,
		RobotShopConfig,
		/// <summary>
		/// RobotShopConfig is 92, so 93 is skipped.
		/// </summary>
		ReportCrfItem = 94,
		LoadRobotSubmissionInfos,
		SubmitCrfRobot,
		AdjustCrfRobotOffset,
		PurchaseCrfRobot,
		SetCRFRobotAsFeatured,
		HideFeaturedCRFRobot,
		RestoreCRFFeaturedRobot,
		ValidateRobot,
		CheckGameVersion,
		/// <summary>
		/// CheckGameVersion is 103, so this explicit 104 equals the implicit value. It keeps this
		/// member at 104 if members above change.
		/// </summary>
		LoadQualityLevelData = 104,
		ValidateUser,
		GetIfPlayerIsModerator,
		ApplyPromoCode,
		InitialCubeInventoryData,
		FlagLastLeagueChange,
		GetAvatarInfo,
		SetAvatarInfo,
		UploadCustomAvatar,
		GetGameModeSettings,
		SetGarageSlotOrder,
		SetGarageSlotControls,
		GetClassicOverclockLevel,
		LoadGameScoreMultipliers,
		GetDefaultWeaponOrder,
		/// <summary>
		/// GetDefaultWeaponOrder is 118, so 119 is skipped; the tutorial entries run from 120 to
		/// 130.
		/// </summary>
		UpdateTutorialStage = 120,
		UpdateTutorialStatus,
		LoadTutorialStatus,
		LoadTutorialStage,
		SwitchToTutorialRobot,
		SwitchToPreviousRobotIfNecessary,
		InitialTutorialCubeInventoryData,
		ResetTutorialCubesInventory,
		ResetTutorialRobot,
		ApplyTutorialRewards,
		LoadTutorialEnemyMachine,
		ProcessUserFlags,
		ValidatePlayerLevel,
		LoadRecyclerPremiumMultiplier,
		/// <summary>
		/// Brawl requests run from 134 to the last member, 141.
		/// </summary>
		GetBrawlParameters,
		ValidateBrawlRobot,
		GetBrawlCubelist,
		GetBrawlWeaponStats,
		GetBrawlPowerBarSettings,
		GetBrawlAutoRegenHealthSettings,
		GetBrawlLanguageOverrides,
		LoadFirstBrawlVictoryPendingRequestHandler
	}
}
