internal interface WeaponDataComponent
{
}
