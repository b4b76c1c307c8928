/// <summary>
/// Mutable holder for a byte array, a flag and a size. The size starts at 4, the data at null and
/// the flag at false until they are set.
/// </summary>
internal sealed class DataBlock {
	private byte[] data;
	private bool flagged;
	private int size = 4;
	public DataBlock() {
	}

	public byte[] GetData() {
		return this.data;
	}

	public void SetData(byte[] a) {
		this.data = a;
	}

	public int GetSize() {
		return this.size;
	}

	public void SetSize(int a) {
		this.size = a;
	}

	public bool GetFlagged() {
		return this.flagged;
	}

	public void SetFlagged(bool a) {
		this.flagged = a;
	}
}
