using UnityEngine;

/// <summary>
/// Name plate under an animal (AnimalCommonObjectHolder.namePlateUI); shown until closed.
/// </summary>
public class NamePlateUI : MonoBehaviour
{
    public GameObject namePlate;

    public void close()
    {
        namePlate.SetActive(false);
    }
}
