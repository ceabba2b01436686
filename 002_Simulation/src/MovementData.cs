internal interface MovementData
{
    bool ownedByAi { get; }
    bool ownedByMe { get; set; }
    int ownerId { get; set; }
}
