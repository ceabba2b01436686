internal interface ShieldGeneratorComponent
{
}
