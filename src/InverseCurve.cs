/*
 * Inverts a curve by bisection: Solve finds an x in [0, 1] whose EvaluateY(x) reaches t. When t
 * lies at or beyond an endpoint value, Solve returns 0 or 1. Subclasses supply EvaluateY and may
 * fill samples.
 */
using System;

internal abstract class InverseCurve : CurveBase
{
  protected float[] samples;

  public abstract float EvaluateY(float x);

  public abstract bool IsMonotonic();

  public virtual void Prepare()
  {
  }

  public float Solve(float t)
  {
    return this.SolveRange(t, 0.0f, this.EvaluateY(0.0f), 1f, this.EvaluateY(1f));
  }

  private float SolveRange(float t, float tLow, float fLow, float tHigh, float fHigh)
  {
    if (t <= fLow)
      return tLow;
    if (t >= fHigh)
      return tHigh;
    // Stops once the bracket is at most 1E-05 wide and returns whichever end's value lies nearer
    // t.
    if (tHigh - tLow <= 1E-05)
    {
      float num1 = Math.Abs(t - fLow);
      float num2 = Math.Abs(fHigh - t);
      return num1 < num2 ? tLow : tHigh;
    }
    float num = (tLow + tHigh) / 2f;
    float fMid = this.EvaluateY(num);
    // Each step keeps the half where t lies, treating EvaluateY as rising from tLow to tHigh.
    return t <= fMid ? this.SolveRange(t, tLow, fLow, num, fMid) : this.SolveRange(t, num, fMid, tHigh, fHigh);
  }

  public float[] GetSamples()
  {
    return this.samples;
  }

  public void SetSamples(float[] value)
  {
    this.samples = value;
  }
}
