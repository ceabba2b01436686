/*
 * On framework initialization, creates a handle from the injected ResourceLoader, subscribes
 * ShowServiceStartupError to it and executes a service request. A successful answer's message and
 * a message from the handle both open an error dialog whose only button quits the application. A
 * failed request goes to ErrorReporter2 instead. On framework destruction the handle is disposed.
 */
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

internal sealed class StartupErrorHandler: IWaitForFrameworkDestruction, IWaitForFrameworkInitialization
{	
	private BrawlModel    _skuServiceHandle;
	private IGameObjectFactory _objectFactory;
	private BrawlModelProvider _uriRetriever;
	private ServiceFactory _serviceFactory;

	/// <summary>
	/// Static, so IsReady reports the same value for every instance; once set to true, nothing here
	/// sets it back.
	/// </summary>
	private static bool _wasGetSkuServiceSuccessful;
	private static System.Action _onStatusChanged;
	
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		_skuServiceHandle.Dispose();
		_skuServiceHandle = null;
	}
	
	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		_skuServiceHandle = ResourceLoader.CreateHandler();
		_skuServiceHandle.Subscribe<ClanComponent, string>(ShowServiceStartupError, null);
		
		((IServiceRequestFactory)ServiceFactory).Create<IRequestMarker2>().SetAnswer(new ServiceAnswer<StatusMessage>((a) =>
		{
			if (a.GetIsSuccess())
			{
				ShowServiceStartupError(a.GetMessage());
			}
		}, ShowDownloadFailedError)).Execute();
	}

	[Inject]
	public IGameObjectFactory ObjectFactory
	{ private get { return _objectFactory; } set { _objectFactory = value; } }

	[Inject]
	public BrawlModelProvider ResourceLoader
	{ private get { return _uriRetriever; } set { _uriRetriever = value; } }

	[Inject]
	public ServiceFactory ServiceFactory
	{ private get { return _serviceFactory; } set { _serviceFactory = value; } }

	private static void WasGetSkuServiceSuccessful(bool state)
	{
		_wasGetSkuServiceSuccessful = state;
	}

	public static bool IsReady()
	{
		return _wasGetSkuServiceSuccessful;
	}
	
	void ShowDownloadFailedError(ServiceBehaviour service)
	{
		ErrorReporter2.ShowError(service);
	}

	/// <summary>
	/// Sets the flag before building the dialog, so IsReady turns true as soon as any message
	/// arrives.
	/// </summary>
	private void ShowServiceStartupError(string errorMessage)
	{
		WasGetSkuServiceSuccessful(true);
		
		ShowServiceStartupError_Internal(errorMessage);
	}
	
	private void ShowServiceStartupError_Internal(string errorMessage)
	{
		Utility.Console.Log("ShowServiceStartupError");
		
		ErrorDialogData alertParams;
		
		alertParams = new ErrorDialogData
		(
			StringTableBase<StringTable>.Instance.GetString("Download failed"),	// Title
			errorMessage,																		// Description
			StringTableBase<StringTable>.Instance.GetString("Exit"),				// BtnText
			delegate																// BtnAction
			{
				Utility.Console.Log("ShowServiceStartupError Quit");
				Application.Quit();
			}
		);
		
		// Builds the dialog from a prefab path through the injected factory, so ObjectFactory must
		// be injected before any message arrives.
		GenericErrorDialogue dialogue = ObjectFactory.Build("Frontend/Alert/GenericError").GetComponent<GenericErrorDialogue>();
		
		dialogue.Open(alertParams);
	}
}
