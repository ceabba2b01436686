internal enum TowerKind : byte
{
    top,
    mid,
    bot
}
