using System.Collections.Generic;

/// <summary>
/// The context rules for one first glyph (or class): a count and one offset per rule, relative to
/// this set's start.
/// </summary>
internal sealed class ContextRuleSet : BinaryRecord
{
    private readonly List<ContextRule> rules = new List<ContextRule>();

    internal ContextRuleSet(long offset) : base(offset)
    {
    }

    public ContextRule[] ToArray()
    {
        return rules.ToArray();
    }

    internal override void ReadBody(BinaryInput input)
    {
        input.Seek((long)offset);
        List<ushort> offsets = BinaryRecord.ReadUShortList(input);
        foreach (ushort ruleOffset in offsets)
        {
            rules.Add(BinaryRecord.ReadRecord<ContextRule>(new ContextRule(offset + ruleOffset), input));
        }
    }
}
