using Svelto.Context;

namespace Svelto.IoC.Extensions.Context
{
	public class ContextContainer : Container
	{
		public ContextContainer(IContextNotifer contextNotifier)
		{
			_contextNotifier = contextNotifier;
		}

		protected override void OnInstanceBuilt(object instance)
		{
			IWaitForFrameworkInitialization initializationListener = instance as IWaitForFrameworkInitialization;
			if (initializationListener != null)
				_contextNotifier.AddFrameworkInitializationListener(initializationListener);

			IWaitForFrameworkDestruction destructionListener = instance as IWaitForFrameworkDestruction;
			if (destructionListener != null)
				_contextNotifier.AddFrameworkDestructionListener(destructionListener);
		}

		readonly IContextNotifer _contextNotifier;
	}
}
