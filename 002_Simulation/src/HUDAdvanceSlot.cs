/*
 * Shows a title and a value in either a normal or an indented layout, keeping both sets of labels
 * in sync.
 */
using UnityEngine;

public class HUDAdvanceSlot : MonoBehaviour
{
    public GameObject normal;
    public UILabel normalTitle;
    public UILabel normalValue;

    public GameObject indented;
    public UILabel indentedTitle;
    public UILabel indentedValue;

    public void SetIsIndented(bool a)
    {
        // Exactly one layout is active at a time; passing true shows the indented one.
        normal.SetActive(!a);
        indented.SetActive(a);
    }

    public void SetTitle(string a)
    {
        normalTitle.text = indentedTitle.text = a;
    }

    public void SetValue(string a)
    {
        normalValue.text = indentedValue.text = a;
    }
}
