using System;

/// <summary>
/// A float kept in a struct. Converts to and from float without a cast (an int converts through
/// float).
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

    public override string ToString()
    {
        return value.ToString();
    }
}
