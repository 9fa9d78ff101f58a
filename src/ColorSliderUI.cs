using UnityEngine;

/// <summary>
/// Coloured gauge of a condition slot. AnimalConditionInfoSlot hands it to its caller; nothing
/// in the code sets it yet.
/// </summary>
public class ColorSliderUI : MonoBehaviour
{
}
