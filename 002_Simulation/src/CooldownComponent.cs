internal interface CooldownComponent
{
}
