using UnityEngine;

internal sealed class WeaponReorderButton : MonoBehaviour
{
    public enum ButtonState
    {
        Disabled,
        EmptySlot,
        SelectedWeapon,
        WeaponToSwap,
        WeaponToDelete
    }

    public static class State
    {
        public const ButtonState Disabled = ButtonState.Disabled;
    }

    public int index;
    public int newIndex;
    public int itemDescriptorKey;
    public ButtonState buttonState;
    public string weaponSpriteName;
    public int weaponCategory;
    public bool isSelected;
    public string weaponLabel;

    public void ShowWeaponSlot(int descriptorKey, string spriteName, int category)
    {
        itemDescriptorKey = descriptorKey;
        weaponSpriteName = spriteName;
        weaponCategory = category;
        buttonState = isSelected ? ButtonState.SelectedWeapon : ButtonState.WeaponToSwap;
    }

    public void ShowWeaponSlot(int descriptorKey, string spriteName, string label)
    {
        int category;
        int size;
        EntityGroupMapper.GetItemCategoryAndItemSize(descriptorKey, out category, out size);
        weaponLabel = label;
        ShowWeaponSlot(descriptorKey, spriteName, category);
    }

    public void ShowEmptyWeaponSlot()
    {
        itemDescriptorKey = 0;
        weaponSpriteName = null;
        buttonState = ButtonState.EmptySlot;
    }

    public void ShowSelectedSlot(bool selected)
    {
        isSelected = selected;
        if (buttonState != ButtonState.EmptySlot && buttonState != ButtonState.Disabled)
            buttonState = selected ? ButtonState.SelectedWeapon : ButtonState.WeaponToSwap;
    }

    public void CancelDelete()
    {
        if (buttonState == ButtonState.WeaponToDelete)
            buttonState = isSelected ? ButtonState.SelectedWeapon : ButtonState.WeaponToSwap;
    }
}
