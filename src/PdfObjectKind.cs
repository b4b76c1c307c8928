/// <summary>
/// Kind of a PDF object written by the document: a plain object, a font, or a form stream.
/// </summary>
internal enum PdfObjectKind
{
    Object,
    Font,
    fftMicrosoft,
}
