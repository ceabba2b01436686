public class ControlSettings
{
	public ControlType controlType;

	public bool verticalStrafing;
}
