/*
 * Stores a double in units of 1/100000. FromUnscaled multiplies by 100000 (1.5 becomes 150000) and
 * GetUnscaledValue divides back, while the parameterless constructor leaves 0.
 */
using System;

internal sealed class FixedDecimal
{
    private readonly double m_AsUnits;

    public FixedDecimal()
    {
    }

    public FixedDecimal(double paramAsUnit)
    {
        m_AsUnits = paramAsUnit;
    }

    public static FixedDecimal FromUnscaled(double paramAsFixed)
    {
        return new FixedDecimal(paramAsFixed * 100000.0);
    }

    #region Public operations
    /// <summary>
    /// Compares the stored doubles exactly with double.Equals, so two NaN values count as equal and
    /// values differing in the last bit do not. GetHashCode hashes the same double.
    /// </summary>
    public bool IsEqualTo(FixedDecimal obj)
    {
        if (obj == null) return false;

        if (this == obj) return true;

        return obj.m_AsUnits.Equals(this.m_AsUnits);
    }
    #endregion

    #region Overriding of base Object operations

    public override bool Equals(object obj)
    {
        if (obj == null) return false;

        if (this == obj) return true;

        if (obj.GetType() != typeof(FixedDecimal)) return false;

        return (this.IsEqualTo((FixedDecimal)obj));
    }

    public override int GetHashCode()
    {
        return m_AsUnits.GetHashCode();
    }
    #endregion

    public double GetScaledValue()
    {
        return m_AsUnits;
    }

    public double GetUnscaledValue()
    {
        return m_AsUnits / 100000.0;
    }
}
