/// <summary>
/// Shop tabs; ShopUIController.GetTabItems maps each to its item tables.
/// </summary>
public enum ShopTabType
{
    diapertoDay,
    cardCollection,
    resourceBuy
}
