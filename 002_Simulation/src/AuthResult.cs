/// <summary>
/// Immutable holder for an authentication outcome: a message plus a nullable validity flag and a
/// nullable clan role, all set once in the constructor.
/// </summary>
internal sealed class AuthResult
{
    public readonly string Message;
    public readonly bool? IsValid;
    public readonly ClanRole? Status;

    public AuthResult(string message, bool? isValid, ClanRole? status)
    {
        this.Message = message;
        this.IsValid = isValid;
        this.Status = status;
    }
}
