/*
 * Immutable description of an error dialog: a title, a message and up to two buttons, each with
 * text and an action. Setters are private, so values are fixed at construction. The public
 * constructors chain from the most arguments down to the two-argument one, and each adds its own
 * values after the shorter one has run.
 */
using System;

sealed class ErrorDialogData
{
    /// <summary>
    /// Leaves every field null, including the button text that the other constructors give a
    /// default.
    /// </summary>
    public ErrorDialogData()
    {
    }

    public ErrorDialogData(string title, string message, string buttonText, string secondButtonText, Action buttonAction, Action secondButtonAction)
        : this(title, message, buttonText, buttonAction)
    {
        SetSecondButtonText(secondButtonText);
        SetSecondButtonAction(secondButtonAction);
    }

    public ErrorDialogData(string title, string message, string buttonText, Action buttonAction)
        : this(title, message, buttonText)
    {
        // The button action stays null unless this constructor or the six-argument one is used.
        SetButtonAction(buttonAction);
    }

    public ErrorDialogData(string title, string message, string buttonText)
        : this(title, message)
    {
        // Overwrites the default text set by the two-argument constructor.
        SetButtonText(buttonText);
    }

    public ErrorDialogData(string title, string message)
    {
        SetTitle(title);
        SetMessage(message);
        // The default button text is looked up in the string table, so a dialog built with only a
        // title and message still shows a button label.
        SetButtonText(StringTableBase<StringTable>.Instance.GetString(ObfuscatedStrings.GetString(1517075777)));
        SetSecondButtonText(null);
        SetSecondButtonAction(null);
    }

    public string GetTitle()
    {
        return _title;
    }

    void SetTitle(string value)
    {
        _title = value;
    }

    public string GetMessage()
    {
        return _message;
    }

    void SetMessage(string value)
    {
        _message = value;
    }

    public string GetButtonText()
    {
        return _buttonText;
    }

    void SetButtonText(string value)
    {
        _buttonText = value;
    }

    public string GetSecondButtonText()
    {
        return _secondButtonText;
    }

    void SetSecondButtonText(string value)
    {
        _secondButtonText = value;
    }

    public Action GetButtonAction()
    {
        return _buttonAction;
    }

    void SetButtonAction(Action value)
    {
        _buttonAction = value;
    }

    public Action GetSecondButtonAction()
    {
        return _secondButtonAction;
    }

    void SetSecondButtonAction(Action value)
    {
        _secondButtonAction = value;
    }

    string _title;
    string _message;
    string _buttonText;
    string _secondButtonText;
    Action _buttonAction;
    Action _secondButtonAction;
}
