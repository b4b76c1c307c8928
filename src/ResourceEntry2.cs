/*
 * Record entry whose members get default values lazily. Details creates a BaseValue on first read.
 * Title and Description turn a null field into an empty string when read, so a null set through a
 * setter reads back as empty. Identifier starts as Guid.Empty.
 */
using System;

internal sealed class ResourceEntry2 : RecordBase
{
	private BaseValue details;
	private String description;
	private String title;
	private Guid identifier = Guid.Empty;

	public ResourceEntry2() { }

	public BaseValue Details()
	{
		if (details == null)
		{
			details = new BaseValue();
		}
		return details;
	}

	public Guid Identifier()
	{
		return identifier;
	}

	public void Identifier(Guid identifier)
	{
		this.identifier = identifier;
	}

	public string Title()
	{
		if (title == null)
		{
			title = string.Empty;
		}
		return title;
	}

	public void Title(string title)
	{
		this.title = title;
	}

	public string Description()
	{
		if (description == null)
		{
			description = string.Empty;
		}
		return description;
	}

	public void Description(string description)
	{
		this.description = description;
	}
}
