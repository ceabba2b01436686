internal sealed class LocalConfigService : RequestRelations, ConfigService
{
}
