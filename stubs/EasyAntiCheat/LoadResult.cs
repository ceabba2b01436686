// Stand-in for EasyAntiCheat's LoadResult.
namespace EasyAntiCheat.Client
{
    public enum LoadResult
    {
        Success,
        Failed
    }
}
