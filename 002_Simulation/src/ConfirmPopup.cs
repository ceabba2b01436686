using System;

internal interface ConfirmPopup
{
    void Open(string address);

    void Close();

    bool IsOpen();

    void AddCloseListener(Action listener);

    void RemoveCloseListener(Action listener);
}
