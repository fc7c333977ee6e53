using UnityEngine;

/// <summary>
/// An object that InputManager hands touches to; a handler that does nothing answers false.
/// </summary>
public abstract class InputBase : MonoBehaviour
{
    public bool focus;

    public abstract bool OnTouchDown(Vector2 point);

    public virtual bool OnTouchUp(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchMove(Vector2 point)
    {
        return false;
    }

    public virtual bool OnTouchExit(Vector2 point)
    {
        return false;
    }
}
