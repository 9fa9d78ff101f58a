/// <summary>
/// Kinds of item: candy is the activities candy shown with snacks, and gift is an animal card.
/// </summary>
public enum ItemType
{
    food,
    meal,
    snack,
    candy,
    gift
}
