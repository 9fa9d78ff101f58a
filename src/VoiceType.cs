/// <summary>
/// One of five voice types, numbered from zero in their declared order.
/// </summary>
public enum VoiceType
{
    cute,
    cheerful,
    girly,
    heavy,
    relaxed
}
