internal interface TurretLimits
{
    float GetMinAzimuth();
    float GetMaxAzimuth();
    float GetMinElevation();
    float GetMaxElevation();
}
