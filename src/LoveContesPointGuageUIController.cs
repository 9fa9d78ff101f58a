using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's point gauge in the love contest: points so far out of the goal.
/// </summary>
public class LoveContesPointGuageUIController : MonoBehaviour
{
    public static LoveContesPointGuageUIController instance;

    public Image guageImage;

    float goalPoint = 1;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(this);
        }
    }

    /// <summary>
    /// Sets the goal and empties the gauge.
    /// </summary>
    public void Init(float goalPoint)
    {
        this.goalPoint = goalPoint;
        UpdateUI(0);
    }

    public void UpdateUI(float currentPoint)
    {
        guageImage.fillAmount = currentPoint / goalPoint;
    }
}
