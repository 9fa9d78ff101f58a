using UnityEngine;

public static class TransformHelper
{
    /// <summary>
    /// Destroys every child of parent; parent itself stays.
    /// </summary>
    public static void RemoveAllChild(Transform parent)
    {
        for (int i = parent.childCount - 1; i >= 0; --i)
        {
            Object.Destroy(parent.GetChild(i).gameObject);
        }
    }
}
