/// <summary>
/// Wraps a 16-bit flag word. The five HasFlag methods test bits 0 to 4 (values 1 to 16), and
/// HighByte returns the top eight bits, so 0x1203 gives 0x12.
/// </summary>
sealed class PackedFlags
{
 ushort flags;
 public PackedFlags ( ushort flags )
 {
  this.flags = flags;
 }
 public ushort Flags ( )
 {
  return flags;
 }
 public bool HasFlagOne ( )
 {
  return (flags & 1) != 0;
 }
 public bool HasFlagTwo ( )
 {
  return (flags & 2) != 0;
 }
 public bool HasFlagFour ( )
 {
  return (flags & 4) != 0;
 }
 public bool HasFlagEight ( )
 {
  return (flags & 8) != 0;
 }
 public bool HasFlagSixteen ( )
 {
  return (flags & 16) != 0;
 }
 public byte HighByte ( )
 {
  return (byte)(flags >> 8);
 }
}
