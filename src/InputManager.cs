using UnityEngine;

/// <summary>
/// Turns the touch into a world point each frame. A touch that begins goes to the topmost InputBase
/// whose enabled collider holds the point; moves and the release go to the one that took focus.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    private InputBase focused;
    private Vector2 touchPosition;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (Input.touchCount == 0)
        {
            return;
        }
        Touch touch = Input.touches[0];
        touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
        switch (touch.phase)
        {
            case TouchPhase.Began:
                InputBase top = getTopmost(touchPosition);
                if (top != null)
                {
                    top.OnTouchDown(touchPosition);
                }
                break;
            case TouchPhase.Moved:
            case TouchPhase.Stationary:
                if (focused != null)
                {
                    focused.OnTouchMove(touchPosition);
                }
                break;
            default:
                if (focused != null)
                {
                    focused.OnTouchUp(touchPosition);
                }
                break;
        }
    }

    /// <summary>
    /// The nearest to the camera wins, then the one drawn last.
    /// </summary>
    private InputBase getTopmost(Vector2 point)
    {
        InputBase top = null;
        foreach (InputBase input in FindObjectsOfType<InputBase>())
        {
            Collider2D collider = input.GetComponent<Collider2D>();
            if (collider == null || !collider.OverlapPoint(point))
            {
                continue;
            }
            if (top == null || input.transform.position.z < top.transform.position.z || input.transform.position.z == top.transform.position.z && sortingOrder(input) >= sortingOrder(top))
            {
                top = input;
            }
        }
        return top;
    }

    private static int sortingOrder(InputBase input)
    {
        SpriteRenderer renderer = input.GetComponent<SpriteRenderer>();
        return renderer == null ? 0 : renderer.sortingOrder;
    }

    public void SetFocus(InputBase input)
    {
        focused = input;
    }

    public void RemoveFocus(InputBase input)
    {
        if (focused == input)
        {
            focused = null;
        }
    }

    /// <summary>
    /// The world point of the touch, and the last one after release.
    /// </summary>
    public Vector2 GetTouchPosition()
    {
        return touchPosition;
    }
}
