public enum AnimalStatType
{
}
