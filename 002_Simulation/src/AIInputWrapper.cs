public class AIInputWrapper : CubeVisual, IAIInputWrapper
{
	float IAIInputWrapper.horizontalAxis
	{
		get { return horizontalAxis; }
		set { horizontalAxis = value; }
	}

	float IAIInputWrapper.forwardAxis
	{
		get { return forwardAxis; }
		set { forwardAxis = value; }
	}

	bool IAIInputWrapper.pulseAR
	{
		get { return pulseAR; }
		set { pulseAR = value; }
	}

	float IAIInputWrapper.fire1
	{
		get { return fire1; }
		set { fire1 = value; }
	}
}
