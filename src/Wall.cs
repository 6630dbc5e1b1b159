/*
 * When an Actor touches the trigger, it is pushed back toward x = 0 and put into a bump move
 * opposite to its facing.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    void OnTriggerEnter(Collider _Other)
    {
        Actor player = _Other.gameObject.GetComponent<Actor>();

        if (player)
        {
            var pos = player.transform.position;
            // Moves 10 units toward the centre. An x of -12 becomes -2, an x of 12 becomes 2, and
            // an x of exactly 0 becomes 10.
            pos.x += (pos.x <= 0) ? 10 : -10;
            player.transform.position = pos;

            player.bumpController.speed = 30f;
            player.bumpController.bumpDir = -player.transform.forward;
            player.bumpController.bumpSpeed = 100f;
            player.MoveType = E_MoveType.Bump;
        }
    }
}
