internal enum MachineSide
{
    Left,
    Centre,
    Right
}
