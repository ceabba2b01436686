public class CubeVisual : Simulation.InputState
{
    public bool moveUpwards;
    public bool moveDown;
    public float fire1;
    public float fire2;
    public bool pulseAR;
    public bool toggleLight;
    public bool strafeLeft;
    public bool strafeRight;
}
