internal sealed class DiagnosticsLogger
{
}
