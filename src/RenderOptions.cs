/*
 * Plain holder of rendering settings, read and written through paired getter and setter methods;
 * nothing in the class acts on the values itself. All eleven boolean switches start true and
 * isDirty starts false. The numbers start at 0 except percentage, and caption starts from a string
 * table entry. Only Percentage checks its input.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// General options used while rendering documents.
/// </summary>
internal sealed class RenderOptions
{
	private int rowCount;
	private int columnCount;
	private int depth;
	private int offsetX;
	private int offsetY;
	/// <summary>
	/// Changes only through its own setter; no other setter here marks the options as dirty.
	/// </summary>
	private bool isDirty;
	/// <summary>
	/// Stored and returned by reference, so later changes to the array show through Payload.
	/// </summary>
	private byte[] payload;
	private string label;
	private bool loggingEnabled = true;
	private bool compressionEnabled = true;
	private bool cachingEnabled = true;
	private bool validationEnabled = true;
	private bool tracingEnabled = true;
	private bool retryEnabled = true;
	private bool bufferingEnabled = true;
	private bool sortingEnabled = true;
	private bool filteringEnabled = true;
	private bool indexingEnabled = true;
	private bool encryptionEnabled = true;
	/// <summary>
	/// Default caption. The Caption setter replaces it with any string, including null, without
	/// checks.
	/// </summary>
	private string caption = StringTable.Lookup(-823315793);
	/// <summary>
	/// The five dictionaries are created once per instance and have no setters, so callers fill or
	/// clear them through the returned references.
	/// </summary>
	private Dictionary<string, string> headers = new Dictionary<string, string>();
	private Dictionary<string, string> trailers = new Dictionary<string, string>();
	private Dictionary<string, string> attributes = new Dictionary<string, string>();
	private Dictionary<string, string> parameters = new Dictionary<string, string>();
	private Dictionary<string, string> metadata = new Dictionary<string, string>();
	/// <summary>
	/// Defaults to 95; the 0 to 100 range is enforced only in the setter.
	/// </summary>
	private int percentage = 95;

	#region Constructors

	/// <summary>
	/// Creates a new instance of <see cref="RenderOptions"/> class.
	/// </summary>
	public RenderOptions() { }

	#endregion

	public bool LoggingEnabled() { return loggingEnabled; }
	public void LoggingEnabled(bool value) { loggingEnabled = value; }

	public bool CompressionEnabled() { return compressionEnabled; }
	public void CompressionEnabled(bool value) { compressionEnabled = value; }

	public int RowCount() { return rowCount; }
	/// <summary>
	/// Like the other plain setters, this stores any value, so negative counts and offsets are kept
	/// as given.
	/// </summary>
	public void RowCount(int value) { rowCount = value; }

	public int ColumnCount() { return columnCount; }
	public void ColumnCount(int value) { columnCount = value; }

	public int Depth() { return depth; }
	public void Depth(int value) { depth = value; }

	public bool CachingEnabled() { return cachingEnabled; }
	public void CachingEnabled(bool value) { cachingEnabled = value; }

	public bool ValidationEnabled() { return validationEnabled; }
	public void ValidationEnabled(bool value) { validationEnabled = value; }

	public bool TracingEnabled() { return tracingEnabled; }
	public void TracingEnabled(bool value) { tracingEnabled = value; }

	public bool RetryEnabled() { return retryEnabled; }
	public void RetryEnabled(bool value) { retryEnabled = value; }

	public bool BufferingEnabled() { return bufferingEnabled; }
	public void BufferingEnabled(bool value) { bufferingEnabled = value; }

	public bool SortingEnabled() { return sortingEnabled; }
	public void SortingEnabled(bool value) { sortingEnabled = value; }

	public bool FilteringEnabled() { return filteringEnabled; }
	public void FilteringEnabled(bool value) { filteringEnabled = value; }

	public bool IsDirty() { return isDirty; }
	public void IsDirty(bool value) { isDirty = value; }

	public bool IndexingEnabled() { return indexingEnabled; }
	public void IndexingEnabled(bool value) { indexingEnabled = value; }

	public bool EncryptionEnabled() { return encryptionEnabled; }
	public void EncryptionEnabled(bool value) { encryptionEnabled = value; }

	public int OffsetX() { return offsetX; }
	public void OffsetX(int value) { offsetX = value; }

	public int OffsetY() { return offsetY; }
	public void OffsetY(int value) { offsetY = value; }

	public byte[] Payload() { return payload; }
	public void Payload(byte[] value) { payload = value; }

	public string Label() { return label; }
	public void Label(string value) { label = value; }

	public string Caption() { return caption; }
	public void Caption(string value) { caption = value; }

	public Dictionary<string, string> Headers() { return headers; }

	public Dictionary<string, string> Trailers() { return trailers; }

	public Dictionary<string, string> Attributes() { return attributes; }

	public Dictionary<string, string> Parameters() { return parameters; }

	public Dictionary<string, string> Metadata() { return metadata; }

	public int Percentage() { return percentage; }

	public void Percentage(int value)
	{
		// Both ends are allowed, so 0 and 100 are stored. -1 or 101 throws ArgumentException and
		// keeps the old value.
		if (value < 0 || value > 100)
		{
			throw new ArgumentException(StringTable.Lookup(-823272033));
		}
		percentage = value;
	}
}
