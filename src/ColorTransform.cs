/*
 * Applies a 3×3 matrix, plus offsets when the matrix has 12 entries, to the first three components
 * of a colour array in place. Each value goes through ColorMath.Clamp01 both before and after the
 * matrix is applied.
 */
using System;
using System.Collections.Generic;
using System.Threading;

internal sealed class ColorTransform
{
  private float[] matrix;
  public ColorTransform(float[] colorTransform)
  {
    if (colorTransform.Length != 12 && colorTransform.Length != 9)
    {
      throw new System.ArgumentException(StringTable.Lookup(-823326041));
    }

    this.matrix = colorTransform;
  }

  public void Transform(float[] color)
  {
    float c = ColorMath.Clamp01(color[0]);
    float m = ColorMath.Clamp01(color[1]);
    float y = ColorMath.Clamp01(color[2]);

    // The matrix is read row by row: entries 0–2, 3–5 and 6–8 each produce one output from the
    // clamped inputs.
    float c2 = this.matrix[0] * c + this.matrix[1] * m + this.matrix[2] * y;
    float m2 = this.matrix[3] * c + this.matrix[4] * m + this.matrix[5] * y;
    float y2 = this.matrix[6] * c + this.matrix[7] * m + this.matrix[8] * y;

    if (this.matrix.Length == 12)
    {
      c2 += this.matrix[9];
      m2 += this.matrix[10];
      y2 += this.matrix[11];
    }

    // Overwrite the color
    color[0] = ColorMath.Clamp01(c2);
    color[1] = ColorMath.Clamp01(m2);
    color[2] = ColorMath.Clamp01(y2);
  }
}
