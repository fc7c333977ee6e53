using UnityEngine;

/// <summary>
/// A layout (menu or playground) that GameManager opens with Init, runs each frame with Process
/// and closes with Release.
/// </summary>
public abstract class BaseController : MonoBehaviour
{
    public abstract void Init();

    public abstract void Release();

    public abstract void Process();
}
