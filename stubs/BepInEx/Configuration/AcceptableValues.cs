// Stand-in for BepInEx's AcceptableValueBase and AcceptableValueRange<T> (BepInEx.Configuration), written from this project's callers; not the real BepInEx.
using System;

namespace BepInEx.Configuration
{
  public abstract class AcceptableValueBase
  {
    public Type ValueType { get; }

    protected AcceptableValueBase(Type valueType)
    {
      ValueType = valueType;
    }

    /// <summary>Returns the nearest acceptable value.</summary>
    public abstract object Clamp(object value);

    /// <summary>The comment line written above the setting in the .cfg file.</summary>
    public abstract string ToDescriptionString();
  }

  public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
  {
    public virtual T MinValue { get; }
    public virtual T MaxValue { get; }

    public AcceptableValueRange(T minValue, T maxValue) : base(typeof(T))
    {
      if (maxValue.CompareTo(minValue) < 0)
      {
        throw new ArgumentException("minValue must be lower than maxValue", nameof(minValue));
      }
      MinValue = minValue;
      MaxValue = maxValue;
    }

    public override object Clamp(object value)
    {
      T v = (T)value;
      if (MinValue.CompareTo(v) > 0) return MinValue;
      if (MaxValue.CompareTo(v) < 0) return MaxValue;
      return v;
    }

    public override string ToDescriptionString()
    {
      return "# Acceptable value range: From " + TomlTypeConverter.ConvertToString(MinValue, typeof(T))
        + " to " + TomlTypeConverter.ConvertToString(MaxValue, typeof(T));
    }
  }
}
