public enum AnimalEventType
{
    gag,
    invent,
    love
}
