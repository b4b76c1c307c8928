/*
 * Holds a 2-D affine transform as six floats and maps points as x' = x·m11 + y·m21 + offsetX and
 * y' = x·m12 + y·m22 + offsetY. Beside the floats it keeps a state code whose bits record which
 * parts are present, so transforms and compositions can skip zero or unit terms. Each operation
 * has a prepend form, where the new step acts on points before the existing transform, and an
 * append form, where it acts after; the ...WithOrder methods route prepend requests to the plain
 * methods. Mutators update the elements and the state together, either step by step or by calling
 * UpdateState, which derives the state from the values afresh. Equality compares the six elements
 * unless a derived type asks for reference equality.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

internal class AffineMatrix2
{
    /// <summary>
    /// Set only through the protected constructor; when true, Equals and GetHashCode fall back to
    /// object identity, while the == and != operators still compare elements through AreEqual.
    /// </summary>
    private bool useReferenceEquality;
    private float m11;
    private float m12;
    private float m21;
    private float m22;
    private float offsetX;
    private float offsetY;
    /// <summary>
    /// Bit 1 means an offset is present, bit 2 a diagonal other than 1,1, and bit 4 a non-zero m12
    /// or m21. UpdateState gives 4 or 5 only when m11 and m22 are both zero, and 6 or 7 when the
    /// off-diagonal comes with a non-zero diagonal entry. Values outside 0 to 7 make the transform
    /// methods throw.
    /// </summary>
    private int state;
    /// <summary>
    /// Holds 0 for the identity, 1 for a pure translation and -1 otherwise; "|= 1" leaves -1 as it
    /// is and turns 0 into 1.
    /// </summary>
    private int typeCache;

    /// <summary>
    /// Leaves state and typeCache at their zero defaults, which together with m11 = m22 = 1 and
    /// zero offsets is the identity.
    /// </summary>
    public AffineMatrix2()
    {
        m11 = m22 = 1f;
    }

    /// <summary>
    /// The arguments come in the order GetElements returns them, so passing those six values back
    /// rebuilds the matrix; UpdateState then derives the state from the values.
    /// </summary>
    public AffineMatrix2(float m11, float m12, float m21, float m22, float offsetX, float offsetY)
    {
        this.m11 = m11;
        this.m12 = m12;
        this.m21 = m21;
        this.m22 = m22;
        this.offsetX = offsetX;
        this.offsetY = offsetY;
        UpdateState();
    }

    protected AffineMatrix2(float m11, float m12, float m21, float m22, float offsetX, float offsetY, bool useReferenceEquality)
        : this(m11, m12, m21, m22, offsetX, offsetY)
    {
        // The flag is set after the chained constructor has run, so the state is derived exactly
        // as for the public constructor.
        this.useReferenceEquality = useReferenceEquality;
    }

    /// <summary>
    /// Maps a state to the state after a prepended 90° turn, which moves the diagonal into the
    /// off-diagonal and back: 0 and 2 become 4, 1 and 3 become 5, 4 becomes 2, 5 becomes 3, and 6
    /// and 7 stay. The translation bit is kept because a prepended rotation leaves the offset
    /// alone.
    /// </summary>
    private static readonly int[] RotatedStates = new int[] { 4, 5, 4, 5, 2, 3, 6, 7 };

    /// <summary>
    /// Tests the elements themselves rather than the state, so it answers correctly even where a
    /// bit is set for a part that holds identity values.
    /// </summary>
    public bool IsIdentity()
    {
        return m11 == 1f && m12 == 0f && m21 == 0f && m22 == 1f && offsetX == 0f && offsetY == 0f;
    }

    public float[] GetElements()
    {
        return new float[] { m11, m12, m21, m22, offsetX, offsetY };
    }

    /// <summary>
    /// A null matrix counts as the identity.
    /// </summary>
    public static bool IsNullOrIdentity(AffineMatrix2 matrix)
    {
        return (object)matrix == null || matrix.IsIdentity();
    }

    /// <summary>
    /// Moves the source centre to the origin, scales by the ratio of sizes and moves to the target
    /// centre, each step appended. Example: source (0,0,10,20) to target (100,100,20,10) gives
    /// offset (-5,-10); scaling by (2,0.5) turns it into (-10,-5); adding the target centre
    /// (110,105) gives (100,100), so the source corner (0,0) lands on (100,100). A source of zero
    /// width or height gives an infinite or NaN factor.
    /// </summary>
    public static AffineMatrix2 CreateRectangleTransform(RectangleF source, RectangleF target)
    {
        AffineMatrix2 matrix = new AffineMatrix2();
        float sourceCenterX = source.X + source.Width / 2f;
        float sourceCenterY = source.Y + source.Height / 2f;
        matrix.Translate(-sourceCenterX, -sourceCenterY);
        float scaleX = target.Width / source.Width;
        float scaleY = target.Height / source.Height;
        matrix.ScaleWithOrder(scaleX, scaleY, MatrixOrder.Append);
        float targetCenterX = target.X + target.Width / 2f;
        float targetCenterY = target.Y + target.Height / 2f;
        matrix.TranslateWithOrder(targetCenterX, targetCenterY, MatrixOrder.Append);
        return matrix;
    }

    /// <summary>
    /// Transforms the points in place, starting at offset for count points, with the end clamped to
    /// the array length. The state picks a formula that leaves out terms known to be zero or one;
    /// state 0 leaves the points untouched.
    /// </summary>
    public void TransformPoints(PointF[] points, int offset, int count)
    {
        int currentState = state;
        int end = offset + count;
        if (end > points.Length)
        {
            end = points.Length;
        }
        for (int i = offset; i < end; i++)
        {
            float x = points[i].X;
            float y = points[i].Y;
            switch (currentState)
            {
                case 0:
                    continue;
                case 7:
                    points[i] = new PointF(x * m11 + y * m21 + offsetX, x * m12 + y * m22 + offsetY);
                    continue;
                case 6:
                    points[i] = new PointF(x * m11 + y * m21, x * m12 + y * m22);
                    continue;
                // States 4 and 5 rely on m11 and m22 being zero, so only the swapped terms remain.
                case 5:
                    points[i] = new PointF(y * m21 + offsetX, x * m12 + offsetY);
                    continue;
                case 4:
                    points[i] = new PointF(y * m21, x * m12);
                    continue;
                case 3:
                    points[i] = new PointF(x * m11 + offsetX, y * m22 + offsetY);
                    continue;
                case 2:
                    points[i] = new PointF(x * m11, y * m22);
                    continue;
                case 1:
                    points[i] = new PointF(x + offsetX, y + offsetY);
                    continue;
                default:
                    ThrowInvalidState();
                    continue;
            }
        }
    }

    /// <summary>
    /// Uses the same per-state formulas as TransformPoints for a single point and returns a new
    /// value.
    /// </summary>
    public PointF TransformPoint(PointF point)
    {
        PointF result = new PointF(point.X, point.Y);
        float x = result.X;
        float y = result.Y;
        switch (state)
        {
            case 7:
                result = new PointF(x * m11 + y * m21 + offsetX, x * m12 + y * m22 + offsetY);
                break;
            case 6:
                result = new PointF(x * m11 + y * m21, x * m12 + y * m22);
                break;
            case 5:
                result = new PointF(y * m21 + offsetX, x * m12 + offsetY);
                break;
            case 4:
                result = new PointF(y * m21, x * m12);
                break;
            case 3:
                result = new PointF(x * m11 + offsetX, y * m22 + offsetY);
                break;
            case 2:
                result = new PointF(x * m11, y * m22);
                break;
            case 1:
                result = new PointF(x + offsetX, y + offsetY);
                break;
            case 0:
                break;
            default:
                ThrowInvalidState();
                break;
        }
        return result;
    }

    public void TransformPointArray(PointF[] points)
    {
        TransformPoints(points, 0, points.Length);
    }

    /// <summary>
    /// Maps only the top-left and bottom-right corners and builds the rectangle from them. Under
    /// rotation or shear the other two corners play no part, and a negative scale gives a negative
    /// width or height.
    /// </summary>
    public RectangleF TransformRectangle(RectangleF rectangle)
    {
        PointF topLeft = TransformPoint(new PointF(rectangle.Left, rectangle.Top));
        PointF bottomRight = TransformPoint(new PointF(rectangle.Right, rectangle.Bottom));
        return RectangleF.FromLTRB(topLeft.X, topLeft.Y, bottomRight.X, bottomRight.Y);
    }

    /// <summary>
    /// An appended scale multiplies the first column (m11, m21, offsetX) by scaleX and the second
    /// column (m12, m22, offsetY) by scaleY; terms the state marks as zero are skipped.
    /// </summary>
    public void ScaleWithOrder(float scaleX, float scaleY, MatrixOrder order)
    {
        if (order == MatrixOrder.Prepend)
        {
            Scale(scaleX, scaleY);
            return;
        }
        // From state 0 or 1 the scale bit is set even when both factors are 1. The result still
        // transforms correctly because the diagonal then holds 1 and 1.
        if (state == 1 || state == 0)
        {
            state |= 2;
        }
        // With the off-diagonal bit but not the scale bit, m11 and m22 are zero and would stay
        // zero, so only m21 and m12 are scaled.
        if ((state & 4) != 0)
        {
            m21 *= scaleX;
            m12 *= scaleY;
            if ((state & 2) != 0)
            {
                m11 *= scaleX;
                m22 *= scaleY;
            }
        }
        else
        {
            m11 *= scaleX;
            m22 *= scaleY;
        }
        if ((state & 1) != 0)
        {
            offsetX *= scaleX;
            offsetY *= scaleY;
        }
        typeCache = -1;
    }

    /// <summary>
    /// A prepended scale multiplies the first row (m11, m12) by scaleX and the second row (m21,
    /// m22) by scaleY. The offset is untouched because the scale acts on points before the
    /// translation.
    /// </summary>
    public void Scale(float scaleX, float scaleY)
    {
        int current = state;
        if ((current & 2) != 0)
        {
            m11 *= scaleX;
            m22 *= scaleY;
        }
        switch (current)
        {
            case 4:
            case 5:
            case 6:
            case 7:
                m21 *= scaleY;
                m12 *= scaleX;
                // A zero factor can clear both off-diagonal entries. The off-diagonal bit is then
                // dropped and translation kept, and the scale bit is set unless the diagonal is
                // 1,1.
                if (m21 == 0f && m12 == 0f)
                {
                    current &= 1;
                    if (m11 == 1f && m22 == 1f)
                    {
                        typeCache = current == 0 ? 0 : 1;
                    }
                    else
                    {
                        current |= 2;
                        typeCache = -1;
                    }
                    state = current;
                }
                return;
            case 2:
            case 3:
                // Example: scaling by (2,2) and then by (0.5,0.5) brings the diagonal back to 1,1,
                // so the scale bit is dropped and state 2 returns to 0.
                if (m11 == 1f && m22 == 1f)
                {
                    current &= 1;
                    state = current;
                    typeCache = current == 0 ? 0 : 1;
                    return;
                }
                typeCache = -1;
                return;
            case 0:
            case 1:
                // In states 0 and 1 the diagonal holds 1,1, so the product is just the factors.
                m11 = scaleX;
                m22 = scaleY;
                if (scaleX != 1f || scaleY != 1f)
                {
                    state = current | 2;
                    typeCache = -1;
                }
                return;
            default:
                ThrowInvalidState();
                return;
        }
    }

    /// <summary>
    /// An appended translation adds to the offset directly. A state outside 0 to 7 returns
    /// unchanged here rather than throwing.
    /// </summary>
    public void TranslateWithOrder(float dx, float dy, MatrixOrder order)
    {
        if (order == MatrixOrder.Prepend)
        {
            Translate(dx, dy);
            return;
        }
        switch (state)
        {
            default:
                return;
            // These states have no offset, so the offset is assigned rather than added. In the odd
            // states an existing offset is summed, and the translation bit stays set even if the
            // sum comes to zero.
            case 0:
            case 2:
            case 4:
            case 6:
                offsetX = dx;
                offsetY = dy;
                state |= 1;
                typeCache |= 1;
                return;
            case 1:
            case 3:
            case 5:
            case 7:
                offsetX += dx;
                offsetY += dy;
                return;
        }
    }

    /// <summary>
    /// A prepended translation passes (dx, dy) through the linear part and adds the result to the
    /// offset. In state 2 with m11 = 2 and m22 = 3, Translate(5, 1) gives offset (10, 3) and state
    /// 3. When the new offset is zero the translation bit is cleared, and typeCache is decremented
    /// so 1 becomes 0 while -1 is kept.
    /// </summary>
    public void Translate(float dx, float dy)
    {
        switch (state)
        {
            case 7:
                offsetX = dx * m11 + dy * m21 + offsetX;
                offsetY = dx * m12 + dy * m22 + offsetY;
                if (offsetX == 0f && offsetY == 0f)
                {
                    state = 6;
                    if (typeCache != -1)
                    {
                        typeCache--;
                    }
                }
                return;
            case 6:
                offsetX = dx * m11 + dy * m21;
                offsetY = dx * m12 + dy * m22;
                if (offsetX != 0f || offsetY != 0f)
                {
                    state = 7;
                    typeCache |= 1;
                }
                return;
            case 5:
                offsetX = dy * m21 + offsetX;
                offsetY = dx * m12 + offsetY;
                if (offsetX == 0f && offsetY == 0f)
                {
                    state = 4;
                    if (typeCache != -1)
                    {
                        typeCache--;
                    }
                }
                return;
            case 4:
                offsetX = dy * m21;
                offsetY = dx * m12;
                if (offsetX != 0f || offsetY != 0f)
                {
                    state = 5;
                    typeCache |= 1;
                }
                return;
            case 3:
                offsetX = dx * m11 + offsetX;
                offsetY = dy * m22 + offsetY;
                if (offsetX == 0f && offsetY == 0f)
                {
                    state = 2;
                    if (typeCache != -1)
                    {
                        typeCache--;
                    }
                }
                return;
            case 2:
                offsetX = dx * m11;
                offsetY = dy * m22;
                if (offsetX != 0f || offsetY != 0f)
                {
                    state = 3;
                    typeCache |= 1;
                }
                return;
            case 1:
                offsetX = dx + offsetX;
                offsetY = dy + offsetY;
                if (offsetX == 0f && offsetY == 0f)
                {
                    state = 0;
                    typeCache = 0;
                }
                return;
            case 0:
                offsetX = dx;
                offsetY = dy;
                if (dx != 0f || dy != 0f)
                {
                    state = 1;
                    typeCache = 1;
                }
                return;
            default:
                ThrowInvalidState();
                return;
        }
    }

    /// <summary>
    /// An appended multiplication makes this = this × other, so other acts on points after this
    /// transform. Separate cases for other being a translation, a scale or a pure swap avoid the
    /// full product.
    /// </summary>
    public void MultiplyWithOrder(AffineMatrix2 other, MatrixOrder order)
    {
        if (order == MatrixOrder.Prepend)
        {
            MultiplyInPlace(other);
            return;
        }
        float temp;
        float temp2;
        int current = state;
        float otherM11, otherM22, otherM21, otherM12, otherOffsetX, otherOffsetY;
        int otherState = other.state;
        switch (otherState)
        {
            case 0:
                return;
            // Other is a pure translation, so its offset is added as in TranslateWithOrder.
            case 1:
                switch (current)
                {
                    default:
                        return;
                    case 0:
                    case 2:
                    case 4:
                    case 6:
                        offsetX = other.offsetX;
                        offsetY = other.offsetY;
                        state = current | 1;
                        typeCache |= 1;
                        return;
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                        offsetX += other.offsetX;
                        offsetY += other.offsetY;
                        return;
                }
            // Other is a pure scale, handled like ScaleWithOrder with other's diagonal as the
            // factors.
            case 2:
                if (current == 1 || current == 0)
                {
                    state = current | 2;
                }
                otherM11 = other.m11;
                otherM22 = other.m22;
                if ((current & 4) != 0)
                {
                    m21 *= otherM11;
                    m12 *= otherM22;
                    if ((current & 2) != 0)
                    {
                        m11 *= otherM11;
                        m22 *= otherM22;
                    }
                }
                else
                {
                    m11 *= otherM11;
                    m22 *= otherM22;
                }
                if ((current & 1) != 0)
                {
                    offsetX *= otherM11;
                    offsetY *= otherM22;
                }
                typeCache = -1;
                return;
            // Other has only off-diagonal entries, so the columns of this are swapped and scaled:
            // m11 becomes m12·other.m21 and m12 becomes m11·other.m12, and likewise for the second
            // row and the offset. States 4 and 5 lose the off-diagonal bit and gain the scale bit
            // (4 becomes 2, 5 becomes 3), states 0 to 3 gain the off-diagonal bit, and 6 and 7
            // keep theirs.
            case 4:
                if (current == 5 || current == 4)
                {
                    current |= 2;
                    state = current ^ 4;
                }
                if (current == 1 || current == 0 || current == 3 || current == 2)
                {
                    state = current ^ 4;
                }
                otherM21 = other.m21;
                otherM12 = other.m12;
                temp = m11;
                m11 = m12 * otherM21;
                m12 = temp * otherM12;
                temp = m21;
                m21 = m22 * otherM21;
                m22 = temp * otherM12;
                temp = offsetX;
                offsetX = offsetY * otherM21;
                offsetY = temp * otherM12;
                typeCache = -1;
                return;
            default:
                otherM11 = other.m11;
                otherM21 = other.m21;
                otherOffsetX = other.offsetX;
                otherM12 = other.m12;
                otherM22 = other.m22;
                otherOffsetY = other.offsetY;
                // The general case first carries this offset through other's linear part and adds
                // other's offset. The switch then forms the linear product using only the entries
                // the current state marks as non-zero.
                if ((current & 1) != 0)
                {
                    temp = offsetX;
                    temp2 = offsetY;
                    otherOffsetX = otherOffsetX + temp * otherM11 + temp2 * otherM21;
                    otherOffsetY = otherOffsetY + temp * otherM12 + temp2 * otherM22;
                }
                switch (current)
                {
                    case 6:
                    case 7:
                        offsetX = otherOffsetX;
                        offsetY = otherOffsetY;
                        temp = m11;
                        temp2 = m12;
                        m11 = temp * otherM11 + temp2 * otherM21;
                        m12 = temp * otherM12 + temp2 * otherM22;
                        temp = m21;
                        temp2 = m22;
                        m21 = temp * otherM11 + temp2 * otherM21;
                        m22 = temp * otherM12 + temp2 * otherM22;
                        break;
                    case 4:
                    case 5:
                        offsetX = otherOffsetX;
                        offsetY = otherOffsetY;
                        temp = m12;
                        m11 = temp * otherM21;
                        m12 = temp * otherM22;
                        temp = m21;
                        m21 = temp * otherM11;
                        m22 = temp * otherM12;
                        break;
                    case 2:
                    case 3:
                        offsetX = otherOffsetX;
                        offsetY = otherOffsetY;
                        temp = m11;
                        m11 = temp * otherM11;
                        m12 = temp * otherM12;
                        temp = m22;
                        m21 = temp * otherM21;
                        m22 = temp * otherM22;
                        break;
                    // An identity or pure translation takes other's linear part as it is, and the
                    // state is the union of both states' bits.
                    case 0:
                    case 1:
                        offsetX = otherOffsetX;
                        offsetY = otherOffsetY;
                        m11 = otherM11;
                        m12 = otherM12;
                        m21 = otherM21;
                        m22 = otherM22;
                        state = current | otherState;
                        typeCache = -1;
                        return;
                    default:
                        ThrowInvalidState();
                        break;
                }
                // The other branches recompute the state from the values, since a product can
                // cancel terms.
                UpdateState();
                return;
        }
    }

    /// <summary>
    /// A prepended multiplication makes this = other × this, so other acts on points first. A pure
    /// translation or pure scale is handed to Translate or Scale.
    /// </summary>
    public void MultiplyInPlace(AffineMatrix2 other)
    {
        float temp, otherM21, otherM12;
        int current = state;
        int otherState = other.state;
        // From the identity, other's present parts are copied over. The test against 6 also copies
        // a zero diagonal when other has state 4, so the identity's 1,1 are not left behind. State
        // and typeCache are then taken from other.
        if (current == 0)
        {
            if ((otherState & 6) != 0)
            {
                m11 = other.m11;
                m22 = other.m22;
            }
            if ((otherState & 4) != 0)
            {
                m21 = other.m21;
                m12 = other.m12;
            }
            if ((otherState & 1) != 0)
            {
                offsetX = other.offsetX;
                offsetY = other.offsetY;
            }
            state = otherState;
            typeCache = other.typeCache;
            return;
        }
        switch (otherState)
        {
            case 0:
                return;
            case 1:
                Translate(other.offsetX, other.offsetY);
                return;
            case 2:
                Scale(other.m11, other.m22);
                return;
            // For other with only off-diagonal entries, the rows of this are swapped and scaled:
            // the first becomes other.m12 times the second, and the second becomes other.m21 times
            // the first. The offset is untouched. XOR with 6 turns states 2 and 3 into 4 and 5,
            // and states 4 and 5 into 2 and 3.
            case 4:
                switch (current)
                {
                    case 6:
                    case 7:
                        otherM21 = other.m21;
                        otherM12 = other.m12;
                        temp = m11;
                        m11 = m21 * otherM12;
                        m21 = temp * otherM21;
                        temp = m12;
                        m12 = m22 * otherM12;
                        m22 = temp * otherM21;
                        typeCache = -1;
                        return;
                    case 4:
                    case 5:
                        m11 = m21 * other.m12;
                        m21 = 0f;
                        m22 = m12 * other.m21;
                        m12 = 0f;
                        state = current ^ 6;
                        typeCache = -1;
                        return;
                    case 2:
                    case 3:
                        m21 = m11 * other.m21;
                        m11 = 0f;
                        m12 = m22 * other.m12;
                        m22 = 0f;
                        state = current ^ 6;
                        typeCache = -1;
                        return;
                    // A pure translation under a swap keeps its offset and takes the swapped
                    // entries, which gives state 5.
                    case 1:
                        m11 = 0f;
                        m21 = other.m21;
                        m12 = other.m12;
                        m22 = 0f;
                        state = 5;
                        typeCache = -1;
                        return;
                }
                break;
        }
        float temp2;
        float otherM11 = other.m11;
        otherM21 = other.m21;
        float otherOffsetX = other.offsetX;
        otherM12 = other.m12;
        float otherM22 = other.m22;
        float otherOffsetY = other.offsetY;
        switch (current)
        {
            case 6:
            case 7:
                // The product is computed in full here. State 6 only gains the translation bit
                // when other brings one, and the state is not recomputed from the values.
                if (current == 6)
                {
                    state = current | otherState;
                }
                temp = m11;
                temp2 = m21;
                m11 = otherM11 * temp + otherM12 * temp2;
                m21 = otherM21 * temp + otherM22 * temp2;
                // The new offset is this offset plus other's offset carried through this linear
                // part.
                offsetX = offsetX + otherOffsetX * temp + otherOffsetY * temp2;
                temp = m12;
                temp2 = m22;
                m12 = otherM11 * temp + otherM12 * temp2;
                m22 = otherM21 * temp + otherM22 * temp2;
                offsetY = offsetY + otherOffsetX * temp + otherOffsetY * temp2;
                typeCache = -1;
                return;
            case 4:
            case 5:
                temp = m21;
                m11 = otherM12 * temp;
                m21 = otherM22 * temp;
                offsetX += otherOffsetY * temp;
                temp = m12;
                m12 = otherM11 * temp;
                m22 = otherM21 * temp;
                offsetY += otherOffsetX * temp;
                break;
            case 2:
            case 3:
                temp = m11;
                m11 = otherM11 * temp;
                m21 = otherM21 * temp;
                offsetX += otherOffsetX * temp;
                temp = m22;
                m12 = otherM12 * temp;
                m22 = otherM22 * temp;
                offsetY += otherOffsetY * temp;
                break;
            // A pure translation takes other's linear part, adds the two offsets and keeps the
            // translation bit.
            case 1:
                m11 = otherM11;
                m21 = otherM21;
                offsetX += otherOffsetX;
                m12 = otherM12;
                m22 = otherM22;
                offsetY += otherOffsetY;
                state = otherState | 1;
                typeCache = -1;
                return;
            default:
                ThrowInvalidState();
                break;
        }
        UpdateState();
    }

    /// <summary>
    /// Appends a shear whose m21 is tan(angleX) and m12 is tan(angleY), in degrees as for the
    /// rotations, so x gains y·tan(angleX) and y gains x·tan(angleY). An angle near 90 gives a very
    /// large tangent.
    /// </summary>
    public void SkewByAngles(double angleX, double angleY)
    {
        double radiansX = AngleMath.ToRadians(angleX);
        double radiansY = AngleMath.ToRadians(angleY);
        AffineMatrix2 skew = new AffineMatrix2(1f, (float)Math.Tan(radiansY), (float)Math.Tan(radiansX), 1f, 0f, 0f);
        MultiplyWithOrder(skew, MatrixOrder.Append);
    }

    /// <summary>
    /// An appended rotation turns every row, offset included: a row (x, y) becomes (x·cos − y·sin,
    /// x·sin + y·cos). Multiples of 90° go to exact swaps, because the floating-point sine and
    /// cosine of such angles are not exactly 0 or 1; they would leave tiny entries and a general
    /// state.
    /// </summary>
    public void RotateWithOrder(float angle, MatrixOrder order)
    {
        if (angle == 0f)
        {
            return;
        }
        if (order == MatrixOrder.Prepend)
        {
            Rotate(angle);
            return;
        }
        if (angle == 90f || angle == -270f)
        {
            AppendRotate90();
            return;
        }
        if (angle == -90f || angle == 270f)
        {
            AppendRotateMinus90();
            return;
        }
        if (angle == 180f || angle == -180f)
        {
            AppendRotate180();
            return;
        }
        double radians = AngleMath.ToRadians(angle);
        double sin = Math.Sin(radians);
        double cos = Math.Cos(radians);
        // When the cosine is exactly 1 the rotation is the identity and the matrix is left as it
        // is.
        if (cos != 1d)
        {
            float x = m11;
            float y = m12;
            m11 = (float)(cos * x - sin * y);
            m12 = (float)(sin * x + cos * y);
            x = m21;
            y = m22;
            m21 = (float)(cos * x - sin * y);
            m22 = (float)(sin * x + cos * y);
            x = offsetX;
            y = offsetY;
            offsetX = (float)(cos * x - sin * y);
            offsetY = (float)(sin * x + cos * y);
            UpdateState();
        }
    }

    /// <summary>
    /// A prepended rotation mixes the two rows: the first becomes cos·row1 + sin·row2 and the
    /// second becomes −sin·row1 + cos·row2. The offset is untouched because the rotation acts on
    /// points before the translation. The exact cases for multiples of 90° are taken first, as in
    /// the appended form.
    /// </summary>
    public void Rotate(float angle)
    {
        if (angle == 0f)
        {
            return;
        }
        if (angle == 90f || angle == -270f)
        {
            Rotate90();
            return;
        }
        if (angle == -90f || angle == 270f)
        {
            RotateMinus90();
            return;
        }
        if (angle == 180f || angle == -180f)
        {
            Rotate180();
            return;
        }
        double radians = AngleMath.ToRadians(angle);
        double sin = Math.Sin(radians);
        double cos = Math.Cos(radians);
        if (cos != 1d)
        {
            float first = m11;
            float second = m21;
            m11 = (float)(cos * first + sin * second);
            m21 = (float)(-sin * first + cos * second);
            first = m12;
            second = m22;
            m12 = (float)(cos * first + sin * second);
            m22 = (float)(-sin * first + cos * second);
            UpdateState();
        }
    }

    /// <summary>
    /// The three appended steps move the centre to the origin, rotate, and move it back.
    /// </summary>
    public void RotateAtWithOrder(float angle, PointF center, MatrixOrder order)
    {
        if (order == MatrixOrder.Prepend)
        {
            RotateAt(angle, center);
            return;
        }
        TranslateWithOrder(-center.X, -center.Y, MatrixOrder.Append);
        RotateWithOrder(angle, MatrixOrder.Append);
        TranslateWithOrder(center.X, center.Y, MatrixOrder.Append);
    }

    /// <summary>
    /// Prepended steps act on points in the reverse order of the calls, so points are still moved
    /// by −center first, then rotated, then moved back.
    /// </summary>
    public void RotateAt(float angle, PointF center)
    {
        Translate(center.X, center.Y);
        Rotate(angle);
        Translate(-center.X, -center.Y);
    }

    /// <summary>
    /// Row 1 becomes row 2 and row 2 becomes the negated row 1. The new state comes from
    /// RotatedStates and loses the scale bit when the diagonal ends up 1,1. Example: a −90° turn
    /// (m21 = 1, m12 = −1, state 4) followed by this gives m11 = m22 = 1 and a zero off-diagonal,
    /// so state 2 drops to 0.
    /// </summary>
    private void Rotate90()
    {
        float temp = m11;
        m11 = m21;
        m21 = -temp;
        temp = m12;
        m12 = m22;
        m22 = -temp;
        int newState = RotatedStates[state];
        if ((newState & 6) == 2 && m11 == 1f && m22 == 1f)
        {
            newState -= 2;
        }
        state = newState;
        typeCache = -1;
    }

    /// <summary>
    /// Negates the linear part; the off-diagonal entries need negating only when present. Without
    /// them, a diagonal of −1,−1 becomes 1,1 and drops the scale bit, and anything else gains it:
    /// the identity becomes state 2 with −1,−1.
    /// </summary>
    private void Rotate180()
    {
        m11 = -m11;
        m22 = -m22;
        int current = state;
        if ((current & 4) != 0)
        {
            m21 = -m21;
            m12 = -m12;
        }
        else if (m11 == 1f && m22 == 1f)
        {
            state = current & ~2;
        }
        else
        {
            state = current | 2;
        }
        typeCache = -1;
    }

    /// <summary>
    /// Mirrors Rotate90: row 1 becomes the negated row 2 and row 2 becomes row 1. The same state
    /// table applies because the same parts swap.
    /// </summary>
    private void RotateMinus90()
    {
        float temp = m11;
        m11 = -m21;
        m21 = temp;
        temp = m12;
        m12 = -m22;
        m22 = temp;
        int newState = RotatedStates[state];
        if ((newState & 6) == 2 && m11 == 1f && m22 == 1f)
        {
            newState -= 2;
        }
        state = newState;
        typeCache = -1;
    }

    /// <summary>
    /// Each row (x, y), offset included, becomes (−y, x), and the state is recomputed from the
    /// values.
    /// </summary>
    private void AppendRotate90()
    {
        float temp = m11;
        m11 = -m12;
        m12 = temp;
        temp = m21;
        m21 = -m22;
        m22 = temp;
        temp = offsetX;
        offsetX = -offsetY;
        offsetY = temp;
        UpdateState();
    }

    /// <summary>
    /// Negates all six values, offset included, which appends a half turn.
    /// </summary>
    private void AppendRotate180()
    {
        m11 = -m11;
        m21 = -m21;
        m12 = -m12;
        m22 = -m22;
        offsetX = -offsetX;
        offsetY = -offsetY;
        UpdateState();
    }

    /// <summary>
    /// Each row (x, y), offset included, becomes (y, −x).
    /// </summary>
    private void AppendRotateMinus90()
    {
        float temp = m11;
        m11 = m12;
        m12 = -temp;
        temp = m21;
        m21 = m22;
        m22 = -temp;
        temp = offsetX;
        offsetX = offsetY;
        offsetY = -temp;
        UpdateState();
    }

    /// <summary>
    /// Resets the values, state and typeCache together, so the identity shortcut in every method
    /// applies at once.
    /// </summary>
    public void SetIdentity()
    {
        m11 = m22 = 1f;
        m12 = m21 = offsetX = offsetY = 0f;
        state = 0;
        typeCache = 0;
    }

    /// <summary>
    /// Copies the values, state and typeCache through the default constructor, so the copy compares
    /// by value even when this one compares by reference.
    /// </summary>
    public AffineMatrix2 Clone()
    {
        return new AffineMatrix2
        {
            m11 = m11,
            m12 = m12,
            m21 = m21,
            m22 = m22,
            offsetX = offsetX,
            offsetY = offsetY,
            state = state,
            typeCache = typeCache
        };
    }

    /// <summary>
    /// Folds the six elements into a long with a factor of 31 and XORs its two halves, using the
    /// same elements that AreEqual compares.
    /// </summary>
    public override int GetHashCode()
    {
        if (useReferenceEquality)
        {
            return base.GetHashCode();
        }
        long hash = m11.GetHashCode();
        hash = hash * 31L + m21.GetHashCode();
        hash = hash * 31L + offsetX.GetHashCode();
        hash = hash * 31L + m12.GetHashCode();
        hash = hash * 31L + m22.GetHashCode();
        hash = hash * 31L + offsetY.GetHashCode();
        return (int)hash ^ (int)(hash >> 32);
    }

    public override bool Equals(object obj)
    {
        if (useReferenceEquality)
        {
            return base.Equals(obj);
        }
        AffineMatrix2 other = obj as AffineMatrix2;
        if ((object)other == null)
        {
            return false;
        }
        return AreEqual(this, other);
    }

    /// <summary>
    /// The same reference, two nulls included, counts as equal and a single null does not.
    /// Otherwise all six elements must match exactly, with no tolerance.
    /// </summary>
    public static bool AreEqual(AffineMatrix2 first, AffineMatrix2 second)
    {
        if ((object)first == (object)second)
        {
            return true;
        }
        if ((object)first == null)
        {
            return false;
        }
        if ((object)second == null)
        {
            return false;
        }
        return first.m11 == second.m11 && first.m12 == second.m12 && first.m21 == second.m21 && first.m22 == second.m22 && first.offsetX == second.offsetX && first.offsetY == second.offsetY;
    }

    public static bool operator ==(AffineMatrix2 first, AffineMatrix2 second)
    {
        return AreEqual(first, second);
    }

    public static bool operator !=(AffineMatrix2 first, AffineMatrix2 second)
    {
        return !AreEqual(first, second);
    }

    public float GetM11()
    {
        return m11;
    }

    public float GetM12()
    {
        return m12;
    }

    public float GetM21()
    {
        return m21;
    }

    public float GetM22()
    {
        return m22;
    }

    public float GetOffsetX()
    {
        return offsetX;
    }

    public float GetOffsetY()
    {
        return offsetY;
    }

    public override string ToString()
    {
        // Passes the elements in the order GetElements returns them.
        return string.Format(StringTable.Lookup(-823316765), new object[] { m11, m12, m21, m22, offsetX, offsetY });
    }

    /// <summary>
    /// Derives the state from the values alone by checking the off-diagonal, then the diagonal,
    /// then the offset. typeCache becomes 0 or 1 only for the identity and a pure translation.
    /// </summary>
    private void UpdateState()
    {
        if (m21 == 0f && m12 == 0f)
        {
            if (m11 == 1f && m22 == 1f)
            {
                if (offsetX == 0f && offsetY == 0f)
                {
                    state = 0;
                    typeCache = 0;
                    return;
                }
                state = 1;
                typeCache = 1;
                return;
            }
            if (offsetX == 0f && offsetY == 0f)
            {
                state = 2;
                typeCache = -1;
                return;
            }
            state = 3;
            typeCache = -1;
            return;
        }
        if (m11 == 0f && m22 == 0f)
        {
            if (offsetX == 0f && offsetY == 0f)
            {
                state = 4;
                typeCache = -1;
                return;
            }
            state = 5;
            typeCache = -1;
            return;
        }
        if (offsetX == 0f && offsetY == 0f)
        {
            state = 6;
            typeCache = -1;
            return;
        }
        state = 7;
        typeCache = -1;
    }

    /// <summary>
    /// Reached only when state holds a value outside 0 to 7.
    /// </summary>
    private static void ThrowInvalidState()
    {
        throw new ExecutionEngineException(StringTable.Lookup(-823316804));
    }
}
