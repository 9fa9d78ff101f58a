using UnityEngine.UI;

/// <summary>
/// A Button that greys its child images (GrayImageUI) while it is not interactable.
/// </summary>
public class GrayDisableButton : Button
{
    public new bool interactable
    {
        get { return base.interactable; }
        set
        {
            base.interactable = value;

            foreach (var gray in GetComponentsInChildren<GrayImageUI>())
            {
                if (value)
                {
                    gray.setNormal();
                }
                else
                {
                    gray.setGray();
                }
            }
        }
    }
}
