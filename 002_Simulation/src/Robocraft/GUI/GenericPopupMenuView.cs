using System.Collections.Generic;
using Svelto.SignalChain;
using UnityEngine;

namespace Robocraft.GUI
{
	internal sealed class GenericPopupMenuView : MonoBehaviour, IChainListener
	{
		public PopupMenuType popupMenu;

		public GameObject itemTemplate;

		public Transform itemContainer;

		private readonly List<GameObject> _items = new List<GameObject>();

		private PopupMenuBase _menu;

		internal void SetMenu(PopupMenuBase menu)
		{
			_menu = menu;
		}

		public void Listen(object message)
		{
			if (_menu != null)
			{
				_menu.OnMessage(message);
			}
		}

		public void OnButtonClicked()
		{
			Listen(new GenericComponentMessage(MessageType.ButtonClicked, string.Empty, UIButton.current.name));
		}

		private void Update()
		{
			if (_menu != null)
			{
				_menu.OnBackPressed();
			}
		}

		public void AddItem(string label, string itemName)
		{
			if (itemTemplate == null)
			{
				return;
			}
			GameObject item = Object.Instantiate(itemTemplate);
			item.name = itemName;
			item.transform.parent = itemContainer != null ? itemContainer : transform;
			UILabel itemLabel = item.GetComponentInChildren<UILabel>();
			if (itemLabel != null)
			{
				itemLabel.text = label;
			}
			item.SetActive(true);
			_items.Add(item);
		}

		public void ClearItems()
		{
			foreach (GameObject item in _items)
			{
				Object.Destroy(item);
			}
			_items.Clear();
		}

		public void SetPosition(Vector3 position)
		{
			transform.position = position;
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void DispatchGenericMessage(GenericComponentMessage message)
		{
			new SignalChain(transform).DeepBroadcast(message);
		}
	}
}
