/// <summary>
/// Wraps a 16-bit flag set and tests single bits 1, 2, 4, 8, 256 and 512. The parameterless
/// constructor marks a default instance with zero flags. IsNone is true only for an explicit zero,
/// so new StyleFlags(0) reports none but the default instance does not.
/// </summary>
internal sealed class StyleFlags {
	private ushort flags;
	private readonly bool isDefault;
	internal StyleFlags(ushort a) {
		this.flags = a;
		this.isDefault = false;
	}

	internal StyleFlags() {
		this.flags = 0;
		this.isDefault = true;
	}

	public ushort GetFlags() {
		return this.flags;
	}

	public bool IsNone() {
		return this.flags == 0 && !this.isDefault;
	}

	public bool HasFlagTwo() {
		return (this.flags & 2) != 0;
	}

	public bool HasFlagFour() {
		return (this.flags & 4) != 0;
	}

	public bool HasFlagEight() {
		return (this.flags & 8) != 0;
	}

	public bool HasFlag256() {
		return (this.flags & 256) != 0;
	}

	public bool HasFlag512() {
		return (this.flags & 512) != 0;
	}

	public bool HasFlagOne() {
		return (this.flags & 1) != 0;
	}

	public bool IsDefault() {
		return this.isDefault;
	}
}
