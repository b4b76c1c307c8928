using System.Collections.Generic;
using System.Windows.Media;

/// <summary>
///		Splits a glyph run into fill and stroke nodes.
/// </summary>
internal sealed class ShapeFactory3
{
	/// <summary>
	/// Font that processed with this class.
	/// </summary>
	protected DocumentContext host;

	/// <summary>
	/// 	A constructor
	/// </summary>
	public ShapeFactory3(DocumentContext font)
	{
		this.host = font;
	}

	/// <summary>
	/// 	Gets the fill nodes of the given glyph run.
	/// </summary>
	public ContentNode[] GetSubShapes( Block glyphRun) {
		List<ContentNode> scenes = new List<ContentNode>();
	    BlockStyle brush = glyphRun.GetStyle();

	    // Produces nothing when the run has no brush or the brush has no fill source.
	    if (brush != null && brush.Border != null) {
	        scenes.AddRange(
	            brush.Border.BuildPaths((ImageElementBase) glyphRun)
	            );
	    }
	    return scenes.ToArray();
	}

	/// <summary>
	/// 	 Gets nodes according with a given font and a Stroke brush type .
	/// </summary>
	public ContentNode[] GetOutlineShapes(Block glyphRun) {
		BlockStyle brush = glyphRun.GetStyle();
		List<ContentNode> scenes = new List<ContentNode>();

		// Skipped when the stroke colour is missing or equals Color2.hty.
		if (brush != null && brush.dir != Color2.Transparent  && brush.dir != null) {
			GlyphPath shape = GlyphPath.CreateFromRectangle(new System.Drawing.RectangleF(glyphRun.GetLocation(), glyphRun.cvm()));
			shape.SetFontSource( new BrushSource (brush.dir) );
			StateContainer scene = new StateContainer();
			scene.AddChild(shape);
			scenes.Add(scene);
		}

		return scenes.ToArray();
	}
}
