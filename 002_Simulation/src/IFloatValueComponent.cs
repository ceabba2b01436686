internal interface IFloatValueComponent
{
    float GetFloatValue();

    void SetFloatValue(float value);
}
