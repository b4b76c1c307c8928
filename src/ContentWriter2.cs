/// <summary>
/// Base of the writers of one block kind: each writes through the output of the package it is
/// given, so the writers of one package fill one stream in the order they are called.
/// </summary>
internal abstract class ContentWriter2
{
    private readonly PackageContext context;

    protected ContentWriter2(PackageContext context)
    {
        this.context = context;
    }

    protected PackageContext Context()
    {
        return context;
    }

    protected ChunkStreamWriter Output()
    {
        return context.Output();
    }
}
