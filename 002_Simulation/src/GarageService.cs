internal sealed class GarageService
{
}
