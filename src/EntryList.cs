/*
 * A list of Item whose Clone returns a new list with the same elements in order, each added as-is.
 */
using System;
using System.Collections.Generic;
internal sealed class EntryList : List<Item>, ICloneable {
	public EntryList() : base() {
	}

	public object Clone() {
		EntryList a = new EntryList();
		foreach (Item g in this) {
			a.Add(g);
		}

		return a;
	}
}
