using System.Windows;

/// <summary>
///     Represent a node with a rotate transform matrix.
/// </summary>
internal sealed class RotationTransform : Adjuster
{
    /// <summary>
    ///     A rotation angle in degrees.
    /// </summary>
    private Angle rotation;

    /// <summary>
    ///     Initializes a new instance of the <see cref="RotationTransform"/>.
    /// </summary>
    public RotationTransform()
    {
    }

    /// <summary>
    ///     Gets the rotation angle in degrees.
    /// </summary>
    public Angle GetRotation()
    {
        return rotation;
    }

    /// <summary>
    ///     Sets the rotation angle in degrees.
    /// </summary>
    /// <param name="value">
    ///     The new rotation angle in degrees.
    /// </param>
    public void SetRotation(Angle value)
    {
        this.rotation = value;
    }

    /// <summary>
    ///     The method transforms the specified color.
    /// </summary>
    /// <param name="color">
    ///     The color needs to be transformed.
    /// </param>
    /// <returns>
    ///     The transformed color.
    /// </returns>
    public override Color2 ApplyTransform(Color2 color) {
        AngleCalculator2 calculator = new AngleCalculator2(color);
        // The angle is converted to a fraction of a full turn, so 90 becomes 0.25.
        calculator.RotateHue(this.GetRotation().GetDegrees() / 360.0);
        // Only the first channel is copied from the input; the rest comes from the rotated result.
        return new Color2(color.qvf(), calculator.ToColor());
    }

    /// <summary>
    ///     Creates a copy of the current <see cref="Adjuster"/>.
    /// </summary>
    /// <returns>
    ///     The <see cref="Adjuster"/> copy of this instance.
    /// </returns>
    public override Adjuster Clone()
    {
        RotationTransform infoRotate = new RotationTransform();
        // The Angle object is shared with the clone, not duplicated.
        infoRotate.SetRotation(this.GetRotation());
        return infoRotate;
    }
}
