/*
 * Loads every font it can parse from the files directly inside one directory and picks a parser by
 * file extension. Two extensions go to TrueTypeParser, one goes to CollectionLoader, which can
 * yield several fonts, and two go to OpenTypeParser. Other files are skipped, and null parse
 * results are dropped.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class FontDirectoryLoader : FontLoader
{
	private string directory;

	public FontDirectoryLoader(string directory)
	{
		this.directory = directory;
	}

	public FontFile4[] LoadFontFiles()
	{
		FontFile4[] result;
		try
		{
			string[] files = Directory.GetFiles(this.directory);
			// An empty directory yields an empty array.
			if (files.Length < 1)
			{
				result = new FontFile4[]
				{
				};
			}
			else
			{
				int dotIndex = 0;
				List<FontFile4> list = new List<FontFile4>(files.Length);
				for (int index = 0; index < files.Length; index++)
				{
					try
					{
						string extension = string.Empty;
						// With no dot, dotIndex is -1 and the whole path becomes the extension. A
						// trailing dot leaves the extension empty.
						dotIndex = files[index].LastIndexOf('.');
						if (dotIndex < files[index].Length - 1)
						{
							extension = files[index].Substring(dotIndex + 1, files[index].Length - dotIndex - 1);
						}
						// Extensions are compared ignoring case.
						if (string.Compare(extension, KeyNames.GetSecondKey(), true) == 0 || string.Compare(extension, KeyNames.GetFirstKey(), true) == 0)
						{
							FontData source = new StringFontSource(files[index]);
							TrueTypeParser parser = new TrueTypeParser();
							FontFile4 font = parser.Parse(source);
							if (font != null)
							{
								list.Add(font);
							}
						}
						else if (string.Compare(extension, KeyNames.GetThirdKey(), true) == 0)
						{
							FontFile4[] fonts = ((FontLoader) new CollectionLoader(files[index])).LoadFontFiles();
							for (int j = 0; j < fonts.Length; j++)
							{
								FontFile4 item = fonts[j];
								list.Add(item);
							}
						}
						else if (string.Compare(extension, LocaleStrings.GetLabelSecond(), true) == 0 || string.Compare(extension, LocaleStrings.GetLabelFirst(), true) == 0)
						{
							FontData source = new StringFontSource(files[index]);
							OpenTypeParser parser = new OpenTypeParser();
							FontFile4 font = parser.Parse(source);
							if (font != null)
							{
								list.Add(font);
							}
						}
					}
					catch
					{
						// In Lenient mode a file that fails to load is skipped. Otherwise its
						// exception is rethrown and, unless it is a FontLoadException, wrapped in
						// one below.
						if (RegistryHolder.Instance().GetMode() != RegistryHolder.OutputMode.Lenient)
						{
							throw;
						}
					}
				}
				result = list.ToArray();
			}
		}
		catch (FontLoadException)
		{
			throw;
		}
		catch (Exception innerException)
		{
			throw new FontLoadException(StringTable.Lookup(-823271079), innerException);
		}
		return result;
	}
}
