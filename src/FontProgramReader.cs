using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// Reads the entries of a Type 1 font program: every literal name followed by a value becomes a
/// keyed entry (numbers as reals, strings and names as text, bracketed or braced numbers as an
/// array, other procedures as text). Nested dictionaries are read into the same list. Three keys
/// open tables: the encoding (code assignments and loops), the subroutines and the glyph programs,
/// whose binary data, of the length given before its reading procedure, is read as it stands.
/// </summary>
internal abstract class FontProgramReader : ReadCheckedBase
{
    private enum Context
    {
        Plain,
        Encoding,
        Subroutines,
        GlyphPrograms
    }

    private readonly IOperator[] plainOperators;
    private readonly IOperator[] encodingOperators;
    private readonly IOperator[] noOperators = new IOperator[0];
    private readonly StackInterpreter statements;

    private List<PdfDictionary> entries;
    private StringBuilder word;
    private List<double> numbers;
    private string pendingKey;
    private Context context;
    private string tableKey;
    private ColorTable table;
    private PageResources glyphs;
    /// <summary>
    /// Depth of open brackets and braces read byte by byte, their tokens as text, and whether any
    /// of them is not a number.
    /// </summary>
    private int arrayDepth;
    private StringBuilder arrayText;
    private bool arrayHasOther;
    private bool inComment;
    private int binaryRemaining;
    private List<byte> binary;
    private string binaryKey;
    private int binaryIndex;

    protected FontProgramReader(DataBlock block) : base(block, null)
    {
        IOperator number = new NumberOperator(this, block.GetData());
        IOperator text = new TextOperator(this, block.GetData());
        IOperator literal = new BytesOperator(block, this);
        IOperator braces = new BracedTextCapture(this, block.GetData());
        statements = new StackInterpreter(block, this);
        // The interpreter looks at its statement state while it is offered a position, before it
        // reads a statement.
        statements.Reset();
        plainOperators = new IOperator[] { number, text, literal, braces };
        encodingOperators = new IOperator[] { statements, number, text, literal, braces };
        SetOperators(plainOperators);
    }

    /// <summary>
    /// The entries read, in file order.
    /// </summary>
    public List<PdfDictionary> GetEntries()
    {
        return entries;
    }

    public override void Reset()
    {
        entries = new List<PdfDictionary>();
        word = new StringBuilder();
        numbers = new List<double>();
        pendingKey = null;
        context = Context.Plain;
        arrayDepth = 0;
        inComment = false;
        binaryRemaining = 0;
        SetOperators(plainOperators);
        base.Reset();
    }

    private bool ReadsRaw()
    {
        return inComment || binaryRemaining > 0;
    }

    /// <summary>
    /// No end marker counts inside binary data or a comment.
    /// </summary>
    protected override byte[] FindMatch(int index, out int position)
    {
        if (ReadsRaw())
        {
            position = -1;
            return null;
        }
        return base.FindMatch(index, out position);
    }

    protected override void Accept(int index)
    {
        byte b = data[index];
        if (binaryRemaining > 0)
        {
            binary.Add(b);
            binaryRemaining--;
            if (binaryRemaining == 0)
            {
                EndBinary();
            }
        }
        else if (inComment)
        {
            if (b == 10 || b == 13)
            {
                inComment = false;
                SetOperators(OperatorsFor(context));
            }
        }
        else if (IsTokenEnd(b))
        {
            EndWord(b == 32);
            if (b == 37)
            {
                inComment = true;
                SetOperators(noOperators);
            }
            else if (b == 91 || b == 123)
            {
                OpenArray();
            }
            else if ((b == 93 || b == 125) && arrayDepth > 0)
            {
                CloseArray(b == 125);
            }
        }
        else
        {
            word.Append((char)b);
        }
        base.Accept(index);
    }

    public override void WriteObject(object item)
    {
        EndWord(false);
        NumberOperator number = item as NumberOperator;
        TextOperator text = item as TextOperator;
        BytesOperator literal = item as BytesOperator;
        BracedTextCapture braces = item as BracedTextCapture;
        StackInterpreter statement = item as StackInterpreter;
        if (number != null)
        {
            OnNumber(number.GetValue());
        }
        else if (text != null)
        {
            OnValue(text.GetText(), PropertyType.String, text.GetText());
        }
        else if (literal != null)
        {
            OnLiteral(Encoding.ASCII.GetString(literal.GetBytes()));
        }
        else if (braces != null)
        {
            OnProcedure(braces.CapturedText(), !IsNumberList(braces.CapturedText()), true);
        }
        else if (statement != null && context == Context.Encoding)
        {
            ColorEntry entry = statement.CurrentHintState;
            if (entry.GetData() != null && entry.GetValue() != int.MinValue)
            {
                entry.SetKind(HintKind.Assignment);
                table.GetEntries().Add(entry);
            }
            numbers.Clear();
        }
        base.WriteObject(item);
    }

    protected override void Finish()
    {
        EndWord(false);
        EndContext();
        base.Finish();
    }

    private IOperator[] OperatorsFor(Context value)
    {
        return value == Context.Encoding ? encodingOperators : plainOperators;
    }

    private void OnNumber(double value)
    {
        if (arrayDepth > 0)
        {
            AppendArrayToken(value.ToString(CultureInfo.InvariantCulture));
            return;
        }
        numbers.Add(value);
        if (context != Context.Plain || pendingKey == null)
        {
            return;
        }
        // A number after one of the three table keys opens the table; after any other key it is
        // the value.
        if (pendingKey == StringTable.Lookup(-823270153))
        {
            OpenContext(Context.Encoding);
        }
        else if (pendingKey == StringTable.Lookup(-823268718))
        {
            OpenContext(Context.Subroutines);
        }
        else if (pendingKey == StringTable.Lookup(-823270172))
        {
            OpenContext(Context.GlyphPrograms);
        }
        else
        {
            AddEntry(pendingKey, PropertyType.Real, value);
            pendingKey = null;
            numbers.Clear();
        }
    }

    private void OnLiteral(string name)
    {
        if (arrayDepth > 0)
        {
            AppendArrayToken("/" + name);
            arrayHasOther = true;
            return;
        }
        if (context == Context.GlyphPrograms)
        {
            // A glyph name that got no program before the next name ends the glyph programs.
            if (pendingKey != null)
            {
                EndContext();
                pendingKey = null;
            }
            else
            {
                pendingKey = name;
                numbers.Clear();
                return;
            }
        }
        if (context != Context.Plain)
        {
            EndContext();
        }
        if (pendingKey != null)
        {
            OnValue(name, PropertyType.String, name);
            return;
        }
        pendingKey = name;
        numbers.Clear();
    }

    private void OnValue(string text, PropertyType type, object value)
    {
        if (arrayDepth > 0)
        {
            AppendArrayToken(text);
            arrayHasOther = true;
            return;
        }
        if (context == Context.Plain && pendingKey != null)
        {
            AddEntry(pendingKey, type, value);
            pendingKey = null;
        }
        numbers.Clear();
    }

    /// <summary>
    /// A bracketed or braced body: the value of the pending key. The entries of an encoding come
    /// only from the statement interpreter.
    /// </summary>
    private void OnProcedure(string body, bool hasOther, bool braced)
    {
        if (arrayDepth > 0)
        {
            AppendArrayToken(braced ? "{" + body + "}" : "[" + body + "]");
            arrayHasOther = true;
            return;
        }
        OnValue(body, hasOther ? PropertyType.String : PropertyType.Array, body);
    }

    private void OpenArray()
    {
        if (arrayDepth == 0)
        {
            arrayText = new StringBuilder();
            arrayHasOther = false;
        }
        else
        {
            AppendArrayToken(string.Empty);
        }
        arrayDepth++;
    }

    private void CloseArray(bool braced)
    {
        arrayDepth--;
        if (arrayDepth == 0)
        {
            OnProcedure(arrayText.ToString(), arrayHasOther, braced);
        }
        else
        {
            arrayHasOther = true;
        }
    }

    private void AppendArrayToken(string text)
    {
        if (arrayText.Length > 0)
        {
            arrayText.Append(' ');
        }
        arrayText.Append(text);
    }

    /// <summary>
    /// Ends the word being read. A word followed by one space after the length of binary data
    /// (and, among the subroutines, their number) is the procedure that reads the data.
    /// </summary>
    private void EndWord(bool singleSpaceFollows)
    {
        if (word.Length == 0)
        {
            return;
        }
        string text = word.ToString();
        word.Length = 0;
        if (arrayDepth > 0)
        {
            AppendArrayToken(text);
            arrayHasOther = true;
            return;
        }
        if (singleSpaceFollows && context == Context.Subroutines && numbers.Count >= 2)
        {
            BeginBinary(null, (int)numbers[numbers.Count - 2], (int)numbers[numbers.Count - 1]);
            return;
        }
        if (singleSpaceFollows && context == Context.GlyphPrograms && pendingKey != null && numbers.Count >= 1)
        {
            BeginBinary(pendingKey, 0, (int)numbers[numbers.Count - 1]);
            pendingKey = null;
            return;
        }
        if (context == Context.GlyphPrograms && pendingKey != null)
        {
            // A name followed by anything but a program ends the glyph programs.
            EndContext();
            pendingKey = null;
        }
        if (context == Context.Plain && pendingKey != null)
        {
            AddEntry(pendingKey, PropertyType.String, text);
            pendingKey = null;
        }
        numbers.Clear();
    }

    private void BeginBinary(string key, int index, int length)
    {
        numbers.Clear();
        if (length <= 0)
        {
            return;
        }
        binaryKey = key;
        binaryIndex = index;
        binaryRemaining = length;
        binary = new List<byte>(length);
        SetOperators(noOperators);
    }

    private void EndBinary()
    {
        if (context == Context.Subroutines)
        {
            ColorEntry entry = new ColorEntry();
            entry.SetValue(binaryIndex);
            entry.SetData(binary.ToArray());
            table.GetEntries().Add(entry);
        }
        else if (context == Context.GlyphPrograms)
        {
            PdfDictionary entry = new PdfDictionary();
            entry.SetKey(binaryKey);
            entry.SetType(PropertyType.Binary);
            entry.SetValue(binary.ToArray());
            glyphs.GetEntries().Add(entry);
        }
        SetOperators(OperatorsFor(context));
    }

    private void OpenContext(Context value)
    {
        context = value;
        tableKey = pendingKey;
        pendingKey = null;
        table = new ColorTable();
        glyphs = new PageResources();
        SetOperators(OperatorsFor(context));
    }

    /// <summary>
    /// Stores the open table as the value of its key.
    /// </summary>
    private void EndContext()
    {
        if (context == Context.Encoding || context == Context.Subroutines)
        {
            AddEntry(tableKey, PropertyType.Table, table);
        }
        else if (context == Context.GlyphPrograms)
        {
            AddEntry(tableKey, PropertyType.Dictionary, glyphs);
        }
        context = Context.Plain;
        SetOperators(plainOperators);
    }

    private void AddEntry(string key, PropertyType type, object value)
    {
        PdfDictionary entry = new PdfDictionary();
        entry.SetKey(key);
        entry.SetType(type);
        entry.SetValue(value);
        entries.Add(entry);
    }

    private static bool IsNumberList(string text)
    {
        foreach (string part in text.Split(new char[] { ' ', '\t', '\r', '\n' }))
        {
            double value;
            if (part.Length > 0 && !double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return false;
            }
        }
        return true;
    }
}
