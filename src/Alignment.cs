using UnityEngine;

/// <summary>
/// Keeps a GUI object at its place relative to the screen: a point of the screen in viewport
/// coordinates (0 to 1) and a world offset from it.
/// </summary>
public class Alignment : MonoBehaviour
{
    public Vector2 screenPoint;
    public Vector2 offset;

    public void SetAlignment()
    {
        Vector3 point = Camera.main.ViewportToWorldPoint(screenPoint);
        transform.position = new Vector3(point.x + offset.x, point.y + offset.y, transform.position.z);
    }
}
