internal interface IAxisListener
{
    void __n5e89f6c056017304a28abf78(float value);
}
