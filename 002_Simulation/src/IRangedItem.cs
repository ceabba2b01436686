internal interface IRangedItem
{
    float Timestamp { get; }
}
