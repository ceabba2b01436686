/// <summary>
/// AI input: the two movement axes plus a pulseAR flag and a float fire1 value. It does not extend
/// IAIInputMovementWrapper.
/// </summary>
public interface IAIInputWrapper
{
	float horizontalAxis { get; set; }

	float forwardAxis { get; set; }

	bool pulseAR { get; set; }

	float fire1 { get; set; }
}
