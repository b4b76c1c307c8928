using System.Drawing;

/// <summary>
/// Render target holding one solid colour, the same for every bounds and transform. A new one is
/// black.
/// </summary>
internal sealed class DefaultTarget : IRenderTarget
{
    private Color2 color = Color2.hou;

    /// <summary>
    /// Takes the colour of another solid target; other kinds of target carry no single colour,
    /// so they leave this one unchanged.
    /// </summary>
    public void Assign(IRenderTarget source)
    {
        DefaultTarget solid = source as DefaultTarget;
        if (solid != null)
        {
            color = solid.color;
        }
    }

    public IRenderTarget Clone()
    {
        DefaultTarget copy = new DefaultTarget();
        copy.color = color;
        return copy;
    }

    public Color2 GetColor(RectangleF bounds, AffineMatrix2 transform)
    {
        return color;
    }
}
