namespace Svelto.DataStructures
{
	public class WeakReference<T> where T : class
	{
		public WeakReference(T target)
		{
			_reference = new System.WeakReference(target);
		}

		public bool IsValid
		{
			get { return _reference.IsAlive; }
		}

		public T Target
		{
			get { return _reference.Target as T; }
			set { _reference.Target = value; }
		}

		readonly System.WeakReference _reference;
	}
}
