/// <summary>
/// Kind of garden object; only harvest grows food, and slots count per kind.
/// </summary>
public enum EnvObjType
{
    harvest,
    landscape
}
