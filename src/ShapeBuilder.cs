/*
 * Base for splitters that cut an element into parts against a limit, using the TileSplitter given
 * when built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Xml;
using Aspose.Xps.XpsModel;

internal abstract class ShapeBuilder
{
	protected TileSplitter context;

	public abstract ImageElementBase[] Tessellate(float tolerance, ImageElementBase element);
	protected ShapeBuilder(TileSplitter splitter)
	{
		context = splitter;
	}
}
