/// <summary>
/// Mutable record pairing a name and a value, both set at construction but changeable later, with
/// an optional FontData content and a hidden flag. The content stays null and the flag false until
/// their setters are called.
/// </summary>
internal sealed class ResourceEntry {
	private string name;
	private string value;
	private FontData content;
	private bool hidden;
	internal ResourceEntry(string a, string b) {
		this.name = a;
		this.value = b;
	}

	public string GetName() {
		return this.name;
	}

	public void SetName(string a) {
		this.name = a;
	}

	public string GetValue() {
		return this.value;
	}

	public void SetValue(string a) {
		this.value = a;
	}

	public FontData GetContent() {
		return this.content;
	}

	public void SetContent(FontData a) {
		this.content = a;
	}

	public bool IsHidden() {
		return this.hidden;
	}

	public void SetHidden(bool a) {
		this.hidden = a;
	}
}
