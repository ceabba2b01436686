internal sealed class ChatFilterService
{
	private ChatFilterView _filterView;

	private ClanSearchContext _chatState;

	public void SetFilterView(ChatFilterView filterView)
	{
		_filterView = filterView;
	}

	public void SetChatState(ClanSearchContext chatState)
	{
		_chatState = chatState;
	}
}
