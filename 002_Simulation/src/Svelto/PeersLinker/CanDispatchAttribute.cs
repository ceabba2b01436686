using System;

namespace Svelto.PeersLinker
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class CanDispatchAttribute : Attribute
	{
		public readonly Type notificationType;

		public CanDispatchAttribute(Type notificationType)
		{
			this.notificationType = notificationType;
		}
	}
}
