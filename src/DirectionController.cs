/*
 * Base class for input sources. Update calls GetDirection every frame, and subclasses report input
 * through the three callbacks.
 */
using UnityEngine;

public abstract class DirectionController : MonoBehaviour
{
    public System.Action<Vector2> OnDirectionReceived;
    public System.Action<Vector2> OnInputDown;
    public System.Action<Vector2> OnInputUp;

    public void Update()
    {
        GetDirection();
    }

    protected abstract void GetDirection();
}
