/// <summary>
/// Immutable value pairing a name and tooltip text with a player role, all fixed by the
/// constructor.
/// </summary>
internal struct ResourceRef
{
	public readonly string Name;
	public readonly string Tooltip;
	public readonly PlayerRole Role;
	public ResourceRef(string name, string tooltip, PlayerRole role)
	{
		this.Name = name;
		this.Tooltip = tooltip;
		this.Role = role;
	}
}
