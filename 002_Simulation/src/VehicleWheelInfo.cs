internal interface VehicleWheelInfo
{
    Simulation.WheelColliderData[] wheelData { get; }
    bool __n13ad7ca0c91fbe4f1efb3800();
}
