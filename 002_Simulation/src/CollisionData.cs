internal interface CollisionData
{
    bool forceApplied { get; set; }
}
