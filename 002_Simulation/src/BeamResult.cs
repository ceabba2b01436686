using Simulation.Hardware.Weapons;

internal struct BeamResult
{
    public bool started;
    public bool stopped;
    public bool didHit;
    public bool hitMachine;
    public bool hitGround;
    public bool isProtected;
    public bool isValidTarget;
    public bool attackingBird;
    public bool attackingGround;
    public bool attackingSelf;
    public TargetType targetType;

    public TargetType type
    {
        get { return targetType; }
    }
}
