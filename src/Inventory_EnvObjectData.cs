using System;

/// <summary>
/// The older stored form of one placeable object kind: how many are kept and their one level.
/// Loading expands it into an Inventory_EnvObjectData_Stackable with num copies of level.
/// </summary>
[Serializable]
public struct Inventory_EnvObjectData
{
    public ScInt num;
    public ScInt level;
}
