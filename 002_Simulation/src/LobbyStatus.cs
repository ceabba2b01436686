internal enum LobbyStatus : short
{
    VersionOutdated,
    HostIsMasterClient,
    WrongPassword,
    PasswordIsEmpty
}
