internal interface HeatComponent
{
    float GetMaxForce();
}
