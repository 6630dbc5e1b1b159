/*
 * Moves its actor every frame. In Bump state it slides along bumpDir while bumpSpeed eases toward
 * zero, and the actor returns to Idle once that speed drops below 1. In any other state, speed
 * ramps toward desiredSpeed and the actor faces and moves along desiredDir.
 */
using UnityEngine;

/// <summary>
/// 每帧按期望方向移动和转向；被撞时沿 bumpDir 滑开，bumpSpeed 慢慢变小，然后回到 Idle
/// </summary>
public class BumpController : MonoBehaviour
{
    public float speed;
    public Vector3 desiredDir;
    public float desiredSpeed;
    public float maxSpeed;
    public Vector3 bumpDir;
    public float bumpSpeed;

    Actor actor;

    void Awake()
    {
        actor = GetComponent<Actor>();
    }

    void Update()
    {
        if (actor.MoveType == E_MoveType.Bump)
        {
            transform.position += bumpDir * bumpSpeed * Time.deltaTime;
            bumpSpeed = Mathf.Lerp(bumpSpeed, 0, 5 * Time.deltaTime);
            if (bumpSpeed < 1)
            {
                bumpSpeed = 0;
                actor.MoveType = E_MoveType.Idle;
            }
            return;
        }
        // Ramps at twice maxSpeed per second, so going from 0 to maxSpeed takes half a second.
        speed = Mathf.MoveTowards(speed, desiredSpeed, 2 * maxSpeed * Time.deltaTime);
        // A zero direction keeps the last facing, since LookRotation needs a non-zero vector.
        if (desiredDir != Vector3.zero)
        {
            transform.rotation = Quaternion.LookRotation(desiredDir, Vector3.up);
        }
        transform.position += desiredDir.normalized * speed * Time.deltaTime;
    }
}
