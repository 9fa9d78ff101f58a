/// <summary>
/// Icons shown by EmoticonUI; each sprite is looked up by member name.
/// </summary>
public enum Emoticon
{
    exclamation,
    ellipsis,
    happy,
    pet,
    eat,
    levelup
}
