/*
 * Exception type deriving from ProcessingException3, built with or without a message.
 */
namespace Aspose.Xps
{
    internal sealed class NamedText : ProcessingException3
    {
        public NamedText()
        {
        }
        public NamedText(string message)
            : base(message)
        {
        }
    }
}
