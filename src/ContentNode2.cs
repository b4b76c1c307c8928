/// <summary>
/// An embedded font file stream; the font descriptor refers to it under the key the kind of file
/// calls for.
/// </summary>
internal abstract class ContentNode2 : ContentStreamBuilder
{
    internal ContentNode2(DocumentContext3 context) : base(context)
    {
    }

    /// <summary>
    /// The font descriptor key that refers to this file.
    /// </summary>
    internal abstract string GetKey();
}
