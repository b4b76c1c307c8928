/*
 * Ordered list of points with a fill rule, handled as a single element. Render passes it to
 * ElementVisitor.Enter(Polyline), Apply transforms every point in place, and GetSource returns an
 * independent copy with the same fill rule. Constructors given no fill rule keep Color2.hou.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

[Serializable]
internal sealed class Polyline : ContentNode, IPatchApplier, ISourceProvider
{
    private readonly Color2 m_FillRule = Color2.hou;
    private readonly List<PointF> m_pts = new List<PointF>();

    #region Construction
    public Polyline()
    {
    }

    public Polyline(Color2 paramFillRule)
    {
        m_FillRule = paramFillRule;
    }

    public Polyline(PointF paramLeft, PointF paramRight)
    {
        m_pts.Add(paramLeft);
        m_pts.Add(paramRight);
    }

    public Polyline(PointF paramLeft, PointF paramRight, Color2 paramFillRule)
        : this(paramLeft, paramRight)
    {
        this.m_FillRule = paramFillRule;
    }

    /// <summary>
    /// Reads the array as x, y pairs. With an odd length the last value is ignored, since the pair
    /// count is Length / 2, so {1, 2, 3} gives one point.
    /// </summary>
    public Polyline(float[] paramLeft)
    {
        int size = paramLeft.Length / 2;
        for (int i = 0; i < size; i++)
        {
            this.m_pts.Add(new PointF(paramLeft[i * 2], paramLeft[i * 2 + 1]));
        }
    }

    public Polyline(float[] paramLeft, Color2 paramFillRule)
        : this(paramLeft)
    {
        m_FillRule = paramFillRule;
    }

    public Polyline(PointF[] paramLeft)
    {
        foreach (PointF item in paramLeft)
        {
            m_pts.Add(item);
        }
    }

    /// <summary>
    /// Keeps the caller's list itself rather than copying it, so changes made by either side,
    /// including those made by Apply, are seen by both.
    /// </summary>
    public Polyline(List<PointF> paramLeft)
    {
        m_pts = paramLeft;
    }

    public Polyline(PointF[] paramLeft, Color2 paramFillRule)
        : this(paramLeft)
    {
        m_FillRule = paramFillRule;
    }
    #endregion
    #region Public Operations
    public List<PointF> GetPoints()
    {
        return m_pts;
    }

    public override void Render(ElementVisitor paramCFuncImpl)
    {
        paramCFuncImpl.Enter(this);
    }
    #endregion

    #region Public Operations
    /// <summary>
    /// The points are copied into an array for TransformPointArray, then written back by index, so
    /// the point count and order are unchanged.
    /// </summary>
    public void Apply(AffineMatrix2 t)
    {
        PointF[] pointlist = new PointF[m_pts.Count];
        for (int i = 0; i < m_pts.Count; i++)
        {
            pointlist[i] = m_pts[i];
        }
        t.TransformPointArray(pointlist);

        for (int i = 0; i < pointlist.Length; i++)
        {
            m_pts[i] = pointlist[i];
        }

   
    }
    #endregion

    #region Overriding of base Object operations

    public ContentNode GetSource()
    {
        Polyline clone = new Polyline(m_FillRule);
        for (int i = 0; i < m_pts.Count; i++)
        {
            PointF p = m_pts[i];
            clone.m_pts.Add(new PointF(p.X, p.Y));
        }
        return clone;
    }
    #endregion


    public Color2 GetStyle()
    {
        return m_FillRule;
    }
}
