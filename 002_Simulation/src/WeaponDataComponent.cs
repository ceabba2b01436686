internal interface WeaponDataComponent
{
    CubeInput __n8f9c37ebf541e2c10f9f02ed();
}
