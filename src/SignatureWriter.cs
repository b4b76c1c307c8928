/// <summary>
/// Writes a signature section into the package output. It first writes a length-prefixed data block
/// holding a new object id, a marker and a UTF-8 XML description. Reference and link blocks follow,
/// and the link block carries the same id. The XML is built in memory from the package name,
/// settings tables, permission options, resources and per-page signature records.
/// WriteSignaturePart is the entry point, and the other methods serve it in order.
/// </summary>
sealed class SignatureWriter : ContentWriter2
{
 public SignatureWriter ( PackageContext context ) : base(context)
 {
 }
 public void WriteSignaturePart ( )
 {
  // The id is taken once and passed on to WriteReferences, which ties the link block to this data
  // block.
  short objectId = Context().NextObjectId();
  LengthPrefixWriter block = new LengthPrefixWriter(Context());
  // Everything written between BeginBlock and EndBlock forms one block, tagged with the chunk type
  // given to EndBlock.
  block.BeginBlock();
  Output().WriteValue((int)objectId);
  Output().WriteMarker(0);
  Output().Write(BuildSignatureXml());
  block.EndBlock(DataChunk.SignatureData);
  this.WriteReferences(objectId);
 }
 byte[] BuildSignatureXml ( )
 {
  MarkupWriter writer;
  ClipRegion region;
  int index;
  byte[] result;
  using(System.IO.MemoryStream ms = new System.IO.MemoryStream())
  {
   // UTF8Encoding(false) leaves out the byte-order mark, so the bytes start with the XML itself.
   System.Text.Encoding utf8 = new System.Text.UTF8Encoding(false);
   writer = new MarkupWriter(ms, utf8, false);
   writer.StartRootElement(StringTable.Lookup(-823305552));
   writer.StartElement(StringTable.Lookup(-823305567));
   writer.StartElement(StringTable.Lookup(-823305385));
   writer.WriteAttribute(StringTable.Lookup(-823266427), StringTable.Lookup(-823305398));
   writer.WriteAttribute(StringTable.Lookup(-823305346), Context().Package().Name() + StringTable.Lookup(-823305357));
   WriteOptionTable(writer, StringTable.Lookup(-823305371), Context().Settings().Properties());
   WriteOptionTable(writer, StringTable.Lookup(-823305445), Context().Settings().Attributes());
   WriteOptionTable(writer, StringTable.Lookup(-823305464), Context().Settings().Metadata());
   WriteOptionTable(writer, StringTable.Lookup(-823305413), Context().Settings().Extensions());
   WriteOptionTable(writer, StringTable.Lookup(-823305436), Context().Settings().CustomValues());
   // These calls close the two elements opened after the root, so options, resources and records
   // become further children of the root.
   writer.EndElement();
   writer.EndElement();
   WriteOptions(writer);
   Context().Resources().WriteTo(writer);
   for (index = 0; index < Context().SignatureRecords().Count; index++)
   {
    SignatureRecord record = Context().SignatureRecords()[index];
    writer.StartElement(StringTable.Lookup(-823305254));
    writer.WriteAttribute(StringTable.Lookup(-823305717), record.PageIndex().ToString());
    writer.WriteAttribute(StringTable.Lookup(-823305665), record.Id().ToString());
    foreach(System.Collections.Generic.KeyValuePair<short,ClipRegion> current in record.Regions())
    {
     region = current.Value;
     // For a reference region, '#' characters are trimmed from both ends to form the lookup key,
     // so "#r5" gives "r5".
     string text = region.IsReference() ? region.Value().Trim(new char[]
     {
      '#'
     }) : string.Empty;
     // A reference region whose lookup returns null is left out; a plain region is always written
     // with its own value.
     if (!region.IsReference() || Context().References()[text] != null)
     {
      writer.StartElement(StringTable.Lookup(-823305265));
      writer.WriteAttribute(StringTable.Lookup(-823323296), current.Key.ToString());
      writer.WriteAttribute(StringTable.Lookup(-823305217), region.IsReference().ToString());
      // CDATA keeps markup characters in the value from being parsed as XML.
      writer.GetXmlWriter().WriteCData(region.IsReference() ? Context().References()[text].ToString() : region.Value());
      writer.EndElement();
     }
    }
    writer.EndElement();
   }
   // Flush must come before the stream is read, or buffered XML would be missing from the result.
   writer.Flush();
   result = ImageStreamHelper.ReadAllBytes(ms);
  }
  return result;
 }
 void WriteOptions ( MarkupWriter writer )
 {
  writer.StartElement(StringTable.Lookup(-823305235));
  WriteOption(writer, StringTable.Lookup(-823305248), Context().Settings().AllowPrint().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823305329), Context().Settings().AllowModify().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823305291), Context().Settings().AllowCopy().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823305308), Context().Settings().AllowAnnotate().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306154), Context().Settings().AllowFillIn().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306115), Context().Settings().AllowExtract().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306130), Context().Settings().AllowAssemble().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306218), Context().Settings().AllowHighQualityPrint().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306238), Context().Settings().IsEncrypted().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306198), Context().Settings().Version().ToString(), true);
  WriteOption(writer, StringTable.Lookup(-823306025), Context().Settings().Revision().ToString(), true);
  if (Context().Settings().RawData() != null)
  {
   // Raw data goes out as base64 with the encoded flag false; the comment is written only when it
   // has text.
   WriteOption(writer, StringTable.Lookup(-823306048), System.Convert.ToBase64String(Context().Settings().RawData()), false);
  }
  if (ImageStreamHelper.HasText(Context().Settings().Comment()))
  {
   WriteOption(writer, StringTable.Lookup(-823306000), Context().Settings().Comment(), true);
  }
  writer.EndElement();
 }
 static void WriteOption ( MarkupWriter writer, string name, string value, bool encoded )
 {
  writer.StartElement(StringTable.Lookup(-823306015));
  writer.WriteAttribute(StringTable.Lookup(-823266427), name);
  // bool.ToString writes the flag as "True" or "False".
  writer.WriteAttribute(StringTable.Lookup(-823306091), encoded.ToString());
  writer.GetXmlWriter().WriteCData(value);
  writer.EndElement();
 }
 static void WriteOptionTable ( MarkupWriter writer, string name, System.Collections.Generic.Dictionary<string, string> values )
 {
  writer.StartElement(StringTable.Lookup(-823306111));
  writer.WriteAttribute(StringTable.Lookup(-823266427), name);
  foreach(System.Collections.Generic.KeyValuePair<string,string> current in values)
  {
   string key = current.Key;
   string value = current.Value;
   // Entries whose value fails HasText are left out, but an empty table still writes its wrapper
   // element.
   if (ImageStreamHelper.HasText(value))
   {
    writer.StartElement(StringTable.Lookup(-823306060));
    writer.WriteAttribute(StringTable.Lookup(-823323296), key);
    writer.WriteAttribute(StringTable.Lookup(-823306071), value);
    writer.EndElement();
   }
  }
  writer.EndElement();
 }
 void WriteReferences ( short objectId )
 {
  // This writes two blocks: a reference block with marker 1, a fixed string and the producer
  // string, then a link block with the value 1, the object id and the same fixed string.
  LengthPrefixWriter block = new LengthPrefixWriter(Context());
  block.BeginBlock();
  Output().WriteMarker(1);
  Output().Write(StringTable.Lookup(-823306077));
  Output().Write(ConstantStrings.Producer());
  block.EndBlock(DataChunk.Reference);
  block.BeginBlock();
  Output().WriteValue(1);
  Output().WriteValue((int)objectId);
  Output().Write(StringTable.Lookup(-823306077));
  block.EndBlock(DataChunk.Link);
 }
}
