using System.Collections.Generic;

/// <summary>
/// A colour profile: its header and its tags by signature.
/// </summary>
internal sealed class ColorProfile
{
    private readonly ProfileHeader header;
    private readonly Dictionary<TagSignature, object> tags;

    public ColorProfile(ProfileHeader header, IDictionary<TagSignature, object> tags)
    {
        this.header = header;
        this.tags = new Dictionary<TagSignature, object>(tags);
    }

    public ProfileHeader GetHeader()
    {
        return header;
    }

    /// <summary>
    /// The tag stored under the signature, or null when the profile has none.
    /// </summary>
    public object GetTag(TagSignature signature)
    {
        object tag;
        return tags.TryGetValue(signature, out tag) ? tag : null;
    }
}
