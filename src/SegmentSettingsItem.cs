/// <summary>
/// One item of a SegmentSettings record.
/// </summary>
internal sealed class SegmentSettingsItem
{
}
