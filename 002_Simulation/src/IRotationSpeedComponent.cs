internal interface IRotationSpeedComponent
{
    float GetRotationSpeed();
}
