/*
 * Polls the raw horizontal and vertical axes. It fires OnInputDown once when input starts,
 * OnDirectionReceived with the normalized direction on each poll while input is held, and
 * OnInputUp once on release.
 */
using UnityEngine;

/// <summary>
/// 玩家用方向键或 WASD 控制方向
/// </summary>
public class PlayerDirection : DirectionController
{
    bool isDown;

    protected override void GetDirection()
    {
        Vector2 dir = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        if (dir != Vector2.zero)
        {
            if (!isDown)
            {
                isDown = true;
                if (OnInputDown != null)
                {
                    OnInputDown(dir);
                }
            }
            OnDirectionReceived(dir.normalized);
        }
        else if (isDown)
        {
            isDown = false;
            OnInputUp(dir);
        }
    }
}
