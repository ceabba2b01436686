/// <summary>
/// Wraps a single UIWidget reference, set once in the constructor.
/// </summary>
internal sealed class WidgetHolder
{
    public UIWidget widget;

    public WidgetHolder(UIWidget widget)
    {
        this.widget = widget;
    }
}
