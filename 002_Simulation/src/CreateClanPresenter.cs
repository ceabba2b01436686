/*
 * Presenter for the create-clan section that checks form input as it changes and submits a create
 * request when the button message arrives. Each change message updates one field and recomputes
 * that field's error. The create button proceeds only when the name has no error, an avatar is set
 * and the description passes; otherwise one error text is shown. CreateClan copies the fields into
 * a reused ClanInfo, shows a loading screen and runs a CreateClanRequest. Its callbacks either
 * report the server error or announce the new clan and start the join flow, and SetView must be
 * called before any error can be displayed.
 */
using System.Text.RegularExpressions;
using Mothership;
using Robocraft.GUI;
using SocialServiceLayer;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class CreateClanPresenter : ClanViewBase
{
	private enum ClanNameError
	{
		None = 0,
		InvalidCharacters = 1,
		Profanity = 2,
		TooShort = 3,
		Empty = 4,
		TooLong = 5
	}

	private enum ClanDescriptionError
	{
		None = 0,
		Profanity = 1
	}

	private string _clanName = string.Empty;
	private string _clanDescription = string.Empty;
	private ClanType _clanType;
	private byte[] _clanAvatar;
	private ClanInfo _clanInfo = new ClanInfo();
	private CreateClanView _view;
	private StringDataContainer _errorData = new StringDataContainer(string.Empty);
	/// <summary>
	/// Starts as Empty, so pressing create before typing a name shows the empty-name error.
	/// </summary>
	private ClanNameError _nameError = ClanNameError.Empty;
	private ClanDescriptionError _descriptionError;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	[Inject]
	internal LoadingIndicator LoadingIndicator { private get; set; }

	[Inject]
	internal ClanViewErrorHandler ClanViewPresenter { private get; set; }

	[Inject]
	internal CommandBuilder ObjectFactory { private get; set; }

	[Inject]
	internal TextNormalizer TextFilter { private get; set; }

	public override ClanSectionType SectionType()
	{
		return ClanSectionType.CreateClan;
	}

	public override void HandleSocialMessage(SocialMessage message)
	{
		if (message.messageDispatched == SocialMessageType.CreateClanButtonClicked)
		{
			// All three conditions must hold: a name with no error, a non-null avatar, and a
			// description without profanity.
			if (_nameError == ClanNameError.None && _clanAvatar != null && _descriptionError == ClanDescriptionError.None)
				CreateClan();
			else
				ShowValidationError();
		}
		else if (message.messageDispatched == SocialMessageType.CreateClanNameChanged)
		{
			_clanName = message.extraDetails;
			_nameError = ClanNameError.None;
			// Checks run in order and stop at the first failure. Example: a whitespace-only name
			// is Empty, "abc" (3 chars) is TooShort and a 40-character name is TooLong; only names
			// of 6 to 32 characters reach the character and profanity tests.
			if (NameValidator.IsNullOrWhiteSpace(_clanName))
			{
				_nameError = ClanNameError.Empty;
			}
			else if (_clanName.Length < 6)
			{
				_nameError = ClanNameError.TooShort;
			}
			else if (_clanName.Length > 32)
			{
				_nameError = ClanNameError.TooLong;
			}
			else
			{
				// A name that fails the allowed-character pattern is marked InvalidCharacters and
				// never reaches the profanity test.
				Regex allowedCharacters = new Regex(ObfuscatedStrings.GetString(1517034666));
				// Profanity is detected by comparison: if normalizing changes the name in any way,
				// the name counts as Profanity.
				if (!allowedCharacters.IsMatch(_clanName))
					_nameError = ClanNameError.InvalidCharacters;
				else if (TextFilter.Normalize(_clanName) != _clanName)
					_nameError = ClanNameError.Profanity;
			}
		}
		else if (message.messageDispatched == SocialMessageType.CreateClanDescriptionChanged)
		{
			_clanDescription = message.extraDetails;
			// The description gets the same normalization test and has no length check.
			if (TextFilter.Normalize(_clanDescription) != _clanDescription)
				_descriptionError = ClanDescriptionError.Profanity;
			else
				_descriptionError = ClanDescriptionError.None;
		}
		else if (message.messageDispatched == SocialMessageType.CreateClanTypeChanged)
		{
			// extraData must hold a boxed int for this unboxing; indices other than 0 and 1 leave
			// the current clan type unchanged.
			int typeIndex = (int)message.extraData;
			if (typeIndex == 0)
				_clanType = ClanType.Open;
			else if (typeIndex == 1)
				_clanType = ClanType.Closed;
		}
		else if (message.messageDispatched == SocialMessageType.CreateClanAvatarChanged)
		{
			// A payload that is not a byte array sets the avatar to null, which blocks creation
			// until a valid avatar arrives.
			_clanAvatar = message.extraData as byte[];
		}
	}

	private void CreateClan()
	{
		_clanInfo.ClanName = _clanName;
		_clanInfo.ClanDescription = _clanDescription;
		_clanInfo.ClanType = _clanType;
		_clanInfo.ClanAvatar = _clanAvatar;
		// The same ClanInfo instance is overwritten on each attempt, with ClanSize set to 1.
		_clanInfo.ClanSize = 1;

		// Both callbacks hide the loading screen with the same string id used here.
		LoadingIndicator.ShowLoadingScreen(ObfuscatedStrings.GetString(1517030655), false);

		CreateClanRequest request = ((IServiceRequestFactory)RequestFactory).Create<CreateClanRequest>();
		request.Inject(_clanInfo);
		request.SetAnswer(new ServiceAnswer(OnClanCreated, OnClanCreationFailed));
		request.Execute();
	}

	private void OnClanCreationFailed(ServiceBehaviour behaviour)
	{
		// Any code other than the two specific ones falls through to the generic unexpected-error
		// text.
		switch ((SocialErrorCode)behaviour.errorCode)
		{
			case SocialErrorCode.STR_SOCIAL_REASON_CLAN_ALREADY_EXISTS:
				_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035330)));
				break;
			case SocialErrorCode.STR_SOCIAL_REASON_INVALID_CLAN_NAME:
				_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517062369)));
				break;
			case SocialErrorCode.STR_SOCIAL_REASON_UNEXPECTED_ERROR:
			default:
				_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035286)));
				break;
		}

		DisplayErrorMessage();
		LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
	}

	public override void OnRemoved()
	{
	}

	public override void SetView(ClanSectionViewBase view)
	{
		// A view of any other type leaves _view null.
		_view = view as CreateClanView;
		ClanViewPresenter.ShowErrorLabel(_view);
	}

	public override void HandleGenericMessage(GenericComponentMessage message)
	{
	}

	private void ShowValidationError()
	{
		// Only one message is packed, chosen by priority: invalid characters, then profanity in
		// the name or description, then too short, empty, too long, and finally a missing avatar.
		if (_nameError == ClanNameError.InvalidCharacters)
		{
			_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517034615)));
		}
		else if (_nameError == ClanNameError.Profanity || _descriptionError == ClanDescriptionError.Profanity)
		{
			_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517034568)));
		}
		else if (_nameError == ClanNameError.TooShort)
		{
			_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517034529)));
		}
		else if (_nameError == ClanNameError.Empty)
		{
			_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035512)));
		}
		else if (_nameError == ClanNameError.TooLong)
		{
			// The too-long text has the 32-character limit substituted into it, the same limit the
			// name check uses.
			_errorData.PackData(StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517035476), ObfuscatedStrings.GetString(1517035442), 32.ToString()));
		}
		else if (_clanAvatar == null)
		{
			_errorData.PackData(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517035421)));
		}

		DisplayErrorMessage();
	}

	private void DisplayErrorMessage()
	{
		// The error element is shown first, and then its data is set to the packed text.
		_view.DispatchGenericMessage(new GenericComponentMessage(MessageType.Show, string.Empty, ObfuscatedStrings.GetString(1517035387)));
		_view.DispatchGenericMessage(new GenericComponentMessage(MessageType.SetData, ObfuscatedStrings.GetString(1517035359), string.Empty, _errorData));
	}

	private void OnClanCreated()
	{
		// Success is announced in this order: configure the clan data, switch to the YourClan tab,
		// bubble ClanCreated, dispatch the signal, then start ClanJoinFlow with the name entered
		// here.
		SocialMessage configureMessage = new SocialMessage(SocialMessageType.ConfigureYourClanData, string.Empty, null);
		SocialMessageBus.SendClanMessage(configureMessage);

		SocialMessage changeTabMessage = new SocialMessage(SocialMessageType.ChangeTabTypeAndSelect, string.Empty, new ChangeTabTypeData(0, ClanSectionType.YourClan));
		SocialMessageBus.SendClanMessage(changeTabMessage);

		SocialMessageBus.BubbleMessage(new SocialMessage(SocialMessageType.ClanCreated, string.Empty, null));
		SocialMessageBus.DispatchSignal(new ClanCreatedMessage(null));

		ObjectFactory.Build<ClanJoinFlow>().Inject(_clanName).Execute();

		LoadingIndicator.HideLoadingScreen(ObfuscatedStrings.GetString(1517030655));
	}
}
