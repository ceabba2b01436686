/*
 * After injection, requests player data through the config service cast to a request factory, and
 * passes the answer to the inherited StartSession.
 */
using System;
using Services.Web.Photon;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class StartupDataLoader : SessionData, IInjectionListener
{
	[Inject]
	internal ConfigService RequestFactory { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		((IServiceRequestFactory)this.RequestFactory).Create<IAnswerableRequest>().SetAnswer(new ServiceAnswer<PlayerDataResult>(new Action<PlayerDataResult>(this.StartSession))).Execute();
	}
}
