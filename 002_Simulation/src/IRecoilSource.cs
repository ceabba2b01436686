internal interface IRecoilSource
{
    float GetRecoilForce();
}
