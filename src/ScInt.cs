using System;

/// <summary>
/// An int kept in a struct. Converts to and from int without a cast, and compares and hashes by
/// its value, so a key made from the same int finds the same dictionary entry.
/// </summary>
[Serializable]
public struct ScInt
{
    public int value;

    public ScInt(int value)
    {
        this.value = value;
    }

    public static implicit operator ScInt(int value)
    {
        return new ScInt(value);
    }

    public static implicit operator int(ScInt sc)
    {
        return sc.value;
    }

    /// <summary>
    /// Lets the value go straight into a Text. With both int and string conversions, == and + on
    /// two ScInts would be ambiguous, so they are declared below.
    /// </summary>
    public static implicit operator string(ScInt sc)
    {
        return sc.value.ToString();
    }

    public static bool operator ==(ScInt a, ScInt b)
    {
        return a.value == b.value;
    }

    public static bool operator !=(ScInt a, ScInt b)
    {
        return a.value != b.value;
    }

    public static ScInt operator +(ScInt a, ScInt b)
    {
        return new ScInt(a.value + b.value);
    }

    public override bool Equals(object obj)
    {
        if (obj is ScInt)
            return value == ((ScInt)obj).value;
        return false;
    }

    public override int GetHashCode()
    {
        return value.GetHashCode();
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
