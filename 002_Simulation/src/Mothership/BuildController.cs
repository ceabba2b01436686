namespace Mothership
{
	internal sealed class BuildController
	{
		private MothershipPropActivator _propActivator;

		internal void subscribe(MothershipPropActivator propActivator)
		{
			_propActivator = propActivator;
		}
	}
}
