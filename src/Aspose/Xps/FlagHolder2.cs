/*
 * Mutable holder for one boolean, false unless set by the constructor, read and changed through
 * GetValue and SetValue.
 */
namespace Aspose.Xps
{
    internal sealed class FlagHolder2
    {
        private bool value;
        public FlagHolder2()
        {
        }
        public FlagHolder2(bool value)
        {
            this.value = value;
        }
        public bool GetValue()
        {
            return value;
        }
        public void SetValue(bool value)
        {
            this.value = value;
        }
    }
}
