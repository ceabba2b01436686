/// <summary>
/// Write-only flag; nothing in this contract lets callers read it back.
/// </summary>
internal interface IRemotePlayerFlag
{
    bool isRemotePlayer { set; }
}
