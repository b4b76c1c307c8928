using System;

/// <summary>
/// A conversion between a profile's colour space and the connection space, in either direction.
/// BuildTransform must run before colours are converted.
/// </summary>
internal abstract class ColorTransformBase
{
    private ColorProfile profile;
    private bool forward;
    private int inputCount = -1;

    /// <summary>
    /// Sets the profile to convert with and the direction; the transform must be built again
    /// afterwards.
    /// </summary>
    /// <param name="forward">True to convert from the profile's colour space to the connection
    /// space, false for the reverse.</param>
    public void SetProfile(ColorProfile profile, bool forward)
    {
        this.profile = profile;
        this.forward = forward;
        this.inputCount = -1;
    }

    public ColorProfile GetProfile()
    {
        return profile;
    }

    public bool IsForward()
    {
        return forward;
    }

    /// <summary>
    /// Reads the number of components a colour of the profile's space has; unsupported spaces
    /// throw.
    /// </summary>
    public virtual void BuildTransform()
    {
        inputCount = ColorMath.GetComponentCount(profile.GetHeader().DataColorSpace);
    }

    /// <summary>
    /// Converts the colour held in the array, in place.
    /// </summary>
    public abstract void ConvertColor(float[] values);

    /// <summary>
    /// Checks that the transform is built and the array holds a whole colour.
    /// </summary>
    protected void PrepareInput(float[] values)
    {
        if (inputCount < 0)
        {
            throw new InvalidOperationException();
        }
        if (values == null)
        {
            throw new ArgumentNullException(nameof(values));
        }
        if (values.Length < inputCount)
        {
            throw new ArgumentException(nameof(values));
        }
    }

    /// <summary>
    /// Lifts negative results to zero; neither device values nor XYZ go below it.
    /// </summary>
    protected void FinishOutput(float[] values)
    {
        for (int i = 0; i < inputCount; i++)
        {
            values[i] = ColorMath.ClampNonNegative(values[i]);
        }
    }

    /// <summary>
    /// The tone curve stored under the signature.
    /// </summary>
    protected InverseCurve ReadCurve(TagSignature signature)
    {
        InverseCurve curve = profile.GetTag(signature) as InverseCurve;
        if (curve == null)
        {
            throw new MissingTagException();
        }
        return curve;
    }

    /// <summary>
    /// The inverse of the tone curve stored under the signature.
    /// </summary>
    protected InverseCurve ReadInverseCurve(TagSignature signature)
    {
        return new InvertedCurve(ReadCurve(signature));
    }
}
