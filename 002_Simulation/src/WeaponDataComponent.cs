internal interface WeaponDataComponent
{
    CubeInput GetCubeInput();
}
