using System;

/// <summary>
/// A long kept in a struct (gold). Converts to and from long without a cast; to text only with
/// an explicit (string) cast.
/// </summary>
[Serializable]
public struct ScLong
{
    public long value;

    public ScLong(long value)
    {
        this.value = value;
    }

    public static implicit operator ScLong(long value)
    {
        return new ScLong(value);
    }

    public static implicit operator long(ScLong sc)
    {
        return sc.value;
    }

    public static explicit operator string(ScLong sc)
    {
        return sc.value.ToString();
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
