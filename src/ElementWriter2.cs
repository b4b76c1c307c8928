/*
 * Serializes text block nodes to a codec stream and reads them back. Writing puts out the required
 * properties every time and each optional one only when it is set. Reading needs five properties
 * and one of two constructor pairs before it builds a block, then applies whichever optional
 * properties are present. Each property is written and read under the same lookup key, so both
 * sides must change together or the property is left unset on reading.
 */
using System.IO;

sealed class ElementWriter2 : ElementSerializer
{
    public ElementWriter2()
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    protected override string ElementName()
    {
        return StringTable.Lookup(-823220781);
    }

    public override bool CanHandle(ContentNode node)
    {
        // WriteProperties relies on this check, since its cast gives null for any other node.
        return node is TextBlock2;
    }

    protected override void WriteProperties(ContentNode node, CodecWriter writer)
    {
        TextBlock2 block = node as TextBlock2;
        writer.Output().Write(StringTable.Lookup(-823214393), block.GetRatio());
        writer.Output().Write(StringTable.Lookup(-823214352), block.GetLineWidth());

        // A z-order of zero is left out; on reading, an absent value leaves the block's default in
        // place.
        if (block.GetZOrder() != 0)
        {
            writer.Output().Write(StringTable.Lookup(-823219468), block.GetZOrder());
        }

        if (block.GetFillStyle() != null)
        {
            writer.Output().Write(StringTable.Lookup(-823221002), block.GetFillStyle());
        }

        writer.Output().Write(StringTable.Lookup(-823309130), block.GetContainer());
        writer.Output().Write(StringTable.Lookup(-823216104), block.GetLocation());
        writer.Output().Write(StringTable.Lookup(-823313817), block.GetText());
        writer.Output().Write(StringTable.Lookup(-823216080), block.GetSize());

        if (block.GetStartNode() != null)
        {
            writer.Output().Write(StringTable.Lookup(-823215693), block.GetStartNode());
        }

        if (block.GetEndNode() != null)
        {
            writer.Output().Write(StringTable.Lookup(-823214368), block.GetEndNode());
        }

        if (block.GetLineStyle() != null)
        {
            writer.Output().Write(StringTable.Lookup(-823221120), block.GetLineStyle());
        }

        if (block.GetTextFormat() != null)
        {
            writer.Output().Write(StringTable.Lookup(-823215913), block.GetTextFormat());
        }

        if (block.GetEffect() != null)
        {
            writer.Output().Write(block.GetEffect());
            // The effect is saved into memory and written as a byte array; the finally block
            // disposes the stream even if Save throws.
            MemoryStream stream = new MemoryStream();

            try
            {
                block.GetEffect().Save(stream);
                writer.Output().Write(StringTable.Lookup(-823220842), stream.ToArray());
            }
            finally
            {
                stream.Dispose();
            }
        }

        // Only string tags are written; tags of any other type are dropped.
        if (block.GetTag() != null && block.GetTag() is string)
        {
            writer.Output().Write(StringTable.Lookup(-823214442), (string)block.GetTag());
        }
    }

    protected override ContentNode ReadProperties(ContentReader reader)
    {
        FontInfo font;
        System.Drawing.PointF location;
        string text;
        System.Drawing.SizeF size;
        float lineWidth;

        // All five required properties must be present; && stops at the first missing one and the
        // method falls through to return null.
        if (reader.TryGetFont(StringTable.Lookup(-823309130), out font) && reader.TryGetPointF(StringTable.Lookup(-823216104), out location) && reader.TryGetNameString(StringTable.Lookup(-823313817), out text) && reader.TryGetSizeF(StringTable.Lookup(-823216080), out size) && reader.TryGetFloat(StringTable.Lookup(-823214352), out lineWidth)
        )
        {
            TextBlock2 block;
            FontSource2 startNode;
            Color2 firstColor;
            Color2 secondColor = null;
            StrokeStyle endNode = null;

            // The non-short-circuit | runs both lookups even when the first succeeds, so either
            // value can be picked up; one being present is enough and the other may stay null.
            if (reader.TryGetTransform(StringTable.Lookup(-823215693), out startNode) | reader.TryGetPen(StringTable.Lookup(-823214368), out endNode))
            {
                block = new TextBlock2(font, startNode, endNode, location, text, size, lineWidth);
            }
            else if (reader.TryGetHandle(StringTable.Lookup(-823305151), out firstColor) | reader.TryGetHandle(StringTable.Lookup(-823214456), out secondColor))
            {
                block = new TextBlock2(font, firstColor, secondColor, location, text, size, lineWidth);
            }
            else
            {
                // Without either pair no block can be built, so the remaining properties are not
                // read.
                return null;
            }

            int zOrder;

            if (reader.TryGetInt(StringTable.Lookup(-823219468), out zOrder))
            {
                block.SetZOrder(zOrder);
            }

            AffineMatrix2 fillStyle;

            if (reader.TryGetMatrix(StringTable.Lookup(-823221002), out fillStyle))
            {
                block.SetFillStyle(fillStyle);
            }

            GlyphPath lineStyle;

            if (reader.TryGetResource(StringTable.Lookup(-823221120), out lineStyle))
            {
                block.SetLineStyle(lineStyle);
            }

            ClipRegion textFormat;

            if (reader.TryGetJump(StringTable.Lookup(-823215913), out textFormat))
            {
                block.SetTextFormat(textFormat);
            }

            byte[] effectData;

            if (reader.TryGetBytes(StringTable.Lookup(-823220842), out effectData))
            {
                var effect = new ImageData2();
                MemoryStream stream = new MemoryStream(effectData);

                try
                {
                    effect.Load(stream);
                }
                finally
                {
                    stream.Dispose();
                }

                // The loaded effect is attached, after its streams are loaded from the reader,
                // only when it reports itself valid; otherwise it is discarded without error.
                if (effect.IsValid())
                {
                    reader.LoadStreams(effect);
                    block.SetEffect(effect);
                }
            }

            string tag;

            if (reader.TryGetNameString(StringTable.Lookup(-823214442), out tag))
            {
                block.SetTag(tag);
            }

            return block;
        }

        return null;
    }
}
