namespace Aspose.Xps.XpsModel
{
	/// <summary>
	/// Provides a reference to target element in the XpsDocument containing hyperlink.
	/// </summary>
	/// <example>
	/// This example shows how to create a useful link from a text in the document.
	/// <code class="text-cs">
	/// using Aspose.Xps.XpsModel;
	/// 
	/// namespace Aspose.Xps.Examples.CSharp.XpsModel
	/// {
	///     class CreateHyperlink
	///     {
	///         public static void Run()
	///         {
	///             // Create an XpsDocument.
	///             XpsDocument XpsDoc = new XpsDocument("Sample.xps", FileAccess.Write);
	/// 
	///             // Add a page.
	///             XpsPage Page = XpsDoc.AddPage(XpsPageSize.A4);
	/// 
	///             // Create a canvas element. It will be a target for the hyperlink.
	///             XpsCanvas targetCanvas = new XpsCanvas();
	/// 
	///             // Add a path to the canvas. The path will have a GeometryFigure element.
	///             XpsPath targetPath = new XpsPath(targetCanvas, new XpsGeometryFigure());
	/// 
	///             // Create some rectangle for the path.
	///             Rectangle RectGeometry = new Rectangle(300f, 300f, 20f, 40f);
	/// 
	///             // Set up the parameters for the path. It will be of Black brush and have some stroke.
	///             XpsPath.PathParameters PathParams = new XpsPath.PathParameters
	///             (XpsWindingRule.NonZero, RectGeometry, XpsColor.Black,
	///             XpsLineCapStyle.Flat, XpsLineJoinStyle.Miter, 1f, 2f, null, 0f, XpsColor.Yellow,
	///             0.5f, XpsLineCapStyle.Square, 0.5f, XpsLineCapStyle.Square, null, null);
	/// 
	///             // Apply the parameters to the path.
	///             targetPath.SetPathParameters(PathParams);
	/// 
	///             // At this point you can do whatever you want with the target path.
	///             // Let's just render it into the page.
	///             Page.Canvas.Children.Add(targetCanvas);
	/// 
	///             // The link
	///             Rectangle linkRectangle = new Rectangle(100f, 100f, 100f, 20f);
	///             XpsGeometryFigure linkGeomFigure = new XpsGeometryFigure();
	///             LineSegment linkLine1 = new LineSegment(new System.Drawing.PointF(100f, 100f));
	///             LineSegment linkLine2 = new LineSegment(new System.Drawing.PointF(200f, 100f));
	///             LineSegment linkLine3 = new LineSegment(new System.Drawing.PointF(200f, 120f));
	///             LineSegment linkLine4 = new LineSegment(new System.Drawing.PointF(100f, 120f));
	///             linkGeomFigure.AddSegment(linkLine1);
	///             linkGeomFigure.AddSegment(linkLine2);
	///             linkGeomFigure.AddSegment(linkLine3);
	///             linkGeomFigure.AddSegment(linkLine4);
	///             
	///             XpsPath.PathParameters linkPathParams = new XpsPath.PathParameters
	///                 (XpsWindingRule.NonZero, RectGeometry, XpsColor.Black,
	///                 XpsLineCapStyle.Flat, XpsLineJoinStyle.Miter, 1f, 2f);
	/// 
	///             PathStyleStretch linkPathStyleStretch = new PathStyleStretch
	///                 (PathStyleStretchAlignmentX.Left, PathStyleStretchAlignmentY.Top, PathStyleTileMode.None);
	/// 
	///             Page.AddHyperlink(new XpsElementLinkTarget(targetPath),
	///                 linkGeomFigure, linkPathParams, linkPathStyleStretch);
	/// 
	///             // Close the document.
	///             XpsDoc.Close();
	///         }
	///     }
	/// }
	/// </code>
	/// </example>
	public sealed class XpsElementLinkTarget : XpsHyperlinkTarget
	{
		/// <summary>
		/// Exactly one of the element or the anchor name is set by a constructor; the other stays
		/// null unless a setter assigns it later.
		/// </summary>
		XpsElement _DestinationElement;
        string _StructureElementName;

		/// <summary>
		/// Initializes a new instance of the <see cref="XpsElementLinkTarget"/> class.
		/// </summary>
		/// <param name="targetPage">Hyperlink target page.</param>
		public XpsElementLinkTarget(XpsPage targetPage)
			: this(targetPage as XpsElement)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XpsElementLinkTarget"/> class.
		/// </summary>
		/// <param name="targetCanvas">Hyperlink target canvas.</param>
		public XpsElementLinkTarget(XpsCanvas targetCanvas)
			: this(targetCanvas as XpsElement)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XpsElementLinkTarget"/> class.
		/// </summary>
		/// <param name="targetPath">Hyperlink target path.</param>
		public XpsElementLinkTarget(XpsPath targetPath)
			: this(targetPath as XpsElement)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="XpsElementLinkTarget"/> class.
		/// </summary>
		/// <param name="targetGlyphs">Hyperlink target glyphs.</param>
		public XpsElementLinkTarget(XpsGlyphs targetGlyphs)
			: this(targetGlyphs as XpsElement)
		{
		}

		/// <summary>
		/// All public constructors funnel here through an upcast, so the set of allowed target
		/// types is fixed by the public overloads while storage stays a plain XpsElement.
		/// </summary>
		private XpsElementLinkTarget(XpsElement destinationElement)
		{
			// A null argument is stored as is; nothing here rejects it.
			_DestinationElement = destinationElement;
		}

        /// <summary>
        /// Builds a target that names a structure element instead of holding an element reference,
        /// so the element field is left null.
        /// </summary>
        internal XpsElementLinkTarget(string structureElementName)
        {
            _StructureElementName = structureElementName;
        }

        /// <summary>
        /// Returns null when the target was built from a structure element name.
        /// </summary>
        internal XpsElement GetElement()
        {
			return _DestinationElement;
		}
        /// <summary>
        /// Replacing the element does not clear the anchor name, so both may be set at once after
        /// this call.
        /// </summary>
        internal void SetElement(XpsElement targetElement)
        {
			_DestinationElement = targetElement;
		}

        /// <summary>
        /// Returns null when the target was built from an element.
        /// </summary>
        internal string GetAnchor()
        {
            return _StructureElementName;
        }

        /// <summary>
        /// Setting the anchor does not clear the element reference.
        /// </summary>
        internal void SetAnchor(string structureElementTarget)
        {
            _StructureElementName = structureElementTarget;
        }
    }
}
