/*
 * Writes one font object: an element-name token, then an object holding a dictionary of fixed and
 * subset-derived entries, with a nested dictionary inside it. The structure writer's output
 * follows. The subset supplies the display name, the widths and the render-state kind. The
 * structure writer is built in the constructor from the same font and subset, and it supplies a
 * reference entry as well as that trailing output.
 */
using Aspose.Xps;
using System;

internal sealed class StatusReportWriter : FontComponent
{
	private readonly FontSubsetElement subset;
    private readonly PageStructureWriter structureWriter;

	internal StatusReportWriter(DocumentContext3 font, FontSubsetElement glyph)
        : base(font)
	{
		subset = glyph;
	    structureWriter = new PageStructureWriter(font, glyph);
	}

	public override void WriteTo(ContentWriter saver)
	{
        // The writes nest. Each BeginDictionary opens a level that a later EndDictionary closes, so adding an entry
        // means keeping those pairs balanced.
        saver.WriteToken(GetElementName());

        saver.BeginObject(this);

        saver.BeginDictionary();

        saver.WriteEntry(StringTable.kup(-823297371), StringTable.kup(-823297037));
        saver.WriteEntry(StringTable.kup(-823297955), GetRenderModeName());
	    saver.WriteEntry(StringTable.kup(-823296156), string.Format(StringTable.kup(-823297049), this.subset.GetDisplayName()));
        saver.WriteEntry(StringTable.kup(-823296236), StringTable.kup(-823296255));
        saver.WriteEntry(StringTable.kup(-823296207), this.structureWriter.GetReference());

        // The 1000 written here and the 0x3e8 passed to BuildWidthsArray are the same number.
        saver.WriteIntEntry(StringTable.kup(-823296033), 1000);
	    saver.WriteEntry(StringTable.kup(-823296047), this.subset.BuildWidthsArray(0x3e8));
        saver.WriteToken(StringTable.kup(-823296056));

        saver.BeginDictionary();

        saver.WriteEntry(StringTable.kup(-823296010), StringTable.kup(-823296026), true);
        saver.WriteEntry(StringTable.kup(-823296105), StringTable.kup(-823296121), true);
        saver.WriteIntEntry(StringTable.kup(-823296069), 0);

        saver.EndDictionary();

		saver.EndDictionary();

        saver.EndObject();

        // The structure writer's output goes after this entry is closed with EndObject.
        this.structureWriter.WriteTo(saver);
	}

    private string GetRenderModeName()
    {
        TextRenderState state = subset.GetKind();
        // Kinds from zero up to, but not including, mrk take the first name, and mrk itself takes
        // the second; negative or higher kinds throw.
        if (state >= 0 && state < TextRenderState.mrk)
        {
            return StringTable.kup(-823296091);
        }
        else if (state == TextRenderState.mrk)
        {
            return StringTable.kup(-823296943);
        }
        throw new InvalidOperationException(StringTable.kup(-823296899));
    }
}
