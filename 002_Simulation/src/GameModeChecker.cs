using System;
using Svelto.ServiceLayer;

internal static class GameModeChecker
{
	public static void CheckGameMode(IServiceRequestFactory serviceRequestFactory, ConfigService configService, Action<bool> onChecked, Action<ServiceBehaviour> onFailed)
	{
		serviceRequestFactory.Create<IChangeConnectionWithPlugin>().SetAnswer(new ServiceAnswer<bool>(onChecked, onFailed)).Execute();
	}
}
