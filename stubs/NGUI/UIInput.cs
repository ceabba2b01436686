// Stand-in for NGUI's UIInput.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public delegate char OnValidate(string text, int charIndex, char addedChar);

    public static UIInput current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    public List<EventDelegate> onSubmit = new List<EventDelegate>();

    public OnValidate onValidate;

    public int characterLimit;

    public UILabel label;

    public Color activeTextColor = Color.white;

    public Color defaultColor = Color.white;

    public Color caretColor = Color.white;

    protected string mValue = string.Empty;

    public string value
    {
        get { return mValue; }
        set
        {
            string text = value ?? string.Empty;
            if (mValue == text)
            {
                return;
            }
            mValue = text;
            UpdateLabel();
            Notify(onChange);
        }
    }

    public bool isSelected
    {
        get { return UICamera.selectedObject == gameObject; }
        set
        {
            if (value)
            {
                UICamera.selectedObject = gameObject;
            }
            else if (isSelected)
            {
                UICamera.selectedObject = null;
            }
            UpdateLabel();
        }
    }

    public void UpdateLabel()
    {
        if (label == null)
        {
            return;
        }
        label.text = mValue;
        label.color = isSelected ? activeTextColor : defaultColor;
    }

    public void Insert(string text)
    {
        if (text == null)
        {
            return;
        }
        System.Text.StringBuilder builder = new System.Text.StringBuilder(mValue);
        foreach (char c in text)
        {
            if (characterLimit > 0 && builder.Length >= characterLimit)
            {
                break;
            }
            char accepted = onValidate != null ? onValidate(builder.ToString(), builder.Length, c) : c;
            if (accepted != '\0')
            {
                builder.Append(accepted);
            }
        }
        value = builder.ToString();
    }

    public void Submit()
    {
        Notify(onSubmit);
        foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
        {
            behaviour.SendEngineMessage("OnSubmit");
        }
    }

    private void Notify(List<EventDelegate> list)
    {
        UIInput previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(list);
        }
        finally
        {
            current = previous;
        }
    }
}
