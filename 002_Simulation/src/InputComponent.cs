internal interface InputComponent
{
    bool inRange { get; }
    bool offScreen { get; }
}
