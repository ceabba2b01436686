internal interface ei
{
}
