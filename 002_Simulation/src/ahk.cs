internal interface ahk
{
}
