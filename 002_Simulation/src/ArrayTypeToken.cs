sealed class ArrayTypeToken
{
}
