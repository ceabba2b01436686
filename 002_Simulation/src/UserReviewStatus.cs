internal sealed class UserReviewStatus
{
    public bool ubb;
    public uint ubc;
    public uint ubd;
}
