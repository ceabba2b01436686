internal interface MinimapRendererComponent
{
    WeaponStats[] parameters { get; }
}
