/*
 * Binds a chat event router to the shared cache for event dispatch.
 */
using ChatServiceLayer.Photon;

sealed class ChatEventDispatcher : EventDispatcherBase<ChatEventCode>
{
	public ChatEventDispatcher(ChatEventRouter a) : base(a, CacheHub.Instance().GetCache()) {}
}
