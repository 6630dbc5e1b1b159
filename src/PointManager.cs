/*
 * A scene singleton that maps an actor id to a fixed spot: ids 0 to 2 stand at z = -10, and ids 3
 * to 5 at z = 10.
 */
using UnityEngine;

/// <summary>
/// 双方各三个站位
/// </summary>
public class PointManager : MonoBehaviour
{
    public static PointManager Instance;

    static readonly Vector3[] points =
    {
        new Vector3(0, 0, -10), new Vector3(-10, 0, -10), new Vector3(10, 0, -10),
        new Vector3(0, 0, 10), new Vector3(-10, 0, 10), new Vector3(10, 0, 10)
    };

    void Awake()
    {
        Instance = this;
    }

    public Vector3 getPos(int actorId)
    {
        return points[actorId];
    }
}
