namespace Svelto.ECS
{
	public class NodeWithID : INode
	{
		public int ID
		{
			get { return _ID; }
		}

		internal void SetID(int ID)
		{
			_ID = ID;
		}

		int _ID;
	}
}
