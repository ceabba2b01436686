internal enum RaySphereTestStatus
{
    NoHit,
    PlayerHit,
    OtherHit
}
