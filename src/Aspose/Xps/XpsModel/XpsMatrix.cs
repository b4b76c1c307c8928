/*
 * Wraps a two-dimensional affine transform of six floats (m11, m12, m21, m22, offsetX, offsetY) as
 * an XPS model element. XML input goes through ParseMatrix, which takes the Matrix attribute text
 * and hands it to DashArrayFormatter.ParseMatrix; the constructor chain then copies the six values
 * into a private FloatMatrix. Every transform and composition method delegates to that one
 * instance and changes it in place, so all holders of the same XpsMatrix see the change. Equality
 * compares the six values one by one, and ToString writes them in constructor order.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;

namespace Aspose.Xps.XpsModel
{
    public sealed class XpsMatrix : XpsElement
    {
        /// <summary>
        /// The element's only state. Scale, Translate, Multiply, Skew, Rotate, RotateAround and
        /// Reset change it in place, and GetMatrixValues hands it out directly.
        /// </summary>
        private readonly FloatMatrix matrix;

        /// <summary>
        /// Accepts either an attribute or an element node; the XmlNode overload of ParseMatrix
        /// decides how each kind is read.
        /// </summary>
        internal XpsMatrix(XmlNode node, DocumentContext2 package)
        : this(package, ParseMatrix(node, package))
        {
        }

        internal XpsMatrix(XmlElement element, DocumentContext2 package)
        : this(package, ParseMatrix(element, package))
        {
        }

        /// <summary>
        /// Reads the six components out of the given matrix into a new FloatMatrix, so the new
        /// element never shares storage with the source; CreateCopy relies on this.
        /// </summary>
        internal XpsMatrix(DocumentContext2 package, AffineMatrix2 matrix)
        : this(package, matrix.GetM11(), matrix.GetM12(), matrix.GetM21(), matrix.GetM22(), matrix.GetOffsetX(), matrix.GetOffsetY())
        {
        }

        /// <summary>
        /// Every other constructor ends here.
        /// </summary>
        internal XpsMatrix(DocumentContext2 package, float m11, float m12, float m21, float m22, float offsetX, float offsetY) : base(package)
        {
            this.matrix = new FloatMatrix(m11, m12, m21, m22, offsetX, offsetY);
            this.Context = package;
        }

        /// <summary>
        /// The element itself must be named MatrixTransform and must carry a Matrix attribute, or
        /// an ArgumentException is thrown that names the parent element.
        /// </summary>
        internal static AffineMatrix2 ParseMatrix(XmlElement element, DocumentContext2 package)
        {
            if (element.Name != XpsElementName.MatrixTransform)
                throw new ArgumentException(string.Format(Resources.TheElement0HaveNotAChild1, StringTable.Lookup(-823221002), element.ParentNode.Name));

            if (!element.HasAttribute(XpsAttributeName.Matrix))
                throw new ArgumentException(string.Format(Resources.TheElement0HaveNotAChild1, StringTable.Lookup(-823221002), element.ParentNode.Name));

            return DashArrayFormatter.ParseMatrix(element.GetAttribute(XpsAttributeName.Matrix));
        }

        /// <summary>
        /// An attribute is parsed straight from its value text. Any other node must have children
        /// and is cast to XmlElement. The XPath query from the string table must then select
        /// exactly one node, which the XmlElement overload validates.
        /// </summary>
        internal static AffineMatrix2 ParseMatrix(XmlNode node, DocumentContext2 package)
        {
            if (node is XmlAttribute)
                return DashArrayFormatter.ParseMatrix(((XmlAttribute)node).Value);

            if (!node.HasChildNodes)
                throw new ArgumentException(string.Format(Resources.TheElement0HaveNotAChild1, XpsElementName.MatrixTransform, node.ParentNode.Name));

            XmlNodeList nodeList = ((XmlElement)node).SelectNodes(StringTable.Lookup(-823205786), package.NsManager);
            // If two matching children are present, Count is 2 and this throws rather than picking
            // the first one.
            if (nodeList.Count == 0 || nodeList.Count > 1)
                throw new ArgumentException(string.Format(Resources.TheElement0HaveNotAChild1, XpsElementName.MatrixTransform, node.ParentNode.Name));

            return ParseMatrix((XmlElement)nodeList[0], package);
        }

        public float M11 { get { return this.matrix.GetM11(); } }
        public float M12 { get { return this.matrix.GetM12(); } }
        public float M21 { get { return this.matrix.GetM21(); } }
        public float M22 { get { return this.matrix.GetM22(); } }
        /// <summary>
        /// M31 and M32 expose the X and Y offsets.
        /// </summary>
        public float M31 { get { return this.matrix.GetOffsetX(); } }
        public float M32 { get { return this.matrix.GetOffsetY(); } }
        public bool IsIdentity { get { return this.matrix.IsIdentity(); } }

        /// <summary>
        /// Returns nothing, so the results come back through the given array.
        /// </summary>
        public void TransformPoints(PointF[] points, int startIndex, int numberOfPoints)
        {
            this.matrix.TransformPoints(points, startIndex, numberOfPoints);
        }

        public PointF TransformPoint(PointF point)
        {
            return this.matrix.TransformPoint(point);
        }

        public void TransformPoints(PointF[] points)
        {
            this.matrix.TransformPointArray(points);
        }

        public RectangleF Transform(RectangleF rect)
        {
            return this.matrix.TransformRectangle(rect);
        }

        /// <summary>
        /// With MatrixOrder.Prepend the new scale applies before the existing transform; with
        /// Append it applies after it.
        /// </summary>
        public void Scale(float scaleX, float scaleY, MatrixOrder matrixOrder)
        {
            this.matrix.ScaleWithOrder(scaleX, scaleY, matrixOrder);
        }

        public void Scale(float scaleX, float scaleY)
        {
            this.matrix.Scale(scaleX, scaleY);
        }
        
        public void Translate(float offsetX, float offsetY, MatrixOrder matrixOrder)
        {
            this.matrix.TranslateWithOrder(offsetX, offsetY, matrixOrder);
        }

        public void Translate(float offsetX, float offsetY)
        {
            this.matrix.Translate(offsetX, offsetY);
        }

        /// <summary>
        /// Reads Elements[0] to [3] as m11, m12, m21, m22 and OffsetX/OffsetY as the translation,
        /// so the System.Drawing matrix is never stored.
        /// </summary>
        public void Multiply(Matrix matrix, MatrixOrder matrixOrder)
        {
            this.matrix.MultiplyWithOrder(
                new AffineMatrix2(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.OffsetX, matrix.OffsetY), matrixOrder);
        }

        public void Multiply(Matrix matrix)
        {
            this.matrix.MultiplyInPlace(new AffineMatrix2(matrix.Elements[0], matrix.Elements[1], matrix.Elements[2], matrix.Elements[3], matrix.OffsetX, matrix.OffsetY));
        }

        /// <summary>
        /// Uses the other element's live internal matrix from GetMatrixValues rather than a copy.
        /// </summary>
        public void Multiply(XpsMatrix matrix, MatrixOrder matrixOrder)
        {
            this.matrix.MultiplyWithOrder(matrix.GetMatrixValues(), matrixOrder);
        }

        public void Multiply(XpsMatrix matrix)
        {
            this.matrix.MultiplyInPlace(matrix.GetMatrixValues());
        }

        public void Skew(double skewX, double skewY)
        {
            this.matrix.SkewByAngles(skewX, skewY);
        }
        
        public void Rotate(float angle, MatrixOrder matrixOrder)
        {
            this.matrix.RotateWithOrder(angle, matrixOrder);
        }

        public void Rotate(float angle)
        {
            this.matrix.Rotate(angle);
        }

        /// <summary>
        /// Rotates around the pivot instead of the origin.
        /// </summary>
        public void RotateAround(float angle, PointF pivot, MatrixOrder matrixOrder)
        {
            this.matrix.RotateAtWithOrder(angle, pivot, matrixOrder);
        }

        public void RotateAround(float angle, PointF pivot)
        {
            this.matrix.RotateAt(angle, pivot);
        }

        /// <summary>
        /// Afterwards IsIdentity reports true.
        /// </summary>
        public void Reset ()
        {
            this.matrix.SetIdentity();
        }

        /// <summary>
        /// Delegates to the stored matrix, while Equals below decides by the six component values.
        /// </summary>
        public override int GetHashCode()
        {
            return this.matrix.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            XpsMatrix m = obj as XpsMatrix;
            if (m == null)
                return false;
            return XpsMatrix.Equals(this, m);
        }

        /// <summary>
        /// Two null references compare equal through ReferenceEquals, and one null alone gives
        /// false.
        /// </summary>
        public static bool Equals(XpsMatrix a, XpsMatrix b)
        {
            if (ReferenceEquals(a, b))
                return true;

            // The object casts keep these checks from calling the overloaded == operator, which
            // would recurse back into this method.
            if (((object)a == null) || ((object)b == null))
                return false;

            // float.Equals treats NaN as equal to NaN and 0f as equal to -0f. So two matrices that
            // both hold NaN at M11 compare equal, which == on raw floats would not do.
            if (a.M11.Equals(b.M11) &&
            a.M12.Equals(b.M12) &&
            a.M21.Equals(b.M21) &&
            a.M22.Equals(b.M22) &&
            a.M31.Equals(b.M31) &&
            a.M32.Equals(b.M32))
                return true;

            return false;
        }

        public static bool operator ==(XpsMatrix a, XpsMatrix b)
        {
            return XpsMatrix.Equals(a, b);
        }

        public static bool operator !=(XpsMatrix a, XpsMatrix b)
        {
            return !XpsMatrix.Equals(a, b);
        }

        /// <summary>
        /// Writes the values in the same order the constructor takes them, comma-separated, each
        /// formatted by NumberFormatter2.FormatFloat.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0},{1},{2},{3},{4},{5}", 
                NumberFormatter2.FormatFloat(this.M11),
                NumberFormatter2.FormatFloat(this.M12),
                NumberFormatter2.FormatFloat(this.M21),
                NumberFormatter2.FormatFloat(this.M22),
                NumberFormatter2.FormatFloat(this.M31),
                NumberFormatter2.FormatFloat(this.M32));
        }

        /// <summary>
        /// Double dispatch: the visitor receives this element through its matrix-specific method.
        /// </summary>
        internal override void Accept(XpsModelVisitor visitor)
        {
            visitor.VisitMatrix(this);
        }

        /// <summary>
        /// Returns the live internal matrix, not a copy, so changing the result changes this
        /// element.
        /// </summary>
        internal AffineMatrix2 GetMatrixValues()
        {
            return this.matrix;
        }

        /// <summary>
        /// Copies into this element's own Context, with no parent and parentIndex -1.
        /// </summary>
        public XpsMatrix Clone()
        {
            return (XpsMatrix)this.CreateCopy(true, this.Context, null, -1);
        }

        #region XpsElement Members
        /// <summary>
        /// Ignores deep, parent and parentIndex and builds an element from the current values in
        /// the given package.
        /// </summary>
        internal override XpsElement CreateCopy(bool deep, DocumentContext2 package, XpsElement parent, int parentIndex)
        {
            return new XpsMatrix(package, this.matrix);
        }

        /// <summary>
        /// Adds only a constructor that forwards the six values to AffineMatrix2, along with a
        /// fixed true flag.
        /// </summary>
        private sealed class FloatMatrix : AffineMatrix2
        {
            internal FloatMatrix(float m11, float m12, float m21, float m22, float dx, float dy) : base(m11, m12, m21, m22, dx, dy, true)
            {
            }
        }
        #endregion
    }
}
