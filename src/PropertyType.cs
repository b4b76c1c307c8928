/// <summary>
/// The kind of value a parsed font or metrics entry holds, which decides how its value object is
/// read: text, a whole or real number, a bracketed list of numbers kept as text, raw bytes, a
/// nested set of entries, or a table of numbered statements.
/// </summary>
internal enum PropertyType
{
    String,
    Integer,
    Real,
    Array,
    Binary,
    Dictionary,
    Table
}
