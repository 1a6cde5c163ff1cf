using UnityEngine;

public class GlobalFunction
{
    /// <summary>
    /// Destroys every child of the transform, last first.
    /// </summary>
    public static void ClearChild(Transform t)
    {
        for (int i = t.childCount - 1; i >= 0; i--)
        {
            Object.Destroy(t.GetChild(i).gameObject);
        }
    }
}
