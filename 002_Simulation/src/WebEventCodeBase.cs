/*
 * Base for types that name a web services event code; GetEventCodeValue casts the code to byte
 * before widening it to int, so the value is always between 0 and 255.
 */
using Services.Web.Photon;

internal abstract class WebEventCodeBase
{
    public abstract WebServicesEventCode GetEventCode();

    public int GetEventCodeValue()
    {
        return (byte)GetEventCode();
    }
}
