using System;
using UnityEngine;

internal sealed class GenericErrorDialogue : MonoBehaviour
{
    public GameObject graphicHolder;

    public UILabel title;

    public UILabel bodyText;

    public UILabel okButtonText;

    public UILabel cancelButtonText;

    public GenericErrorDialogueButton okButton;

    public GenericErrorDialogueButton cancelButton;

    public void Open(ErrorDialogData data)
    {
        title.text = data.GetTitle();
        bodyText.text = data.GetMessage();
        okButtonText.text = data.GetButtonText();
        okButton.onClicked = CloseThen(data.GetButtonAction());

        bool hasCancel = !string.IsNullOrEmpty(data.GetSecondButtonText());
        cancelButton.gameObject.SetActive(hasCancel);
        if (hasCancel)
        {
            cancelButtonText.text = data.GetSecondButtonText();
            cancelButton.onClicked = CloseThen(data.GetSecondButtonAction());
        }

        graphicHolder.SetActive(true);
    }

    public void Close()
    {
        graphicHolder.SetActive(false);
    }

    private Action CloseThen(Action action)
    {
        return delegate
        {
            Close();
            if (action != null)
            {
                action();
            }
        };
    }
}
