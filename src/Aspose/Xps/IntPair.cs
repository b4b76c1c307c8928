/*
 * Record of kind 3 holding two integers, each zero until set through its setter.
 */
namespace Aspose.Xps
{
    internal sealed class IntPair : KindedRecord
    {
        private int first;
        private int second;
        public IntPair()
        {
        }
        public int GetFirst()
        {
            return first;
        }
        public void SetFirst(int value)
        {
            first = value;
        }
        public int GetSecond()
        {
            return second;
        }
        public void SetSecond(int value)
        {
            second = value;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override byte Kind()
        {
            // Fixed kind code that sets this record apart from other KindedRecord types.
            return 3;
        }
    }
}
