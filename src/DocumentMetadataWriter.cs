/*
 * Writes one metadata document: a root element with five fixed attributes, then one child per
 * argument in a fixed order, and closes it with EndDocument. The string fields go through
 * WriteOptionalElement except description, which, like the created date, goes through
 * WriteElement. The modified and printed dates go through WriteDate.
 */
using System;

internal static class DocumentMetadataWriter {
  public static void WriteMetadata(
    MarkupWriter w,
    string type,
    string statusType,
    string title,
    string subject,
    string category,
    string keywords,
    string description,
    DateTime createdDate,
    DateTime modifiedDate,
    DateTime printedDate,
    string printedBy)
  {
    w.StartRootElement(StringTable.Lookup(-823323661));
    w.WriteAttribute(StringTable.Lookup(-823323749), StringTable.Lookup(-823323768));
    w.WriteAttribute(StringTable.Lookup(-823324546), StringTable.Lookup(-823324561));
    w.WriteAttribute(StringTable.Lookup(-823324668), StringTable.Lookup(-823324624));
    w.WriteAttribute(StringTable.Lookup(-823324464), StringTable.Lookup(-823324417));
    w.WriteAttribute(StringTable.Lookup(-823324520), StringTable.Lookup(-823324536));
    w.WriteOptionalElement(StringTable.Lookup(-823324328), type);
    w.WriteOptionalElement(StringTable.Lookup(-823324343), statusType);
    w.WriteOptionalElement(StringTable.Lookup(-823324296), title);
    w.WriteOptionalElement(StringTable.Lookup(-823324309), subject);
    w.WriteOptionalElement(StringTable.Lookup(-823324395), category);
    w.WriteOptionalElement(StringTable.Lookup(-823324416), keywords);
    w.WriteElement(StringTable.Lookup(-823324376), description);
    w.WriteElement(StringTable.Lookup(-823324198), createdDate);
    DocumentMetadataWriter.WriteDate(w, StringTable.Lookup(-823324223), modifiedDate);
    DocumentMetadataWriter.WriteDate(w, StringTable.Lookup(-823324169), printedDate);
    w.WriteOptionalElement(StringTable.Lookup(-823324188), printedBy);
    w.EndDocument();
  }

  private static void WriteDate(MarkupWriter w, string tagName, DateTime dt)
  {
    // DateTime's default value falls in year 1, so a date left unset writes no element at all.
    if (dt.Year <= 1)
      return;
    // The element name is a looked-up prefix joined to tagName, and the element carries one fixed
    // attribute before the formatted date text.
    w.StartElement(StringTable.Lookup(-823324266) + tagName);
    w.WriteAttribute(StringTable.Lookup(-823324281), StringTable.Lookup(-823324236));
    w.WriteText(NumberFormatter2.FormatDateTime(dt));
    w.EndElement();
  }
}
