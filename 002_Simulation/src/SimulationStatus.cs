internal interface SimulationStatus
{
    void SetMaxValue(float value);
}
