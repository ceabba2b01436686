internal interface IRangedItem
{
    float fba { get; }
}
