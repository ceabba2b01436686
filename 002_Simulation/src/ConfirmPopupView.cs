using System;
using UnityEngine;

internal sealed class ConfirmPopupView : ConfirmPopup
{
    private readonly GameObject popupObject;

    private bool isOpen;

    private Action onClosed = delegate()
    {
    };

    public ConfirmPopupView(GameObject popupObject)
    {
        this.popupObject = popupObject;
        this.popupObject.SetActive(false);
    }

    public void Open(string address)
    {
        this.isOpen = true;
        this.popupObject.SetActive(true);
    }

    public void Close()
    {
        if (!this.isOpen)
        {
            return;
        }
        this.isOpen = false;
        this.popupObject.SetActive(false);
        this.onClosed();
    }

    public bool IsOpen()
    {
        return this.isOpen;
    }

    public void AddCloseListener(Action listener)
    {
        this.onClosed += listener;
    }

    public void RemoveCloseListener(Action listener)
    {
        this.onClosed -= listener;
    }
}
