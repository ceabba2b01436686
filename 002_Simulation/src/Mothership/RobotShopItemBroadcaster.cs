/*
 * On click, sends an ItemMessage holding the inspector-set messageType and the assigned sendValue
 * through a Svelto SignalChain rooted at listener.
 */
using UnityEngine;
using Svelto.SignalChain;

namespace Mothership
{
	internal sealed partial class RobotShopItemBroadcaster : MonoBehaviour 
	{

		public ItemAction messageType;

		private Transform _listener;
		private int _sendValue;

		public Transform listener 
		{
			get { return _listener; }
			set { _listener = value; }
		}

		public int sendValue
		{
			get { return _sendValue; }
			set { _sendValue = value; }
		}

		public void OnClick()
		{
			new SignalChain(listener).Send<ItemMessage> (new ItemMessage (messageType, sendValue));
		}

		/// <summary>
		/// Both fields are set only by the constructor, since the setters are private.
		/// </summary>
		internal sealed class ItemMessage
		{
			private ItemAction _kind;
			private int _value;

			public ItemMessage(ItemAction a, int b)
			{
				SetKind(a);
				SetValue(b);
			}

			public ItemAction Kind()
			{
				return _kind;
			}

			private void SetKind(ItemAction a)
			{
				_kind = a;
			}

			public int Value()
			{
				return _value;
			}

			private void SetValue(int a)
			{
				_value = a;
			}
		}
	}
}
