/*
 * A glyph whose base value is a font metric, looked up by a name from the string table. The metric
 * is converted from points to rounded EMUs.
 */
#pragma warning disable 0108  
#pragma warning disable 0109  
#pragma warning disable 1591

using System;
using System.Runtime.Serialization;

internal sealed class DisplayNameGlyph : GlyphBase
{
    
    public DisplayNameGlyph(BuildContext context, TextRun run, GlyphStyle style) : base(context, run, style) { }
    
    protected override string GetDisplayName()
    {
        return StringTable.Lookup(-823263954);
    }
    
    protected override void Initialize()
    {
        baseValue = UnitConverter.PointsToRoundedEmu((double)metrics.GetMetric(GetDisplayName()));
    }
}
