internal interface SuspensionComponent
{
    float GetRecoilForce();
}
