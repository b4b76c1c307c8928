using System;
using System.Collections.Generic;
using System.Threading;

/// <summary>
/// Value with an integer tag.
/// </summary>
internal sealed class TaggedValue : AtomBase
{
  /// <summary>
  /// Tag value
  /// </summary>
  private int tag;
  /// <summary>
  /// Ctor
  /// </summary>
  public TaggedValue()
  {
  }
  /// <summary>
  /// Tag value
  /// </summary>
  public int GetTag()
  {
      return tag;
  }
  /// <summary>
  /// Tag value
  /// </summary>
  public void SetTag(int value)
  {
      tag = value;
  }
  public override object GetBoxedValue()
  {
      return GetTag();
  }
  public override void SetBoxedValue(object value)
  {
      SetTag(Convert.ToInt32(value));
  }
  /// <summary>
  /// Getter
  /// </summary>
  /// <returns></returns>
  [System.Runtime.CompilerServices.SpecialName]
  public override int GetKind()
  {
      return 9;
  }
  /// <summary>
  /// Copies the value
  /// </summary>
  /// <param name="original"></param>
  /// <returns></returns>
  public override AtomBase CopyFrom(AtomBase original)
  {
      SetName(original.GetName());
      int type = original.GetKind();

      if (type == 9)
      {
          SetTag(((TaggedValue)original).GetTag());
      }
      else
      {
          throw new ArgumentOutOfRangeException();
      }
      return this;
  }
  /// <summary>
  /// Makes a clone
  /// </summary>
  public override AtomBase Clone()
  {
      TaggedValue clone = new TaggedValue();
      clone.SetTag(tag);
      clone.SetName(GetName());
      return clone;
  }
}
