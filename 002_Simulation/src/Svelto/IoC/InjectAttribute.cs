using System;

namespace Svelto.IoC
{
	[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
	public class InjectAttribute : Attribute
	{
	}
}
