using Rewired;

internal sealed class UserSettingsService
{
	private static UserSettingsService _instance;

	public static UserSettingsService GetInstance()
	{
		if (_instance == null)
		{
			_instance = new UserSettingsService();
		}
		return _instance;
	}

	public bool IsActionPressed(string actionName)
	{
		return ReInput.players.GetPlayer(0).GetButton(actionName);
	}
}
