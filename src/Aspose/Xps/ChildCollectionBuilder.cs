using System.Windows;

namespace Aspose.Xps { internal sealed class ChildCollectionBuilder : ChangeTracker { internal ChildCollectionBuilder(LayoutOptions context, LayoutState state): base(context, state) { } protected override void CreateSubtables() { fza = new IPositionFinder[fyy.qbd().Count]; for (int index = 0; index < fyy.qbd().Count; ++index) { IndexedTable2 table = fyy.qbd()[index] as IndexedTable2; if (table == null) { throw new InvalidTableException(string.Format(StringTable.Lookup(-823277914), fyy.qbb())); } fza[index] = new ChildNode(table, fyy); } } } }
