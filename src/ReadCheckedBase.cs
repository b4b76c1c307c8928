/*
 * Operator base over a DataBlock's data. It refuses blocks without data, notifies an optional
 * visitor when a section finishes, and rewraps read failures.
 */
using System;

internal abstract class ReadCheckedBase : IOperator
{
    private DataBlock settings;

    protected ReadCheckedBase(DataBlock settings, ReadCheckedBase parentDataReader) : base(parentDataReader, settings.GetData())
    {
        this.settings = settings;
        // The base constructor has already run with the data when this check throws
        // StyleLoadException for null data.
        if (settings.GetData() != null)
        {
            return;
        }
        throw new StyleLoadException(string.Format(StringTable.Lookup(-823273454), GetType().Name));
    }

    public DataBlock Source()
    {
        return settings;
    }

    /// <summary>
    /// The visitor told about this reader each time it finishes a section; null for none.
    /// </summary>
    private IStyleVisitor visitor;

    public void SetVisitor(IStyleVisitor value)
    {
        visitor = value;
    }

    protected override void Finish()
    {
        base.Finish();
        // Runs after base.Finish, so the visitor sees the finished state.
        if (visitor != null)
        {
            visitor.Dispatch(this);
        }
    }

    public override void ReadChecked(int currentPos, out int sectionLen)
    {
        try
        {
            base.ReadChecked(currentPos, out sectionLen);
        }
        catch (Exception innerException)
        {
            // Any exception becomes a StyleLoadException that names the type and the resolved
            // name, with the original kept as the inner exception.
            throw new StyleLoadException(string.Format(StringTable.Lookup(-823273272), GetType().Name + new EmptyNameResolver().ResolveName(this)), innerException);
        }
    }
}
