using UnityEngine.UI;

/// <summary>
/// A Button that greys its child images (GrayImageUI) while it is not interactable.
/// </summary>
public class GrayDisableButton : Button
{
    GrayImageUI[] grayImages;

    public new bool interactable
    {
        get { return base.interactable; }
        set
        {
            base.interactable = value;

            if (grayImages == null)
            {
                grayImages = GetComponentsInChildren<GrayImageUI>();
            }
            foreach (var gray in grayImages)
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
