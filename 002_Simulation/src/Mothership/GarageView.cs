using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership
{
	internal sealed class GarageView : MonoBehaviour, IInjectionListener, IChainListener
	{
		public GameObject garageSlotPrefab;

		public Transform garageSlotParent;

		public Transform garageSlotPosition;

		public UIWidget garageSlotWidthSpriteHelper;

		public UISprite arrowSprite;

		public int Margin;

		public UISlider slider;

		public UIButton leftArrowButton;

		public UIButton rightArrowButton;

		public GameObject addNewGarageSlotObject;

		public GameObject buyNewRobotSlotObject;

		public UILabel slotLimitLabel;

		internal GaragePurchasePresenter garagePurchase;

		private float _scrollSpeed;

		[Inject]
		internal GarageSlotsLogic garageSlotsLogic { private get; set; }

		[Inject]
		internal IContainer container { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			new GaragePurchasePresenter(this, container);
			garageSlotsLogic.SetView(this);
		}

		void IChainListener.Listen(object message)
		{
			if (message is int)
			{
				garageSlotsLogic.OnSlotSelected((uint)(int)message);
			}
			else if (message is string)
			{
				garageSlotsLogic.OnSlotRenamed((string)message);
			}
		}

		public void OnBuySlotClicked()
		{
			garagePurchase.TryPurchase();
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public void ShowAddNewGarageSlotObject(Vector3 position, int slotIndex)
		{
			ShowAt(addNewGarageSlotObject, position);
		}

		public void HideAddNewGarageSlotObject()
		{
			addNewGarageSlotObject.SetActive(false);
		}

		public void ShowBuyNewRobotSlotObject(Vector3 position, int slotIndex)
		{
			ShowAt(buyNewRobotSlotObject, position);
		}

		public void HideBuyNewRobotSlotObject()
		{
			buyNewRobotSlotObject.SetActive(false);
		}

		private static void ShowAt(GameObject slotObject, Vector3 position)
		{
			slotObject.SetActive(true);
			slotObject.transform.localPosition = position;
			slotObject.transform.localScale = Vector3.one;
		}

		public void SetSliderOnChangeCallback(EventDelegate callback)
		{
			slider.onChange.Clear();
			slider.onChange.Add(callback);
		}

		public void SetArrowButtonCallbacks(EventDelegate onLeft, EventDelegate onRight)
		{
			leftArrowButton.onClick.Clear();
			leftArrowButton.onClick.Add(onLeft);
			rightArrowButton.onClick.Clear();
			rightArrowButton.onClick.Add(onRight);
		}

		public void SetScrollSpeed(float speed)
		{
			_scrollSpeed = speed;
		}

		private void OnScroll(float delta)
		{
			slider.value = slider.value - delta * _scrollSpeed;
		}

		public void ForceUpdateSliderValue(float value)
		{
			slider.value = value;
		}

		public void SetSlotLimitReached(bool limitReached, uint maxSlots)
		{
			UIButton buyButton = buyNewRobotSlotObject.GetComponentInChildren<UIButton>();
			if (buyButton != null)
			{
				buyButton.isEnabled = !limitReached;
			}
			if (slotLimitLabel != null)
			{
				slotLimitLabel.gameObject.SetActive(limitReached);
				slotLimitLabel.text = maxSlots.ToString();
			}
		}

		public void SetLeftArrowActive(Vector3 position, bool active)
		{
			leftArrowButton.transform.localPosition = position;
			leftArrowButton.gameObject.SetActive(true);
			leftArrowButton.isEnabled = active;
		}

		public void SetRightArrowActive(Vector3 position)
		{
			rightArrowButton.transform.localPosition = position;
			rightArrowButton.gameObject.SetActive(true);
		}

		public void HideArrows()
		{
			leftArrowButton.gameObject.SetActive(false);
			rightArrowButton.gameObject.SetActive(false);
		}
	}
}
