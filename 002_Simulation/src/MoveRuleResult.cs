internal struct MoveRuleResult
{
    public Int3 firstOffset;
    public Int3 secondOffset;
}
