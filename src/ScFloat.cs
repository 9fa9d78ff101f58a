using System;

/// <summary>
/// A float kept in a struct. Converts to and from float without a cast (an int converts through
/// float), and compares and hashes by its value.
/// </summary>
[Serializable]
public struct ScFloat
{
    public float value;

    public ScFloat(float value)
    {
        this.value = value;
    }

    public static implicit operator ScFloat(float value)
    {
        return new ScFloat(value);
    }

    public static implicit operator float(ScFloat sc)
    {
        return sc.value;
    }

    public override bool Equals(object obj)
    {
        if (obj is ScFloat)
            return value.Equals(((ScFloat)obj).value);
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
