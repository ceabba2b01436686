// The garage scene's weapon order screen, hidden until shown: its five weapon buttons (each one's click sends its index to
// the view), the cursor that carries a new weapon, the selection highlight and the delete confirmation with its label and
// its confirm and cancel buttons (sending their button types to the view).
using UnityEngine;
using static SceneObjects;

public static class GarageSceneWeaponOrder
{
    public static void Load(GameObject context)
    {
        Add<WeaponReorderView>(context, view =>
        {
            view.buttons = new WeaponReorderButton[Services.WeaponOrder.MAX_WEAPON_CATEGORY_PER_MACHINE];
            for (int i = 0; i < view.buttons.Length; i++)
            {
                view.buttons[i] = Widget<WeaponReorderButton>(view.gameObject, "Weapon" + i);
                UIButtonBroadcasterInt click = view.buttons[i].gameObject.AddComponent<UIButtonBroadcasterInt>();
                click.listener = view.transform;
                click.sendValue = i;
            }
            view.weaponCursor = Widget<WeaponReorderCursor>(view.gameObject, "Cursor");
            view.weaponCursor.weaponSprite = Widget<UISprite>(view.weaponCursor.gameObject, "Sprite");
            view.selectionHighlight = Child(view.gameObject, "SelectionHighlight");
            view.confirmDeleteDialog = Child(view.gameObject, "ConfirmDelete");
            view.confirmDeleteLabel = Widget<UILabel>(view.confirmDeleteDialog, "Label");
            GarageScene.SignalButton(view.confirmDeleteDialog, "Confirm", view.transform, ButtonType.WeaponReorderDeleteConfirm);
            GarageScene.SignalButton(view.confirmDeleteDialog, "Cancel", view.transform, ButtonType.WeaponReorderDeleteCancel);
        }).gameObject.SetActive(false);
    }
}
