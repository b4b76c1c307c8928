using System;

/// <summary>
/// Writes the core document properties element: its namespace declarations, then each property in a
/// fixed order.
/// </summary>
internal static class DocumentMetadataWriter {
  public static void WriteMetadata(
    ElementWriter3 w,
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
    w.fjn(StringTable.Lookup(-823323661));
    w.fjp(StringTable.Lookup(-823323749), StringTable.Lookup(-823323768));
    w.fjp(StringTable.Lookup(-823324546), StringTable.Lookup(-823324561));
    w.fjp(StringTable.Lookup(-823324668), StringTable.Lookup(-823324624));
    w.fjp(StringTable.Lookup(-823324464), StringTable.Lookup(-823324417));
    w.fjp(StringTable.Lookup(-823324520), StringTable.Lookup(-823324536));
    w.fjo(StringTable.Lookup(-823324328), type);
    w.fjo(StringTable.Lookup(-823324343), statusType);
    w.fjo(StringTable.Lookup(-823324296), title);
    w.fjo(StringTable.Lookup(-823324309), subject);
    w.fjo(StringTable.Lookup(-823324395), category);
    w.fjo(StringTable.Lookup(-823324416), keywords);
    w.fjn(StringTable.Lookup(-823324376), description);
    // Unlike the other two dates, the created date bypasses WriteDate, so it is written even when
    // unset.
    w.fjn(StringTable.Lookup(-823324198), createdDate);
    DocumentMetadataWriter.WriteDate(w, StringTable.Lookup(-823324223), modifiedDate);
    DocumentMetadataWriter.WriteDate(w, StringTable.Lookup(-823324169), printedDate);
    w.fjo(StringTable.Lookup(-823324188), printedBy);
    w.qgk();
  }

  private static void WriteDate(ElementWriter3 w, string tagName, DateTime dt)
  {
    // A year of 1 or less means DateTime.MinValue or an unset value, so the element is left out
    // entirely.
    if (dt.Year <= 1)
      return;
    w.fjo(StringTable.Lookup(-823324266) + tagName);
    w.fjp(StringTable.Lookup(-823324281), StringTable.Lookup(-823324236));
    w.fjt(NumberFormatter2.nwx(dt));
    w.fjo();
  }
}
