namespace Aspose.Xps.XpsModel
{
    /// <summary>
	/// Provides a reference to external resource located by URI.
	/// </summary>
	/// <example>
	/// This example shows how to create a link to the specified path.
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
	///             XpsDocument XpsDoc = new XpsDocument(@"Sample.xps", System.IO.FileAccess.Write);
	/// 
	///             // Add a page.
	///             XpsPage Page = XpsDoc.AddPage(XpsPageSize.A4);
	/// 
	///             // The link       
	///             Rectangle linkRectangle = new Rectangle(100f, 100f, 100f, 20f);
	///             
	///             // Create the figure for path drawing.
	///             XpsGeometryFigure linkGeomFigure = new XpsGeometryFigure();
	///             
	///             LineSegment linkLine1 = new LineSegment(new System.Drawing.PointF(100f, 100f));
	///             LineSegment linkLine2 = new LineSegment(new System.Drawing.PointF(200f, 100f));
	///             LineSegment linkLine3 = new LineSegment(new System.Drawing.PointF(200f, 120f));
	///             LineSegment linkLine4 = new LineSegment(new System.Drawing.PointF(100f, 120f));
	///             
	///             // Add the segments.
	///             linkGeomFigure.AddSegment(linkLine1);
	///             linkGeomFigure.AddSegment(linkLine2);
	///             linkGeomFigure.AddSegment(linkLine3);
	///             linkGeomFigure.AddSegment(linkLine4);
	///             
	///             XpsPath.PathParameters linkPathParams = new XpsPath.PathParameters
	///                 (XpsWindingRule.NonZero, linkRectangle, XpsColor.Black,
	///                 XpsLineCapStyle.Flat, XpsLineJoinStyle.Miter, 1f, 2f);
	/// 
	///             PathStyleStretch linkPathStyleStretch = new PathStyleStretch
	///                 (PathStyleStretchAlignmentX.Left, PathStyleStretchAlignmentY.Top, PathStyleTileMode.None);
	/// 
	///             // Create the hyperlink that will lead to the external resource.
	///             Page.AddHyperlink(new XpsExternalLinkTarget(@"Absolute file URI"),
	///                 linkGeomFigure, linkPathParams, linkPathStyleStretch);
	/// 
	///             // Close the document.
	///             XpsDoc.Close();
	///         }
	///     }
	/// }
	/// </code>
	/// </example>
	public sealed class XpsExternalLinkTarget : XpsHyperlinkTarget
	{
        /// <summary>
        /// The URI is kept exactly as given; no parsing, validation or normalisation happens here,
        /// so a relative or malformed string reaches whatever writes the link.
        /// </summary>
        private readonly string _TargetUri;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="XpsExternalLinkTarget"/> class.
		/// </summary>
		/// <param name="targetUri">Target URI.</param>
		public XpsExternalLinkTarget(string targetUri)
		{
			// A null URI is accepted and stored.
			_TargetUri = targetUri;
		}

		/// <summary>
		/// Returns the string passed to the constructor unchanged.
		/// </summary>
		internal string GetTargetUri()
		{
			return _TargetUri;
		}
	}
}
