using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    /// <summary>
    /// Base of every node of the page model. An element belongs to one document context; elements
    /// that hold others (page, canvas, geometry, figure) expose them through <see cref="Items"/>,
    /// so indexing, counting and enumeration work the same on all of them.
    /// </summary>
    public abstract class XpsElement : IEnumerable<XpsElement>
    {
        private string key;
        /// <summary>
        /// Children of an element that holds no list of its own, set by SetContent.
        /// </summary>
        private ArrayList inlineContent;

        internal XpsElement(DocumentContext2 context)
        {
            Context = context;
        }

        /// <summary>
        /// Document context the element and its resources belong to.
        /// </summary>
        internal DocumentContext2 Context { get; set; }

        internal ElementKind Kind { get; set; }

        /// <summary>
        /// The list that holds the child elements, or null for an element without children.
        /// </summary>
        internal virtual IList Items
        {
            get { return inlineContent; }
        }

        /// <summary>
        /// Number of child elements.
        /// </summary>
        public int Count
        {
            get { return Items == null ? 0 : Items.Count; }
        }

        /// <summary>
        /// Child element at the index.
        /// </summary>
        public XpsElement this[int index]
        {
            get
            {
                if (Items == null)
                    throw new System.ArgumentOutOfRangeException("index");
                return (XpsElement)Items[index];
            }
        }

        /// <summary>
        /// Adds a child; a child of a type the list does not hold throws ArgumentException.
        /// </summary>
        internal virtual XpsElement Append(XpsElement element)
        {
            if (Items == null)
                throw new System.InvalidOperationException();
            Items.Add(element);
            return element;
        }

        internal XpsElement Insert(int index, XpsElement element)
        {
            if (Items == null)
                throw new System.InvalidOperationException();
            Items.Insert(index, element);
            return element;
        }

        internal XpsElement Remove(XpsElement element)
        {
            if (Items == null || !Items.Contains(element))
                return null;
            Items.Remove(element);
            return element;
        }

        internal XpsElement RemoveAt(int index)
        {
            XpsElement element = this[index];
            Items.RemoveAt(index);
            return element;
        }

        /// <summary>
        /// Replaces the children with the one element given.
        /// </summary>
        internal void SetContent(XpsElement element)
        {
            if (Items == null)
                inlineContent = new ArrayList();
            Items.Clear();
            if (element != null)
                Items.Add(element);
        }

        /// <summary>
        /// Sets the resource key the element is stored under in a resource dictionary.
        /// </summary>
        internal void SetKey(string resourceKey)
        {
            key = resourceKey;
        }

        internal string GetKey()
        {
            return key;
        }

        /// <summary>
        /// Reads the element's attributes and property elements. The base reads the resource key.
        /// </summary>
        internal virtual void ParseXml(XmlElement element)
        {
            XmlAttribute keyAttribute = element.Attributes[StringTable.Lookup(-823205530)];
            if (keyAttribute != null)
                SetKey(keyAttribute.Value);
        }

        /// <summary>
        /// Builds the child elements from the child nodes of the markup with the builder given.
        /// </summary>
        internal void Paint(XmlElementBuilder builder, XmlElement element)
        {
            foreach (XmlNode node in element.ChildNodes)
                builder.BuildElement(this, node);
            Finish(true);
        }

        /// <summary>
        /// Ends the building of the element: the children get their context set to this element's,
        /// and with recursive set their own children too.
        /// </summary>
        internal virtual void Finish(bool recursive = true)
        {
            if (Items == null)
                return;
            foreach (XpsElement child in Items)
            {
                if (child.Context == null)
                    child.Context = Context;
                if (recursive)
                    child.Finish(true);
            }
        }

        /// <summary>
        /// Takes over the kind, key and children of the source; children are copied when deep is set,
        /// shared otherwise.
        /// </summary>
        internal void CopyFrom(XpsElement source, bool deep)
        {
            Kind = source.Kind;
            key = source.key;
            if (source.Items == null)
                return;
            if (Items == null)
                inlineContent = new ArrayList();
            Items.Clear();
            int index = 0;
            foreach (XpsElement child in source.Items)
            {
                Items.Add(deep ? child.CreateCopy(true, Context, this, index) : child);
                index++;
            }
        }

        /// <summary>
        /// Returns a copy of the element bound to the context given; parent and index give where the
        /// copy will sit.
        /// </summary>
        internal abstract XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex);

        /// <summary>
        /// Lets the visitor see the element; the base passes the visitor on to the children.
        /// </summary>
        internal virtual void Accept(XpsModelVisitor visitor)
        {
            if (Items == null)
                return;
            foreach (XpsElement child in Items)
                child.Accept(visitor);
        }

        /// <summary>
        /// Copies an optional element into the context given, keeping null as null.
        /// </summary>
        internal static T CopyOf<T>(T element, DocumentContext2 package) where T : XpsElement
        {
            return element == null ? null : (T)element.CreateCopy(true, package, null, -1);
        }

        public IEnumerator<XpsElement> GetEnumerator()
        {
            if (Items == null)
                yield break;
            foreach (XpsElement child in Items)
                yield return child;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
