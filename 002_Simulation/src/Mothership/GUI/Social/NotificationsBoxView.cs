using Robocraft.GUI;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.GUI.Social
{
	internal sealed class NotificationsBoxView : MonoBehaviour, IChainRoot
	{
		public NotificationsBoxType notificationsBoxType;

		public GameObject alertObject;

		private string _name;

		private ComponentMessageHandler _controller;

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public void SetViewName(string viewName)
		{
			_name = viewName;
		}

		public void InjectController(ComponentMessageHandler controller)
		{
			_controller = controller;
		}

		public void Listen(object message)
		{
			if (_controller != null)
			{
				_controller.HandleMessage(message);
			}
		}

		public void ShowAlert(bool show)
		{
			if (alertObject != null)
			{
				alertObject.SetActive(show);
			}
		}

		public void BroadcastGenericMessage(GenericComponentMessage message)
		{
			new SignalChain(base.transform).Broadcast(message);
		}
	}
}
