/// <summary>
/// Visibility scopes Mothership, All, Tutorial and None, numbered 0 to 3.
/// </summary>
public enum BuildVisibility {
    Mothership,
    All,
    Tutorial,
    None
}
