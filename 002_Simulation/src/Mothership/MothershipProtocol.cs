/*
 * Enums for weapons, movement parts, robot validation results and the clan, friend and social
 * screen messages. It also declares controller interfaces for the clan and friend sections. Each
 * controller takes a view to control, handles social, generic and untyped messages, and can be
 * shown or hidden. HandleGenericMessage is declared both here and in IGenericMessageDispatcher
 * with the same signature, so one implementation satisfies both.
 */
namespace Mothership
{
	/// <summary>
	/// The order here differs from ItemCategory, where Ion comes before RocketLauncher and each
	/// value is a multiple of 50 or 100. A numeric cast between the two enums does not map the same
	/// weapon.
	/// </summary>
	public enum WeaponType
	{
		LaserCannon,
		PlasmaCannon,
		RailGun,
		NanoBeam,
		TeslaRam,
		Aeroflak,
		RocketLauncher,
		Seeker,
		Ion,
		Chaingun
	}
	/// <summary>
	/// Unlike MovementCategory, this enum has no NotMovement or Rudder member, and Wheel is 0
	/// rather than 1, so the values do not line up.
	/// </summary>
	public enum MovementType
	{
		Wheel,
		Hover,
		Skis,
		Tanktracks,
		Mech_Legs,
		Insect_Legs,
		Wing,
		Rotors,
		Helium,
		Sprinter_Legs
	}
	/// <summary>
	/// SUCCESS is 0, so the default value of this enum reads as success.
	/// </summary>
	public enum ValidationErrorCode
	{
		SUCCESS,
		INSUFFICIENT_CUBES,
		INSUFFICIENT_CPU,
		TOO_MANY_WEAPON_TYPES,
		INVALID_CUBE_POSITION,
		MULTIPLE_PILOT_SEAT
	}
	public enum ClanSectionType
	{
		YourClan,
		CreateClan,
		SearchClan,
		ClanInvites
	}
	public enum ClanViewMode
	{
		YourClan,
		AnotherClan,
		NoClan
	}
	public enum FriendSectionType
	{
		FriendList
	}
	public enum SocialMessageType
	{
		MaximizeClanScreen,
		Refresh,
		SelectTab1,
		SelectTab2,
		ActivateCreateClanTab,
		ActivateYourClanTab,
		ActivateSearchClansTab,
		CreateClanButtonClicked,
		CreateClanNameChanged,
		CreateClanDescriptionChanged,
		CreateClanTypeChanged,
		CreateClanUploadAvatarClicked,
		CreateClanAvatarChanged,
		ConfigureYourClanData,
		ChangeTabTypeAndSelect,
		ChangeTabTypeAndBringToTop,
		SingleTabOnTopBackClicked,
		CloseSocialScreens,
		MaximizeFriendScreen,
		OpenAddFriendPopup,
		SocialViewDisabled,
		ActivateClanInvitesTab,
		DataNeedsRefreshing,
		ClickedOutsideSocial,
		ClanJoined,
		ClanLeft,
		ClanCreated,
		ClanScreenClosed,
		AllInvitationsDealtWith,
		NewClanAvatarSelected,
		SocialViewEnabled,
		SingleTabOnTopCloseClicked,
		FriendScreenClosed,
		ActivateClanTab
	}
	/// <summary>
	/// The clan controller takes a ClanSectionViewBase to control.
	/// </summary>
	public interface IClanSectionController : Robocraft.GUI.IGenericMessageDispatcher
	{
		void SetView(ClanSectionViewBase viewToControl);

		void HandleSocialMessage(SocialMessage message);

		void HandleGenericMessage(Robocraft.GUI.GenericComponentMessage message);

		void HandleMessage(object message);

		void Show();

		void Hide();
	}
	/// <summary>
	/// The friend controller has the same members as the clan controller, but SetView takes a
	/// FriendSectionViewBase.
	/// </summary>
	public interface IFriendSectionController : Robocraft.GUI.IGenericMessageDispatcher
	{
		void SetView(FriendSectionViewBase viewToControl);

		void HandleSocialMessage(SocialMessage message);

		void HandleGenericMessage(Robocraft.GUI.GenericComponentMessage message);

		void HandleMessage(object message);

		void Show();

		void Hide();
	}
}
