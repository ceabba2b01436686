// Stand-in for EasyAntiCheat's StateChangeType.
namespace EasyAntiCheat.Client
{
    public enum StateChangeType
    {
        ConnectionChanged,
        FatalError
    }
}
