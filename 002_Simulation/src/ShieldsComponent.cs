internal interface ShieldsComponent
{
}
