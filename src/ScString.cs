using System;

/// <summary>
/// A string kept in a struct. Converts to and from string without a cast, and compares and
/// hashes by its text, so a dictionary keyed by ScString can be looked up with a plain string.
/// </summary>
[Serializable]
public struct ScString
{
    public string value;

    public ScString(string value)
    {
        this.value = value;
    }

    public static implicit operator ScString(string value)
    {
        return new ScString(value);
    }

    public static implicit operator string(ScString sc)
    {
        return sc.value;
    }

    public override bool Equals(object obj)
    {
        if (obj is ScString)
            return value == ((ScString)obj).value;
        return false;
    }

    public override int GetHashCode()
    {
        return value == null ? 0 : value.GetHashCode();
    }

    public override string ToString()
    {
        return value;
    }
}
