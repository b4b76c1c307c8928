internal sealed partial class FieldValueReader {
	/// <summary>
	/// The values of this reader's public instance fields, one per field. The fields are read when
	/// the enumeration reaches them, not when this is called.
	/// </summary>
	public System.Collections.Generic.IEnumerable<bic> GetValues() {
		FieldValueEnumerator values = new FieldValueEnumerator(-2);
		values.owner = this;
		return values;
	}
	private sealed partial class FieldValueEnumerator : System.Collections.Generic.IEnumerable<bic>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<bic>, System.IDisposable, System.Collections.IEnumerator {
		// -2: not yet handed out, 0: handed out and not started, 1: on a field, -1: finished.
		private int state;
		private bic current;
		private int threadId;
		internal FieldValueReader owner;
		private System.Reflection.FieldInfo[] fields;
		private int index;
		[System.Diagnostics.DebuggerHidden]
		public FieldValueEnumerator(int initialState) {
			state = initialState;
			// The creating thread's id is recorded with the starting state so a later call can
			// tell whether this instance may be handed out directly or a fresh copy is needed.
			threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
		}
		bool System.Collections.IEnumerator.MoveNext() {
			FieldValueReader reader = owner;
			switch (state) {
			case 0:
				// State is set to -1 before any work, so an exception during reflection or a cast
				// leaves the enumerator finished rather than retrying the same step.
				state = -1;
				// Only public instance fields declared on FieldValueReader itself are listed;
				// inherited and non-public fields are skipped, and GetFields guarantees no
				// particular order.
				fields = typeof(FieldValueReader).GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
				index = 0;
				break;
			case 1:
				state = -1;
				// State 1 means the previous call returned a field value; resuming advances to the
				// next field before reading it.
				index++;
				break;
			default:
				// Any other state, including -1 after completion or failure, ends enumeration, so
				// further MoveNext calls keep returning false.
				return false;
			}
			if (index < fields.Length) {
				// Every listed field must hold a bic, or be null; any other field type throws
				// InvalidCastException here and leaves the enumerator finished.
				current = (bic)fields[index].GetValue(reader);
				state = 1;
				return true;
			}
			// The field array is dropped once the end is reached, and state is already -1, so a
			// finished enumerator never reads fields again.
			fields = null;
			return false;
		}
		/// <summary>
		/// The creating thread gets this instance the first time; any other call gets a fresh
		/// enumerator over the same reader.
		/// </summary>
		System.Collections.Generic.IEnumerator<bic> System.Collections.Generic.IEnumerable<bic>.GetEnumerator() {
			if (state == -2 && threadId == System.Threading.Thread.CurrentThread.ManagedThreadId) {
				state = 0;
				return this;
			}
			FieldValueEnumerator fresh = new FieldValueEnumerator(0);
			fresh.owner = owner;
			return fresh;
		}
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
			return ((System.Collections.Generic.IEnumerable<bic>)this).GetEnumerator();
		}
		bic System.Collections.Generic.IEnumerator<bic>.Current {
			get { return current; }
		}
		object System.Collections.IEnumerator.Current {
			get { return current; }
		}
		/// <summary>
		/// An enumeration cannot be restarted; ask the reader for its values again instead.
		/// </summary>
		void System.Collections.IEnumerator.Reset() {
			throw new System.NotSupportedException();
		}
		/// <summary>
		/// Ends the enumeration: MoveNext returns false from now on.
		/// </summary>
		void System.IDisposable.Dispose() {
			state = -1;
		}
	}
}
