/*
 * Loads XML from a seekable stream in two passes over the same data. The first pass runs only when
 * the handler is a CommandSink and collects base64 binary entries from one container element. The
 * stream is then rewound, and the second pass streams every other element, end tag and text to the
 * handler, skipping that container. Both readers have XmlResolver cleared, so no external
 * resources are resolved. Any failure writes the exception message to the error log, if one is
 * set, and is then rethrown.
 */
using System;
using System.IO;
using System.Xml;
internal sealed class XmlLoader {
	private ElementHandler handler;
	private ITextSetter errorLog;
	public XmlLoader() {
	}

	public void SetErrorLog(ITextSetter a) {
		this.errorLog = a;
	}

	public void SetHandler(ElementHandler a) {
		this.handler = a;
	}

	public void LoadFromStream(Stream a) {
		long b = a.Position;
		this.ReadBinaryEntries(new XmlTextReader(a) { XmlResolver = null });
		a.Position = b;
		this.ReadXml(new XmlTextReader(a) { XmlResolver = null });
	}

	private void ReadBinaryEntries(XmlReader a) {
		string name;
		byte[] data;
		int index;
		CommandSink sink = this.handler as CommandSink;
		if (sink == null) {
			return;
		}

		try {
			data = null;
			index = -1;
			while (a.Read()) {
				switch (a.NodeType) {
				case XmlNodeType.Element:
					name = a.Name;
					if (name == StringTable.Lookup(-823215206)) {
						// After the root start tag, the reader looks for a following sibling named
						// as the container; when none is found, the pass returns without
						// collecting anything.
						if (!a.Read() || a.ReadToNextSibling(StringTable.Lookup(-823215220))) {
							break;
						}

						return;
					}

					if (name == StringTable.Lookup(-823215172)) {
						// An entry without a parsable index attribute gets -1 and is ignored at
						// its end tag, while a valid index clears any earlier text data.
						if (a.MoveToAttribute(StringTable.Lookup(-823322703)) && int.TryParse(a.Value, out index)) {
							data = null;
						} else {
							index = -1;
						}
					}

					break;
				case XmlNodeType.EndElement:
					name = a.Name;
					if (name == StringTable.Lookup(-823215220)) {
						return;
					}

					// An entry is reported only when it has both a valid index and base64 text, so
					// an entry with no text is dropped.
					if (name == StringTable.Lookup(-823215172) && index != -1 && data != null) {
						sink.AddBinaryEntry(index, data);
					}

					break;
				case XmlNodeType.Text:
					data = Convert.FromBase64String(a.Value);
					break;
				}
			}
		} catch (Exception ex) {
			if (this.errorLog != null) {
				this.errorLog.SetFallbackName(ex.Message);
			}

			throw;
		}
	}

	public void ReadXml(XmlTextReader a) {
		try {
			while (a.Read()) {
				bool reprocess = true;
				XmlNodeType nodeType = a.NodeType;
				while (reprocess) {
					reprocess = false;
					string name;
					switch (nodeType) {
					case XmlNodeType.Element:
						name = a.Name;
						if (name == StringTable.Lookup(-823215206)) {
							this.handler.StartDocument();
						} else {
							this.handler.StartElement(a);
						}

						// An empty element gets no end tag from the reader, so it goes through the
						// loop again as an end element; this gives the handler a matching
						// EndElement or EndDocument.
						if (a.IsEmptyElement) {
							nodeType = XmlNodeType.EndElement;
							reprocess = true;
						} else if (name == StringTable.Lookup(-823215220)) {
							// Skip leaves this element's contents for the binary pass. The reader then
							// rests on the following node, which is handled in the same loop step.
							a.Skip();
							nodeType = a.NodeType;
							reprocess = true;
						}

						break;
					case XmlNodeType.EndElement:
						name = a.Name;
						if (name == StringTable.Lookup(-823215206)) {
							this.handler.EndDocument();
						} else {
							this.handler.EndElement(a);
						}

						break;
					case XmlNodeType.Text:
						this.handler.AddText(a.Value);
						if (a.NodeType == XmlNodeType.Element || a.NodeType == XmlNodeType.EndElement) {
							nodeType = a.NodeType;
							reprocess = true;
						}

						break;
					// Whitespace is passed on as text, while node types with no case here, such as
					// comments, are ignored.
					case XmlNodeType.Whitespace:
						this.handler.AddText(a.Value);
						break;
					}
				}
			}
		} catch (Exception ex) {
			if (this.errorLog != null) {
				this.errorLog.SetFallbackName(ex.Message);
			}

			throw;
		}
	}
}
