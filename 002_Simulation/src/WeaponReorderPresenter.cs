/*
 * Drives a weapon reorder screen by linking a WeaponReorderView's buttons and cursor with the
 * weapon loadout and screen navigation. SetView must be called before Show, Tick or any button
 * event, because the buttons and cursor are taken from the view. Button state changes lead to
 * selecting, swapping, showing two slots traded, or a delete confirmation. SelectSlot turns swap
 * mode off and stores an index; a swap turns it back on. On hide, button listeners get the button
 * array in swap mode, and otherwise the delete listener gets the stored index.
 */
using System;
using UnityObject = UnityEngine.Object;

using Services;
using Simulation.Hardware.Weapons;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Ticker;
using System.Runtime.CompilerServices;
using Mothership;

internal sealed class WeaponReorderPresenter : IComponent, ITickable, IGuiScreenView
{
	WeaponReorderButton m_selectedButton;
	WeaponReorderCursor weaponCursor;
	WeaponReorderView weaponReorderView;
	WeaponReorderButton[] weaponBtns;
	int swapStartIndex;
	/// <summary>
	/// Starts true; only SelectSlot sets it false, and SwapWeapons sets it true again.
	/// </summary>
	bool swapMode = true;
	/// <summary>
	/// Both events start with empty lambdas, so Invoke works without listeners.
	/// </summary>
	Action<WeaponReorderButton[]> weaponButtonChangeState = buttons => { };
	Action<int> weaponDelete = key => { };

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddButtonsListener(Action<WeaponReorderButton[]> listener)
	{
		weaponButtonChangeState += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveButtonsListener(Action<WeaponReorderButton[]> listener)
	{
		weaponButtonChangeState -= listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddDeleteListener(Action<int> listener)
	{
		weaponDelete += listener;
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveDeleteListener(Action<int> listener)
	{
		weaponDelete -= listener;
	}

	ScreenOpenResult IGuiScreenView.Show()
	{
		RefreshButtons();
		weaponReorderView.Show();
		return ScreenOpenResult.Success;
	}

	bool IGuiScreenView.Hide()
	{
		// A pending delete on the last selected button is cancelled before the screen closes.
		if (m_selectedButton != null)
		{
			m_selectedButton.CancelDelete();
		}
		weaponCursor.Deactivate();
		HideView();
		weaponReorderView.Hide();
		return true;
	}

	/// <summary>
	/// The back button is handled only while the view is active.
	/// </summary>
	bool IGuiScreenView.HandleBackButton()
	{
		return IsActive();
	}

	[Inject]
	internal ItemNameProvider ItemLabels { private get; set; }

	[Inject]
	internal GameSessionState ScreenNavigator { private get; set; }

	[Inject]
	internal WeaponOrderManager LoadoutProvider { private get; set; }

	[Inject]
	internal InputMaskService InputService { private get; set; }

	public GuiScreens GetScreenType()
	{
		return GuiScreens.ManageLoadoutScreen;
	}

	public TopBarStyle GetTopBarStyle()
	{
		return TopBarStyle.OffScreen;
	}
	
	public ShortCutMode GetShortCutMode()
	{ 
		return ShortCutMode.OnlyEsc;
	}

	public bool Darkened()
	{
		return true;
	}

	public bool IsForceRendering()
	{
		return false;
	}

	public void SetVisible(bool visible)
	{
	}

	public bool IsStackable()
	{
		return false;
	}

	public ScreenLayer GetLayer()
	{
		return ScreenLayer.Default;
	}

	public bool IsActive()
	{
		if (weaponReorderView == null)
		{
			return false;
		}
		return weaponReorderView.IsActive();
	}

	public void Tick(float dt)
	{
		// Acts only when the cancel input is allowed and its button was pressed this frame.
		if (InputService.IsInputAllowed(InputMask.UserInputCategory.BuildModeInputAxis, (int)BuildModeInput.CancelInput) &&
			InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517086415)))
		{
			// Switches to the loadout screen when in build mode with a nonzero previous screen, or
			// when this view is already active.
			if ((ScreenNavigator.CurrentScreenID == GuiScreens.BuildMode && (int)ScreenNavigator.LastScreenID != 0) ||
				IsActive())
			{
				ScreenNavigator.SwitchGuiScreen(GuiScreens.ManageLoadoutScreen);
			}
		}
	}

	public void SetView(WeaponReorderView view)
	{
		weaponReorderView = view;
		weaponBtns = view.buttons;
		weaponCursor = view.weaponCursor;
	}

	/// <summary>
	/// The given index becomes swapStartIndex and is used later both for the cursor sprite and by
	/// HideView.
	/// </summary>
	public void SelectSlot(int loadoutEntityWeaponIndex)
	{
		swapMode = false;
		swapStartIndex = loadoutEntityWeaponIndex;
		string weaponSpriteName = ItemLabels.GetWeaponSpriteName(swapStartIndex);
		weaponCursor.ShowSpriteAndActivate(weaponSpriteName);
		ScreenNavigator.ShowScreen(GuiScreens.ManageLoadoutScreen);
	}

	public void OnSlotChanged(int itemDescriptorKey)
	{
		// Always redraws the first button, index 0, with the new item.
		SetButtonWeaponImageAndColor(weaponBtns[0], itemDescriptorKey);
		weaponButtonChangeState.Invoke(weaponBtns);
	}

	public void OnButtonPressed(ButtonType buttonType)
	{
		switch (buttonType)
		{
			case ButtonType.WeaponReorderDeleteConfirm:
				// Relies on m_selectedButton, which OnButtonStateChanged sets. After the delete,
				// the buttons are reloaded from the loadout.
				weaponDelete.Invoke(m_selectedButton.itemDescriptorKey);
				UpdateSelectionInfo();
				weaponReorderView.HideConfirmDeleteDialog();
				break;
			case ButtonType.Confirm:
				ScreenNavigator.CloseCurrentScreen(true);
				break;
			case ButtonType.WeaponReorderDeleteCancel:
				m_selectedButton.CancelDelete();
				weaponReorderView.HideConfirmDeleteDialog();
				break;
			default:
				break;
		}
	}

	public void OnButtonStateChanged(WeaponReorderButton button)
	{
		// Stored before branching, so a later confirm or cancel acts on this button.
		m_selectedButton = button;
		switch (button.buttonState)
		{
			case WeaponReorderButton.ButtonState.SelectedWeapon:
				ClearSelection(button);
				break;
			case WeaponReorderButton.ButtonState.WeaponToSwap:
				SwapWeapons(button);
				break;
			case WeaponReorderButton.ButtonState.EmptySlot:
				GoToSlotBrowser(button);
				break;
			case WeaponReorderButton.ButtonState.WeaponToDelete:
				GoToConfirmDelete(button);
				break;
			default:
				break;
		}
	}

	void GoToConfirmDelete(WeaponReorderButton weaponReorderButton)
	{
		var itemDescriptor = weaponReorderButton.itemDescriptorKey;
		int itemCategory;
		int itemSize;
		EntityGroupMapper.GetItemCategoryAndItemSize(itemDescriptor, out itemCategory, out itemSize);

		// The localized category-and-size text is placed into the warning message shown in the
		// dialog.
		var weaponCategoryAndSize = StringTableBase<StringTable>.Instance.GetString(
			string.Format(ObfuscatedStrings.GetString(1517047606), ((ItemCategory)itemCategory).ToString(), ((ItemSize)itemSize).ToString()));
		var warningMessageKey = StringTableBase<StringTable>.Instance.GetReplaceString(ObfuscatedStrings.GetString(1517047590),
							ObfuscatedStrings.GetString(1517047550), weaponCategoryAndSize);

		weaponReorderView.ShowConfirmDeleteDialog(warningMessageKey);
	}

	void SwapWeapons(WeaponReorderButton weaponReorderButton)
	{
		// Ends a slot selection: the button is drawn with swapStartIndex as its item key, the
		// cursor is hidden and swap mode is restored.
		if (!swapMode)
		{
			SetButtonWeaponImageAndColor(weaponReorderButton, swapStartIndex);
			weaponCursor.Deactivate();
			swapMode = true;
		}

		ClearSelection(weaponReorderButton);
	}

	void GoToSlotBrowser(WeaponReorderButton weaponReorderButton)
	{
		// Trades the shown items between the pressed button and the one at its newIndex. Example:
		// pressed index 1 with newIndex 3 means button 3 shows the pressed key, button 1 shows
		// button 3's key, and the highlight moves to button 3.
		var swapIndex = weaponReorderButton.newIndex;
		var button = weaponBtns[swapIndex];
		var buttonItemDescriptorKey = button.itemDescriptorKey;
		var itemDescriptorKey = weaponReorderButton.itemDescriptorKey;
		SetButtonWeaponImageAndColor(button, itemDescriptorKey);
		SetButtonWeaponImageAndColor(weaponReorderButton, buttonItemDescriptorKey);
		ClearSelection(button);
	}

	void RefreshButtons()
	{
		UpdateSelectionInfo();
		ClearSelection(null);
		// The cursor is hidden only when the stored index is 0.
		if (swapStartIndex == 0)
		{
			weaponCursor.Deactivate();
		}
	}

	void UpdateSelectionInfo()
	{
		var loadout = LoadoutProvider.GetWeaponList();
		// Button i gets loadout entry i as its index and item key.
		for (int index = 0; index < weaponBtns.Length; index++)
		{
			var itemDescriptor = loadout.GetItemDescriptorKeyByIndex(index);
			var weaponReorderButton = weaponBtns[index];
			weaponReorderButton.index = index;
			weaponReorderButton.itemDescriptorKey = itemDescriptor;
			SetButtonWeaponImageAndColor(weaponReorderButton, itemDescriptor);
		}
	}

	void ClearSelection(WeaponReorderButton weaponReorderButton)
	{
		for (int i = 0; i < weaponBtns.Length; ++i)
		{
			WeaponReorderButton button = weaponBtns[i];
			// A null argument selects the first button: at i = 0 it becomes button 0, which is
			// then highlighted and every other button cleared. A button not in the array leaves
			// none selected.
			if (weaponReorderButton == null)
			{
				weaponReorderButton = button;
			}
			if (weaponReorderButton == button)
			{
				weaponReorderButton.ShowSelectedSlot(true);
				weaponReorderView.HighlightButton(weaponReorderButton.gameObject);
			}
			else
			{
				weaponBtns[i].ShowSelectedSlot(false);
			}
		}
	}
	
	void SetButtonWeaponImageAndColor(WeaponReorderButton weaponReorderButton, int itemDescriptorKey)
	{
		// An item key of 0 means an empty slot.
		if (itemDescriptorKey == 0)
		{
			weaponReorderButton.ShowEmptyWeaponSlot();
		}
		else
		{
			int itemCategory;
			int itemSize;
			EntityGroupMapper.GetItemCategoryAndItemSize(itemDescriptorKey, out itemCategory, out itemSize);
			var category = StringTableBase<StringTable>.Instance.GetString(string.Format(ObfuscatedStrings.GetString(1517047606), ((ItemCategory)itemCategory).ToString(), ((ItemSize)itemSize).ToString()));
			var weaponSprite = ItemLabels.GetWeaponSpriteName(itemCategory, itemSize);
			// The localized category string is passed as the third argument of ShowWeaponSlot.
			var textColor = category;
			weaponReorderButton.ShowWeaponSlot(itemDescriptorKey, weaponSprite, textColor);
		}
	}

	void HideView()
	{
		if (swapMode)
		{
			weaponButtonChangeState.Invoke(weaponBtns);
		}
		else
		{
			weaponDelete.Invoke(swapStartIndex);
		}
	}
}
