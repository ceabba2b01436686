// Stand-in for NGUI's NGUITools.
using UnityEngine;

public static class NGUITools
{
    public static void BringForward(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
        if (panels.Length == 0)
        {
            return;
        }
        int highestOther = int.MinValue;
        foreach (UIPanel panel in UIPanel.list)
        {
            if (panel != null && !panel.transform.IsChildOf(go.transform) && panel.depth > highestOther)
            {
                highestOther = panel.depth;
            }
        }
        int lowestOwn = int.MaxValue;
        foreach (UIPanel panel in panels)
        {
            if (panel.depth < lowestOwn)
            {
                lowestOwn = panel.depth;
            }
        }
        if (highestOther == int.MinValue || lowestOwn > highestOther)
        {
            return;
        }
        int shift = highestOther - lowestOwn + 1;
        foreach (UIPanel panel in panels)
        {
            panel.depth += shift;
        }
    }
}
