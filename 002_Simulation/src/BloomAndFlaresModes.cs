/// <summary>
/// Three settings, HDROn, HDROff and Off, numbered 0 to 2 by default.
/// </summary>
public enum BloomAndFlaresModes{
    HDROn,
    HDROff,
    Off
}
