internal sealed class MachineInputState : IRangedItem
{
    public float horizontalAxis;
    public float forwardAxis;
    public bool moveUpwards;
    public bool moveDown;
    public bool pulseAR;
    public bool toggleLight;
    public bool strafeLeft;
    public bool strafeRight;
    public float timestamp = -1f;

    public float Timestamp { get { return timestamp; } }

    public void SetHorizontalAxis(float value)
    {
        horizontalAxis = value;
    }

    public void SetForwardAxis(float value)
    {
        forwardAxis = value;
    }

    public void SetMoveUpwards(bool value)
    {
        moveUpwards = value;
    }

    public void SetMoveDown(bool value)
    {
        moveDown = value;
    }

    public void SetToggleLight(bool value)
    {
        toggleLight = value;
    }

    public void SetStrafeLeft(bool value)
    {
        strafeLeft = value;
    }

    public void SetStrafeRight(bool value)
    {
        strafeRight = value;
    }
}
