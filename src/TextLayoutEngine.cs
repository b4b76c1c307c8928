using System.Collections.Generic;

/// <summary>
///  Splits text into lines by words.
/// </summary>
internal sealed class TextLayoutEngine : TextWrapperBase
{
    /// <summary>
    /// Divides the specified text.
    /// </summary>
    /// <param name="text">The text.</param>
    /// <param name="width">The width.</param>
    /// <param name="itemLabelSource">The item label source.</param>
    /// <param name="measureFont">The measure font.</param>
    /// <returns>Returns text lines.</returns>
    public override TextLine[] WrapText(string text, float width, Color2 itemLabelSource, FontInfo measureFont)
    {
        List<TextLine> itemLabels = new List<TextLine>();
        int j = 0;
        // Splitting on single spaces only means consecutive spaces produce empty words.
        string[] words = text.Split(new[] { ' ' });
        while (j < words.Length)
        {
            string str = string.Empty;
            int ii = 0;
            while (j + ii < words.Length)
            {
                var itemLabelString = MeasureText(str + words[j + ii], measureFont).Width;
                // A word joins the line only while the line stays strictly narrower than width.
                // The measurement excludes the trailing space that is appended afterwards.
                if (itemLabelString < width)
                {
                    str = str + (words[j + ii] + ' ');
                }
                else
                {
                    break;
                }
                ii = ii + 1;
            }
            // If even the first word does not fit, it goes on a line by itself, which guarantees
            // progress and avoids an endless loop.
            if (ii == 0)
            {
                str = words[j];
                ii = 1;
            }

            itemLabels.Add(new TextLine(itemLabelSource, measureFont, str.Trim(), this));
            j += ii;
        }
        return itemLabels.ToArray();
    }

    /// <summary>
    /// Widens the text of the line by inserting spaces until it fills the width.
    /// </summary>
    /// <param name="label">The line.</param>
    /// <param name="width">The width.</param>
    public override string FitText(TextLine label, float width)
    {
        string text = label.GetText();
        // Average character width of the line. An empty line divides by zero here.
        float continuationItemLabelWidth = ((ImageElementBase)label).cvm().Width / label.GetText().Length;
        // The loop stops half a character short of width so that the widened line does not
        // overshoot.
        float num = width - (continuationItemLabelWidth / 2.0f);
        int j = 0;
        while ((MeasureText(text, label.GetFont()).Width < num) && (j != -1))
        {
            j = text.IndexOf(' ', j);
            if ((j != -1) && (j < text.Length))
            {
                text = text.Insert(j, " ");
                // Skips the original space and the one just inserted so that the next insertion
                // goes after a later gap.
                j = j + 2;
                if (j >= text.Length)
                    j = 0;
            }
            else if (text.IndexOf(' ') != -1)
                j = 0;
            else
                break;
        }
        return text;
    }
}
