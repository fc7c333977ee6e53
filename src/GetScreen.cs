using UnityEngine;

public static class GetScreen
{
    /// <summary>
    /// World x of the screen's left edge.
    /// </summary>
    public static float left
    {
        get { return Camera.main.ViewportToWorldPoint(Vector3.zero).x; }
    }
}
