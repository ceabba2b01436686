internal sealed class BlockRules
{
    public MoveRuleResult GetMoveRule(Block block)
    {
        MoveRuleResult rule = new MoveRuleResult();
        rule.firstOffset = block.neighbourOffset;
        rule.secondOffset = new Int3();
        return rule;
    }
}
