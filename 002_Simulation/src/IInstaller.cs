internal interface IInstaller
{
}
