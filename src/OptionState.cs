using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Holds a flag and an amount.
/// </summary>
internal sealed class OptionState : OptionBase
{
  /// <summary>
  /// The flag.
  /// </summary>
  private bool flag;
  /// <summary>
  /// The amount.
  /// </summary>
  private double amount;
  /// <summary>
  /// Initializes a new instance of the <see cref="OptionState"/> class.
  /// </summary>
  public OptionState()
  {
  }
  /// <summary>
  /// Gets the flag.
  /// </summary>
  public bool GetFlag()
  {
    return this.flag;
  }
  /// <summary>
  /// Sets the flag.
  /// </summary>
  public void SetFlag(bool value)
  {
    this.flag = value;
  }
  /// <summary>
  /// Gets the amount.
  /// </summary>
  public double GetAmount()
  {
    return this.amount;
  }
  /// <summary>
  /// Sets the amount.
  /// </summary>
  public void SetAmount(double value)
  {
    this.amount = value;
  }
}
