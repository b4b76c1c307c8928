/// <summary>
/// Describes one font file by name, extension, data source and size. The FileInfo constructor takes
/// the file's name, its extension without the leading dot, and a StringFontSource over the full
/// path. The other constructors leave the name null and the size 0 unless given. Names and
/// extensions are stored lower-cased, and null or empty values stay as they are.
/// </summary>
class FileEntry
{
 string fileName;
 string extension;
 FontData source;
 long size;
 public FileEntry ( FontData source ) : this(null, null, source, 0L)
 {
 }
 public FileEntry ( string extension, FontData source ) : this(null, extension, source, 0L)
 {
 }
 public FileEntry ( string extension, FontData source, long size ) : this(null, extension, source, size)
 {
 }
 /// <summary>
 /// For example, a file named Sample.TTF gives the name "sample.ttf" and the extension "ttf".
 /// </summary>
 public FileEntry ( System.IO.FileInfo file ) : this(file.Name, file.Extension.TrimStart(new char[]
 {
  '.'
 }), new StringFontSource(file.FullName), 0L)
 {
 }
 FileEntry ( string fileName, string extension, FontData source ) : this(fileName, extension, source, 0L)
 {
 }
 FileEntry ( string fileName, string extension, FontData source, long size )
 {
  this.size = size;
  this.fileName = string.IsNullOrEmpty(fileName) ? fileName : fileName.ToLower();
  this.extension = (extension == null ? null : extension.ToLower());
  this.source = source;
 }
 public string FileName ( )
 {
  return fileName;
 }
 public string Extension ( )
 {
  return extension;
 }
 public FontData Source ( )
 {
  return source;
 }
 public long Size ( )
 {
  return size;
 }
}
