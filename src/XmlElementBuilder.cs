/*
 * Base for builders that fill a model element from an XML node.
 */
using System.Xml;
using Aspose.Xps.XpsModel;

internal abstract class XmlElementBuilder
{
	public abstract void BuildElement(XpsElement element, XmlNode node);
	protected XmlElementBuilder()
	{
	}
}
