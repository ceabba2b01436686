/*
 * Sets up the chat UI under a root object. It binds and builds four chat services, finds their
 * views among the chat view's children, injects each view and hands it to its service. The shared
 * chat presenter is then attached to the chat view, given a channel-tags state built from its
 * channel registry, and hidden. The filter service receives that same state, so SetChatState must
 * run after ChatState is assigned.
 */
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class ChatModuleInstaller : ViewInstaller
{
	[Inject]
	internal IGameObjectFactory GameObjectFactory { private get; set; }

	[Inject]
	internal IContainer Container { private get; set; }

	[Inject]
	internal SocialChatBase ChatPresenter { private get; set; }

	public void Install(GameObject root)
	{
		Container.BindSelf<ChatInputController>();
		Container.BindSelf<ChatHistoryService>();
		Container.BindSelf<ChatFilterService>();
		Container.BindSelf<ChatChannelTagPresenter>();

		ChatFilterService filter = Container.Build<ChatFilterService>();
		ChatInputController input = Container.Build<ChatInputController>();
		ChatHistoryService history = Container.Build<ChatHistoryService>();
		ChatChannelTagPresenter channelTags = Container.Build<ChatChannelTagPresenter>();

		// Passing true makes GetComponentInChildren also search inactive objects, so views under
		// hidden parents are still found.
		ChatView chatView = Container.Inject<ChatView>(root.GetComponentInChildren<ChatView>(true));
		ChatFilterView filterView = Container.Inject<ChatFilterView>(chatView.GetComponentInChildren<ChatFilterView>(true));
		ChatInputView inputView = Container.Inject<ChatInputView>(chatView.GetComponentInChildren<ChatInputView>(true));
		ChatHistoryView historyView = Container.Inject<ChatHistoryView>(chatView.GetComponentInChildren<ChatHistoryView>(true));
		ChatChannelTagView tagView = Container.Inject<ChatChannelTagView>(chatView.GetComponentInChildren<ChatChannelTagView>(true));

		filter.SetFilterView(filterView);
		input.SetChatInput(inputView);
		history.SetHistoryView(historyView);
		channelTags.SetTagView(tagView);

		ChatPresenter.Attach(chatView);
		// A new ChannelTagsController replaces any earlier state on every Install, and the filter
		// service is given this instance on the next line.
		ChatPresenter.ChatState = new ChannelTagsController(ChatPresenter.ChannelRegistry);
		filter.SetChatState(ChatPresenter.ChatState);
		ChatPresenter.HideSocialView();
	}
}
