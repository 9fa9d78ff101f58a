using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's point gauge in the love contest: points so far out of the shared goal.
/// </summary>
public class LoveContesPointGuageUIController : MonoBehaviour
{
    public static LoveContesPointGuageUIController instance;

    public Image guageImage;
    public Text pointText;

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
    /// Sets the goal and empties the gauge. Calling it again with the same goal changes nothing.
    /// </summary>
    public void Init(float goalPoint)
    {
        this.goalPoint = goalPoint;
        UpdateUI(0);
    }

    public void UpdateUI(float currentPoint)
    {
        guageImage.fillAmount = goalPoint > 0 ? Mathf.Clamp01(currentPoint / goalPoint) : 0;
        pointText.text = currentPoint.ToString("N0") + "/" + goalPoint.ToString("N0");
    }
}
