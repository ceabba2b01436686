using System;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class WeaponReorderView : MonoBehaviour, IInjectionListener, IChainListener
{
    public WeaponReorderButton[] buttons;
    public WeaponReorderCursor weaponCursor;
    public GameObject selectionHighlight;
    public GameObject confirmDeleteDialog;
    public UILabel confirmDeleteLabel;

    [Svelto.IoC.Inject]
    internal WeaponReorderPresenter Presenter { private get; set; }

    void IInjectionListener.OnDependenciesInjected()
    {
        Presenter.SetView(this);
    }

    void IChainListener.Listen(object message)
    {
        if (message is ButtonType)
        {
            Presenter.OnButtonPressed((ButtonType)message);
        }
        else if (message is int)
        {
            WeaponReorderButton button = buttons[(int)message];
            button.newIndex = Array.FindIndex(buttons, other => other.isSelected);
            Presenter.OnButtonStateChanged(button);
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        HideConfirmDeleteDialog();
        gameObject.SetActive(false);
    }

    public bool IsActive()
    {
        return gameObject.activeInHierarchy;
    }

    public void HighlightButton(GameObject button)
    {
        if (selectionHighlight == null || button == null)
        {
            return;
        }
        selectionHighlight.transform.position = button.transform.position;
        selectionHighlight.SetActive(true);
    }

    public void ShowConfirmDeleteDialog(string message)
    {
        if (confirmDeleteLabel != null)
        {
            confirmDeleteLabel.text = message;
        }
        if (confirmDeleteDialog != null)
        {
            confirmDeleteDialog.SetActive(true);
        }
    }

    public void HideConfirmDeleteDialog()
    {
        if (confirmDeleteDialog != null)
        {
            confirmDeleteDialog.SetActive(false);
        }
    }
}
