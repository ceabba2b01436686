namespace Svelto.IoC
{
	interface IBinding
	{
		object GetInstance();
	}
}
