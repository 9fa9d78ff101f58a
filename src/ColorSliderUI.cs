using UnityEngine;

/// <summary>
/// Coloured gauge of a condition slot.
/// </summary>
public class ColorSliderUI : MonoBehaviour
{
}
