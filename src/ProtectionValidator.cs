/// <summary>
/// Fails with an error text from the string table when the style has a non-empty password. A null
/// or empty password passes and yields a null error.
/// </summary>
internal sealed class ProtectionValidator
{
    public bool TryValidate(StrokeStyle style, out NamedText error)
    {
        if (style.GetPassword() != null && style.GetPassword().Length != 0)
        {
            error = new NamedText(StringTable.Lookup(-823307123));
            return false;
        }
        error = null;
        return true;
    }
}
