internal sealed class ChatHistoryService
{
	private ChatHistoryView _historyView;

	public void SetHistoryView(ChatHistoryView historyView)
	{
		_historyView = historyView;
	}
}
