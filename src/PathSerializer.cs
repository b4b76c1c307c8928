/*
 * Serializes GlyphPath nodes. CanHandle accepts only GlyphPath. WriteProperties writes the fill
 * mode unconditionally and each other property only when it is non-null, each under its own
 * StringTable key. ReadProperties builds a fresh GlyphPath and sets a property only when its key
 * is found.
 */
using System.Drawing.Drawing2D;

internal sealed class PathSerializer : ElementSerializer
{
    public PathSerializer() { }
    
    [System.Runtime.CompilerServices.SpecialName]
    protected override string ElementName() {
        return StringTable.kup(-823220990);
    }
    
    public override bool CanHandle(ContentNode a) {
        return a is GlyphPath;
    }

    protected override void WriteProperties(ContentNode a, CodecWriter b) {
        // The as cast yields null for any other node type, so this relies on CanHandle having
        // accepted the node first.
        GlyphPath path = a as GlyphPath;
        b.Output().Write(StringTable.kup(-823214117), path.GetFillMode());
        // The transform is written as a matrix and the parent shape as a resource, under the keys
        // ReadProperties reads them back with.
        if (path.GetTransform() != null) {
            b.Output().Write(StringTable.kup(-823221002), path.GetTransform());
        }
        if (path.GetFontSource() != null) {
            b.Output().Write(StringTable.kup(-823215693), path.GetFontSource());
        }
        if (path.GetParentGroup() != null) {
            b.Output().Write(StringTable.kup(-823221120), path.GetParentGroup());
        }
        if (path.GetBrush() != null) {
            b.Output().Write(StringTable.kup(-823214136), path.GetBrush());
        }
        if (path.GetClipRegion() != null) {
            b.Output().Write(StringTable.kup(-823215913), path.GetClipRegion());
        }
    }
    
    protected override ContentNode ReadProperties(ContentReader a) {
        GlyphPath path = new GlyphPath();
        if (a.TryGetMatrix(StringTable.kup(-823221002), out AffineMatrix2 matrix)) {
            path.SetTransform(matrix);
        }
        if (a.TryGetResource(StringTable.kup(-823221120), out GlyphPath parent)) {
            path.SetParentShape(parent);
        }
        if (a.TryGetJump(StringTable.kup(-823215913), out ClipRegion clipRegion)) {
            path.SetClipRegion(clipRegion);
        }
        if (a.TryGetPen(StringTable.kup(-823214136), out StrokeStyle brush)) {
            path.SetBrush(brush);
        }
        if (a.TryGetTransform(StringTable.kup(-823215693), out FontSource2 fontSource)) {
            path.SetFontSource(fontSource);
        }
        // Alternate only seeds the ref argument; SetFillMode runs only when TryGetEnum reports the
        // key was found, otherwise the path keeps whatever its constructor set.
        FillMode fillMode = FillMode.Alternate;
        if (a.TryGetEnum<FillMode>(StringTable.kup(-823214117), ref fillMode)) {
            path.SetFillMode(fillMode);
        }
        return path;
    }
}
