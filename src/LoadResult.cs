using System;
using System.Text;

/// <summary>
/// What a resource load hands back: the body, its content type and encoding, or the exception that
/// stopped the load. The base result carries no body; subclasses supply it.
/// </summary>
internal class LoadResult : IDisposable
{
    private readonly Exception error;

    protected LoadResult()
    {
    }

    public LoadResult(Exception error)
    {
        this.error = error;
    }

    ~LoadResult()
    {
        Release(false);
    }

    /// <summary>
    /// The exception that stopped the load, or null when it succeeded.
    /// </summary>
    public Exception Error
    {
        get { return error; }
    }

    public virtual byte[] Content
    {
        get { return null; }
    }

    public virtual string ContentType
    {
        get { return null; }
    }

    public virtual Encoding Encoding
    {
        get { return null; }
    }

    public void Dispose()
    {
        Release(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Frees what the result holds; disposing is false on the finalizer path.
    /// </summary>
    protected virtual void Release(bool disposing)
    {
    }
}
