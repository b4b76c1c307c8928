internal sealed partial class FieldValueReader {
	private sealed partial class FieldValueEnumerator : System.Collections.Generic.IEnumerable<bic>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<bic>, System.IDisposable, System.Collections.IEnumerator {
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
	}
}
