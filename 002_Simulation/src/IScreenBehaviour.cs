internal interface IScreenBehaviour
{
}
