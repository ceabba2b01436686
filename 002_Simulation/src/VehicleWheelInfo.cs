internal interface VehicleWheelInfo
{
    Simulation.WheelColliderData[] wheelData { get; }
    bool IsOwnedByAi();
}
