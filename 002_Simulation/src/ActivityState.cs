internal enum ActivityState
{
    Inactive,
    Active,
    IN_GAME = Active
}
