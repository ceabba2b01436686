/// <summary>
/// Error codes with explicit, non-sequential integer values, declared out of numeric order.
/// </summary>
public enum CODEERROR{
    CHECK_GAME_EXCEPTION = 2323,
    EAC_EXCEPTION = 1717,
    DUPLICATE_LOGIN = 3636,
    USER_SUSPENDED = 1212,
    MAINTENANCE = 6623,
    UNKOWN_ERROR = 6622,
    CONNECTION_EXCEPTION = 2211
}
