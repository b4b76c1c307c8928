using System.Windows;

namespace Aspose.Xps { internal sealed class ChildCollectionBuilder : ChangeTracker { internal ChildCollectionBuilder(LayoutOptions context, LayoutState state): base(context, state) { } protected override void CreateSubtables() { fza = new IPositionFinder[fyy.Subtables().Count]; for (int index = 0; index < fyy.Subtables().Count; ++index) { IndexedTable2 table = fyy.Subtables()[index] as IndexedTable2; if (table == null) { throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.LookupType())); } fza[index] = new ChildNode(table, fyy); } } } }
