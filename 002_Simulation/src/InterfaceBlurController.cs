/// <summary>
/// Switches the blur effects on or off, doing nothing while no BlurEffect is assigned.
/// </summary>
internal sealed class InterfaceBlurController
{
    public InterfaceBlurEffect BlurEffect;

    public InterfaceBlurController()
    {
    }

    public void SetBlurEnabled(bool a_enable)
    {
        if (BlurEffect != null)
        {
            BlurEffect.EnableEffects(a_enable);
        }
    }
}
