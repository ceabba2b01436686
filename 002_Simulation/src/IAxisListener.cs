internal interface IAxisListener
{
    void OnAxisChanged(float value);
}
