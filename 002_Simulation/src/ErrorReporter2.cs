using System;
using Svelto.Factories;
using Svelto.ServiceLayer;

internal static class ErrorReporter2
{
	private static IGameObjectFactory _gameObjectFactory;

	internal static void Initialise(IGameObjectFactory gameObjectFactory)
	{
		_gameObjectFactory = gameObjectFactory;
	}

	internal static void Release()
	{
		_gameObjectFactory = null;
	}

	internal static void ShowError(ErrorDialogData data, string details, bool blocking)
	{
		Utility.Console.LogError(data.GetTitle() + " " + data.GetMessage() + (details != null ? " " + details : string.Empty), blocking);
		if (_gameObjectFactory != null)
		{
			_gameObjectFactory.Build("Frontend/Alert/GenericError").GetComponent<GenericErrorDialogue>().Open(data);
		}
	}

	internal static void ShowError(ServiceBehaviour behaviour, Action onClosed)
	{
		Action mainAction = behaviour.MainBehaviour;
		if (onClosed != null)
		{
			mainAction = (Action)Delegate.Combine(mainAction, onClosed);
		}
		ShowError(new ErrorDialogData(behaviour.errorTitle, behaviour.errorBody, behaviour.mainText, behaviour.alternativeText, mainAction, behaviour.Alternative), null, true);
	}

	internal static void ShowError(ServiceBehaviour behaviour)
	{
		ShowError(behaviour, null);
	}
}
