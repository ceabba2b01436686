namespace Mothership.Recycler
{
	internal sealed class RecyclerActionMessage
	{
		public RecyclerActionType actionType;

		public RecyclerActionType ActionType
		{
			get
			{
				return actionType;
			}
		}
	}
}
