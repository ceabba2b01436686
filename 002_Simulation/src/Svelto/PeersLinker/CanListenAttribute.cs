using System;

namespace Svelto.PeersLinker
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class CanListenAttribute : Attribute
	{
		public readonly Type notificationType;

		public CanListenAttribute(Type notificationType)
		{
			this.notificationType = notificationType;
		}
	}
}
