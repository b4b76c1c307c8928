/// <summary>
/// Identifies a cmap subtable by its platform id and platform-specific encoding id; equal pairs
/// name the same subtable.
/// </summary>
internal sealed class FontLoadOptions
{
    private readonly int platformId;

    private readonly int encodingId;

    private FontLoadOptions(int platformId, int encodingId)
    {
        this.platformId = platformId;
        this.encodingId = encodingId;
    }

    public static FontLoadOptions Create(int platformId, int encodingId)
    {
        return new FontLoadOptions(platformId, encodingId);
    }

    public override bool Equals(object obj)
    {
        FontLoadOptions other = obj as FontLoadOptions;
        return other != null && other.platformId == platformId && other.encodingId == encodingId;
    }

    public override int GetHashCode()
    {
        return (platformId << 8) ^ encodingId;
    }
}
