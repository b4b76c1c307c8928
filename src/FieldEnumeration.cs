internal static partial class FieldEnumeration {
	private static partial class Enumerators {
		internal sealed partial class RangeEnumerator : System.Collections.Generic.IEnumerable<FieldEnumeration.Enumerators.aax>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<FieldEnumeration.Enumerators.aax>, System.IDisposable, System.Collections.IEnumerator {
			/// <summary>
			/// DebuggerHidden keeps the debugger from stepping into this constructor, which only
			/// stores the starting state and the creating thread's managed id.
			/// </summary>
			[System.Diagnostics.DebuggerHidden]
			public RangeEnumerator(int initialState) {
				state = initialState;
				threadId = System.Threading.Thread.CurrentThread.ManagedThreadId;
			}
		}
	}
}
