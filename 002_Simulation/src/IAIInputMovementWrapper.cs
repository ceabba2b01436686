/// <summary>
/// An AI-facing pair of movement axes, both floats that can be read and written.
/// </summary>
public interface IAIInputMovementWrapper
{
	float horizontalAxis { get; set; }

	float forwardAxis { get; set; }
}
