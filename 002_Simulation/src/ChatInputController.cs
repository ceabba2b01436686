/*
 * Drives one chat input view. It applies content events to the field, recolours the field for the
 * current channel, opens it on a button or slash key, and submits or bubbles its text.
 * BeginChatInput and EndChatInput work as a pair: Begin saves the shortcut mode and the
 * input-enabled flag and then overrides them, and End restores both and keeps the unsent text for
 * the next Begin. SetChatInput must run before any other method, since every method reads the view
 * through GetChatInput.
 */
using Svelto.IoC;
using UnityEngine;

internal sealed class ChatInputController
{
    /// <summary>
    /// Holds UICamera.inputHasFocus from the previous UpdateInputFocus call, so a key pressed on
    /// the same frame that focus is released cannot reopen the input at once.
    /// </summary>
    private bool _hadInputFocus;
    /// <summary>
    /// Text left in the field when input ended; it is put back on the next BeginChatInput and is
    /// null until the first EndChatInput.
    /// </summary>
    private string _savedText;
    private ShortCutMode _previousShortCutMode;
    private bool _wasVisibilityEnabled;
    private ChatInputView _chatInput;
    private ShortCutService _shortCutService;
    private VisibilityState _inputService;

    public void SetChatInput(ChatInputView chatInput)
    {
        _chatInput = chatInput;
    }

    private ChatInputView GetChatInput()
    {
        return _chatInput;
    }

    [Inject]
    internal ShortCutService ShortCutService
    {
        private get { return _shortCutService; }
        set { _shortCutService = value; }
    }

    [Inject]
    internal VisibilityState InputService
    {
        private get { return _inputService; }
        set { _inputService = value; }
    }

    public void HandleChatEvent(ContentKey key)
    {
        switch (key.GetKind())
        {
            case ContentKey.ContentKind.SetText:
                GetChatInput().input.value = key.GetPayloadText();
                break;
            case ContentKey.ContentKind.ClearText:
                GetChatInput().input.value = string.Empty;
                break;
            case ContentKey.ContentKind.Select:
                GetChatInput().input.isSelected = true;
                break;
            case ContentKey.ContentKind.Deselect:
                GetChatInput().input.isSelected = false;
                break;
            case ContentKey.ContentKind.ChannelChanged:
                // The channel comes from the key's payload; any kind not listed in this switch is
                // ignored.
                ApplyChannelColour(key.GetAsRewardDefinition());
                break;
        }
    }

    internal void ApplyChannelColour(ChatChannel channel)
    {
        // A null channel falls back to the ChatColourKey.None colour.
        ChatColourKey colourKey = channel != null ? channel.GetColourKey() : ChatColourKey.None;
        Color colour = ChatColours.GetColour(colourKey);
        if (GetChatInput().placeholder != null)
        {
            UILabel label = GetChatInput().placeholder.placeholder;
            // Only the RGB values change; the placeholder keeps its own alpha, so an alpha of 0.5
            // stays 0.5.
            label.color = new Color(colour.r, colour.g, colour.b, label.color.a);
        }
        GetChatInput().input.activeTextColor = colour;
        GetChatInput().input.defaultColor = colour;
        GetChatInput().input.caretColor = colour;
        // Rebuilds the label so the new colours show without waiting for a text change.
        GetChatInput().input.UpdateLabel();
        // Deselecting and then reselecting a selected input runs its selection handling again with
        // the colours set above; an unselected input is left unselected.
        if (GetChatInput().input.isSelected)
        {
            GetChatInput().input.isSelected = false;
            GetChatInput().input.isSelected = true;
        }
    }

    internal void UpdateInputFocus()
    {
        // Tab is bubbled as TabPressed only while the field is selected, so Tab outside chat is
        // not reported here.
        if (Input.GetKeyDown(KeyCode.Tab) && GetChatInput().input.isSelected)
        {
            GetChatInput().Bubble(new ContentKey(ContentKey.ContentKind.TabPressed, null));
        }
        if (!UICamera.inputHasFocus && !_hadInputFocus)
        {
            bool slashPressed = Input.GetKeyDown(KeyCode.Slash) || Input.GetKeyDown(KeyCode.KeypadDivide);
            // Opens the field on the bound button or on either slash key; only the slash keys also
            // put the looked-up starting text into the field.
            if (InputSystem.GetInstance().GetButtonDown(ObfuscatedStrings.GetString(1517073812)) || slashPressed)
            {
                GetChatInput().input.isSelected = true;
                if (slashPressed)
                {
                    GetChatInput().input.value = ObfuscatedStrings.GetString(1517073795);
                }
            }
        }
        // Saved last, so the next call compares against this frame's focus.
        _hadInputFocus = UICamera.inputHasFocus;
    }

    internal void BeginChatInput()
    {
        GetChatInput().Bubble(new ContentKey(ContentKey.ContentKind.InputStarted, null));
        GetChatInput().input.value = _savedText;
        // These values must be captured before they are overridden, because EndChatInput restores
        // exactly what is stored here; calling Begin twice without End would store the overridden
        // values instead.
        _previousShortCutMode = ShortCutService.GetShortCutMode();
        ShortCutService.SetShortCutMode(ShortCutMode.NoKeyboardInputAllowed);
        _wasVisibilityEnabled = InputService.IsEnabled;
        InputService.IsEnabled = false;
    }

    internal void EndChatInput()
    {
        // Keeps the unsent text for the next BeginChatInput before clearing the field.
        _savedText = GetChatInput().input.value;
        GetChatInput().input.value = string.Empty;
        ShortCutService.SetShortCutMode(_previousShortCutMode);
        InputService.IsEnabled = _wasVisibilityEnabled;
    }

    internal void SubmitChatText()
    {
        string text = GetChatInput().input.value;
        // Null or empty text bubbles EmptyMessage and leaves the field as it is; other text has
        // its symbols stripped and the field cleared before CHAT_SUBMIT carries the stripped text.
        if (!string.IsNullOrEmpty(text))
        {
            text = NGUIText.StripSymbols(text);
            GetChatInput().input.value = string.Empty;
            GetChatInput().Bubble(new ContentKey(ContentKey.ContentKind.CHAT_SUBMIT, text));
        }
        else
        {
            GetChatInput().Bubble(new ContentKey(ContentKey.ContentKind.EmptyMessage, null));
        }
    }
}
