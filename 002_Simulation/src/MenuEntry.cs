/*
 * Plain mutable record of a menu entry's integer ID, title, description and icon texture. The
 * constructor sets each value through its setter, and no value is checked, so null strings or a
 * null icon are stored exactly as given.
 */
using UnityEngine;

internal sealed class MenuEntry
{
    private int _id;
    private string _title;
    private string _description;
    private Texture2D _icon;

    public MenuEntry(int id, string title, string description, Texture2D icon)
    {
        SetId(id);
        SetTitle(title);
        SetDescription(description);
        SetIcon(icon);
    }

    public int GetId()
    {
        return _id;
    }

    public void SetId(int id)
    {
        _id = id;
    }

    public string GetTitle()
    {
        return _title;
    }

    public void SetTitle(string title)
    {
        _title = title;
    }

    public string GetDescription()
    {
        return _description;
    }

    public void SetDescription(string description)
    {
        _description = description;
    }

    public Texture2D GetIcon()
    {
        return _icon;
    }

    public void SetIcon(Texture2D icon)
    {
        _icon = icon;
    }
}
