/// <summary>
/// Get and set access to a float sensitivity.
/// </summary>
internal interface IScalarSetting
{
    float GetSensitivity();
    void SetSensitivity(float sensitivity);
}
